/*
 * Lists the eleven ICMS tax situation codes with code-prefixed names and exposes the deferral
 * entry, code "51", directly.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The tax situations (CST) of ICMS.
    /// </summary>
    public class CstIcmsVO
    {
        /// <summary>
        /// Two-digit text, e.g. "00", compared as a string.
        /// </summary>
        public string Codigo { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Rebuilds the whole list on each read and picks the entry whose code is "51". Two reads
        /// give different instances, so == between them is false while their Codigo values match.
        /// </summary>
        public static CstIcmsVO Diferimento51 => Situacoes().Find(s => s.Codigo == "51");

        /// <summary>
        /// A new list per call, in ascending code order from "00" to "90".
        /// </summary>
        public static List<CstIcmsVO> Situacoes() => new List<CstIcmsVO>
        {
            new CstIcmsVO { Codigo = "00", Nome = "00 - Tributada integralmente" },
            new CstIcmsVO { Codigo = "10", Nome = "10 - Tributada e com cobrança do ICMS por substituição tributária" },
            new CstIcmsVO { Codigo = "20", Nome = "20 - Com redução de base de cálculo" },
            new CstIcmsVO { Codigo = "30", Nome = "30 - Isenta ou não tributada e com cobrança do ICMS por substituição tributária" },
            new CstIcmsVO { Codigo = "40", Nome = "40 - Isenta" },
            new CstIcmsVO { Codigo = "41", Nome = "41 - Não tributada" },
            new CstIcmsVO { Codigo = "50", Nome = "50 - Suspensão" },
            new CstIcmsVO { Codigo = "51", Nome = "51 - Diferimento" },
            new CstIcmsVO { Codigo = "60", Nome = "60 - ICMS cobrado anteriormente por substituição tributária" },
            new CstIcmsVO { Codigo = "70", Nome = "70 - Com redução de base de cálculo e cobrança do ICMS por substituição tributária" },
            new CstIcmsVO { Codigo = "90", Nome = "90 - Outras" }
        };
    }
}
