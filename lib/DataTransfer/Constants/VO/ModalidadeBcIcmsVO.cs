/*
 * Lists the four ways the plain ICMS calculation base can be set, codes "0" to "3", each name
 * prefixed with its code.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// How the ICMS base is found (modBC).
    /// </summary>
    public class ModalidadeBcIcmsVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// A new list per call; a given code means a different method here than in
        /// ModalidadeBcIcmsStVO.
        /// </summary>
        public static List<ModalidadeBcIcmsVO> Modalidades() => new List<ModalidadeBcIcmsVO>
        {
            new ModalidadeBcIcmsVO { Codigo = "0", Nome = "0 - Margem de valor agregado (%)" },
            new ModalidadeBcIcmsVO { Codigo = "1", Nome = "1 - Pauta (valor)" },
            new ModalidadeBcIcmsVO { Codigo = "2", Nome = "2 - Preço tabelado máximo (valor)" },
            new ModalidadeBcIcmsVO { Codigo = "3", Nome = "3 - Valor da operação" }
        };
    }
}
