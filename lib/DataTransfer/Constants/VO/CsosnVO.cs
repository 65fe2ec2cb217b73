/*
 * Lists the ten Simples Nacional CSOSN codes. Each item is a code string and a display name that
 * begins with that same code.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The ICMS codes (CSOSN) of the Simples Nacional.
    /// </summary>
    public class CsosnVO
    {
        /// <summary>
        /// A three-digit code kept as text, e.g. "101"; lookups must compare it as a string.
        /// </summary>
        public string Codigo { get; set; }
        /// <summary>
        /// Display text made of the code, a dash and the description, e.g. "300 - Imune", so a list
        /// shows the code without extra formatting.
        /// </summary>
        public string Nome { get; set; }

        /// <summary>
        /// A method, not a cached field: each call builds new instances, so editing one item never
        /// changes what later calls return.
        /// </summary>
        public static List<CsosnVO> Itens() => new List<CsosnVO>
        {
            new CsosnVO { Codigo = "101", Nome = "101 - Tributada pelo Simples Nacional com permissão de crédito" },
            new CsosnVO { Codigo = "102", Nome = "102 - Tributada pelo Simples Nacional sem permissão de crédito" },
            new CsosnVO { Codigo = "103", Nome = "103 - Isenção do ICMS no Simples Nacional para faixa de receita bruta" },
            new CsosnVO { Codigo = "201", Nome = "201 - Tributada com permissão de crédito e com cobrança do ICMS por substituição tributária" },
            new CsosnVO { Codigo = "202", Nome = "202 - Tributada sem permissão de crédito e com cobrança do ICMS por substituição tributária" },
            new CsosnVO { Codigo = "203", Nome = "203 - Isenção para faixa de receita bruta e com cobrança do ICMS por substituição tributária" },
            new CsosnVO { Codigo = "300", Nome = "300 - Imune" },
            new CsosnVO { Codigo = "400", Nome = "400 - Não tributada pelo Simples Nacional" },
            new CsosnVO { Codigo = "500", Nome = "500 - ICMS cobrado anteriormente por substituição tributária ou por antecipação" },
            new CsosnVO { Codigo = "900", Nome = "900 - Outros" }
        };
    }
}
