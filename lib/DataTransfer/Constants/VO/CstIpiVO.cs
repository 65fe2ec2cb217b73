/*
 * Lists the seven IPI tax situations for outgoing operations, codes "50" to "55" and "99", with
 * code-prefixed names.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The tax situations (CST) of IPI on outgoing operations.
    /// </summary>
    public class CstIpiVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Built anew on each call; the codes are text, so a lookup must use "50" rather than the
        /// number 50.
        /// </summary>
        public static List<CstIpiVO> Situacoes() => new List<CstIpiVO>
        {
            new CstIpiVO { Codigo = "50", Nome = "50 - Saída tributada" },
            new CstIpiVO { Codigo = "51", Nome = "51 - Saída tributada com alíquota zero" },
            new CstIpiVO { Codigo = "52", Nome = "52 - Saída isenta" },
            new CstIpiVO { Codigo = "53", Nome = "53 - Saída não tributada" },
            new CstIpiVO { Codigo = "54", Nome = "54 - Saída imune" },
            new CstIpiVO { Codigo = "55", Nome = "55 - Saída com suspensão" },
            new CstIpiVO { Codigo = "99", Nome = "99 - Outras saídas" }
        };
    }
}
