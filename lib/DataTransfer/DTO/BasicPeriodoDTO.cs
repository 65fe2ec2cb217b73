/*
 * Holds a period's two ends and formats them as day/month/four-digit year joined by " a "; in .NET
 * the "/" in that format becomes the current culture's date separator.
 */
using System.Collections.Generic;
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A period of days, both ends included.
    /// </summary>
    public class BasicPeriodoDTO
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public string Descricao => $"{DataInicial:dd/MM/yyyy} a {DataFinal:dd/MM/yyyy}";

        public BasicPeriodoDTO() { }

        public BasicPeriodoDTO(DateTime dataInicial, DateTime dataFinal)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;
        }

        public BasicPeriodoDTO Clone() => new BasicPeriodoDTO(DataInicial, DataFinal);

        /// <summary>
        /// Copy overwrites an existing destination in place, so every holder of that reference sees
        /// the new ends; Clone gives a separate instance instead.
        /// </summary>
        public static void Copy(BasicPeriodoDTO origem, BasicPeriodoDTO destino)
        {
            destino.DataInicial = origem.DataInicial;
            destino.DataFinal = origem.DataFinal;
        }
    }
}
