/*
 * Lists the seven ways the ICMS-ST calculation base can be set. The codes run "0" to "6" as text,
 * and each name starts with its code.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// How the ICMS-ST base is found (modBCST).
    /// </summary>
    public class ModalidadeBcIcmsStVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Code "4" here is the added-value margin, while in ModalidadeBcIcmsVO the margin is code
        /// "0", so the two code sets can't be swapped for each other.
        /// </summary>
        public static List<ModalidadeBcIcmsStVO> Modalidades() => new List<ModalidadeBcIcmsStVO>
        {
            new ModalidadeBcIcmsStVO { Codigo = "0", Nome = "0 - Preço tabelado ou máximo sugerido" },
            new ModalidadeBcIcmsStVO { Codigo = "1", Nome = "1 - Lista negativa (valor)" },
            new ModalidadeBcIcmsStVO { Codigo = "2", Nome = "2 - Lista positiva (valor)" },
            new ModalidadeBcIcmsStVO { Codigo = "3", Nome = "3 - Lista neutra (valor)" },
            new ModalidadeBcIcmsStVO { Codigo = "4", Nome = "4 - Margem de valor agregado (%)" },
            new ModalidadeBcIcmsStVO { Codigo = "5", Nome = "5 - Pauta (valor)" },
            new ModalidadeBcIcmsStVO { Codigo = "6", Nome = "6 - Valor da operação" }
        };
    }
}
