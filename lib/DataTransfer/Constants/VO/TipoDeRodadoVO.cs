/*
 * Lists the six MDF-e wheel types with two-digit text codes and finds one by code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>
    /// The MDF-e's wheel types of a tractor vehicle (tpRod).
    /// </summary>
    public class TipoDeRodadoVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static List<TipoDeRodadoVO> Tipos() => new List<TipoDeRodadoVO>
        {
            new TipoDeRodadoVO { Codigo = "01", Nome = "Truck" },
            new TipoDeRodadoVO { Codigo = "02", Nome = "Toco" },
            new TipoDeRodadoVO { Codigo = "03", Nome = "Cavalo mecânico" },
            new TipoDeRodadoVO { Codigo = "04", Nome = "VAN" },
            new TipoDeRodadoVO { Codigo = "05", Nome = "Utilitário" },
            new TipoDeRodadoVO { Codigo = "06", Nome = "Outros" },
        };

        /// <summary>
        /// An exact string match on a newly built list; an unknown code, or "1" instead of "01",
        /// returns null.
        /// </summary>
        public static TipoDeRodadoVO Tipo(string codigo) => Tipos().FirstOrDefault(t => t.Codigo == codigo);
    }
}
