/*
 * Holds only two DateTime values, which are value types, so Clona and Copia both produce a
 * complete, independent copy by plain assignment.
 */
using System.Collections.Generic;
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The period of issue of the report of sale notes' items.
    /// </summary>
    public class FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO Clona() => new FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO { DataInicial = DataInicial, DataFinal = DataFinal };

        /// <summary>
        /// Overwrites the destination's dates in place, so an object already referenced elsewhere
        /// keeps its identity and shows the new period.
        /// </summary>
        public static void Copia(FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO origem, FiltroDoRelatorioDeItensDeNotasFiscaisDeSaidaDTO destino)
        {
            destino.DataInicial = origem.DataInicial;
            destino.DataFinal = origem.DataFinal;
        }
    }
}
