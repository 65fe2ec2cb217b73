/*
 * Adds the agricultural group to the sale note; its Tipo string picks between a list of
 * prescriptions and a single transit permit.
 */
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public partial class NotaFiscalDeSaidaDTO
    {
        /// <summary>
        /// The note's agricultural data (NF-e group agropecuario): pesticide prescriptions or one
        /// transit permit.
        /// </summary>
        public DadosAgropecuariosNFeDTO DadosAgropecuarios { get; set; }

        public class DadosAgropecuariosNFeDTO
        {
            public string Tipo { get; set; }
            public List<DefensivoDTO> Defensivos { get; set; }
            public GuiaDeTransitoDTO GuiaDeTransito { get; set; }

            /// <summary>
            /// Both flags compare Tipo as exact, case-sensitive text, so at most one is true; null
            /// or any other text, such as "defensivos", makes both false, and a match does not
            /// create the list or the permit.
            /// </summary>
            public bool IsDefensivos => Tipo == "Defensivos";
            public bool IsGuiaDeTransito => Tipo == "Guia de Trânsito";

            public class DefensivoDTO
            {
                public string NumeroDoReceituario { get; set; }
                public string CpfDoResponsavel { get; set; }
            }

            public class GuiaDeTransitoDTO
            {
                public int Tipo { get; set; }
                public string UFDeEmissao { get; set; }
                public string Serie { get; set; }
                public string Numero { get; set; }
            }
        }
    }
}
