/*
 * Lists the seven transit permit kinds with integer codes, and exposes the animal permit (GTA,
 * code 1) on its own.
 */
using System.Collections.Generic;

namespace Constants.VO
{
    /// <summary>
    /// The kinds of transit permit of the NF-e's agricultural group (tpGuia).
    /// </summary>
    public class TipoDeGuiaDeTransitoVO
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        /// <summary>
        /// Builds a new object on each read, so two reads never share an instance.
        /// </summary>
        public static TipoDeGuiaDeTransitoVO GTA => new TipoDeGuiaDeTransitoVO { Codigo = 1, Nome = "GTA - Guia de Trânsito Animal" };

        /// <summary>
        /// The first item comes from GTA, so it always matches that property's code and name, but
        /// it is a distinct instance from any other GTA read.
        /// </summary>
        public static List<TipoDeGuiaDeTransitoVO> Tipos => new List<TipoDeGuiaDeTransitoVO>
        {
            GTA,
            new TipoDeGuiaDeTransitoVO { Codigo = 2, Nome = "TTA - Termo de Trânsito Animal" },
            new TipoDeGuiaDeTransitoVO { Codigo = 3, Nome = "DTA - Documento de Transferência Animal" },
            new TipoDeGuiaDeTransitoVO { Codigo = 4, Nome = "ATV - Atestado Sanitário de Trânsito de Vegetais" },
            new TipoDeGuiaDeTransitoVO { Codigo = 5, Nome = "PTV - Permissão de Trânsito de Vegetal" },
            new TipoDeGuiaDeTransitoVO { Codigo = 6, Nome = "GTV - Guia de Trânsito de Vegetal" },
            new TipoDeGuiaDeTransitoVO { Codigo = 7, Nome = "Guia Florestal (DOF, SisFlora, SIAM)" }
        };
    }
}
