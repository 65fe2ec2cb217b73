/*
 * Lists the six MDF-e body types with two-digit text codes and finds one by code.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constants.VO
{
    /// <summary>
    /// The MDF-e's body types of a vehicle (tpCar).
    /// </summary>
    public class TipoDeCarroceriaVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static List<TipoDeCarroceriaVO> Tipos() => new List<TipoDeCarroceriaVO>
        {
            new TipoDeCarroceriaVO { Codigo = "00", Nome = "Não aplicável" },
            new TipoDeCarroceriaVO { Codigo = "01", Nome = "Aberta" },
            new TipoDeCarroceriaVO { Codigo = "02", Nome = "Fechada/Baú" },
            new TipoDeCarroceriaVO { Codigo = "03", Nome = "Granelera" },
            new TipoDeCarroceriaVO { Codigo = "04", Nome = "Porta container" },
            new TipoDeCarroceriaVO { Codigo = "05", Nome = "Sider" },
        };

        /// <summary>
        /// Rebuilds the list and returns the first item whose code matches exactly, or null if none
        /// does; "1" finds nothing because the codes are written "01".
        /// </summary>
        public static TipoDeCarroceriaVO Tipo(string codigo) => Tipos().FirstOrDefault(t => t.Codigo == codigo);
    }
}
