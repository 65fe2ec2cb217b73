/*
 * Wraps a list of incoming invoice summaries that starts empty. Denormaliza does nothing, so
 * calling it leaves the rows as they are.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeEntradaDTO
    {
        public List<Nota> Notas { get; set; } = new List<Nota>();

        /// <summary>
        /// The rows come complete: nothing to link.
        /// </summary>
        public void Denormaliza() { }

        public class Nota
        {
            public decimal ValorLiquido { get; set; }
            public int? IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public int Id { get; set; }
            /// <summary>
            /// Null when the note has no manifest link.
            /// </summary>
            public int? IdMDFe { get; set; }
        }
    }
}
