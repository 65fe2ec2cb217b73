/*
 * Offers three ICMS relief reasons as code and name pairs.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The reasons for an ICMS relief (motDesICMS of the NF-e).
    /// </summary>
    public class MotivoDesoneracaoIcmsVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Only codes "3", "9" and "12" are offered, and the names carry no code prefix, unlike the
        /// CST lists.
        /// </summary>
        public static List<MotivoDesoneracaoIcmsVO> Motivos() => new List<MotivoDesoneracaoIcmsVO>
        {
            new MotivoDesoneracaoIcmsVO { Codigo = "3", Nome = "Uso na agropecuária" },
            new MotivoDesoneracaoIcmsVO { Codigo = "9", Nome = "Outros" },
            new MotivoDesoneracaoIcmsVO { Codigo = "12", Nome = "Órgão de fomento e desenvolvimento agropecuário" },
        };
    }
}
