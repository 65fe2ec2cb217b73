using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The invoice of one or more sale notes, with its installments and what was received of them.
    /// Its value is that of its notes (the confirmed value of a note whose delivery was
    /// confirmed) less the discount; the installments share it.
    /// </summary>
    public class FaturaDTO
    {
        public int Id { get; set; }
        public int? IdContrato { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public decimal ValorDesconto { get; set; }
        public List<Nota> Notas { get; set; } = new List<Nota>();
        public List<Duplicata> Duplicatas { get; set; } = new List<Duplicata>();
        /// <summary>
        /// Set by a caller that follows the editor's changes.
        /// </summary>
        public bool Observing { get; set; }

        public decimal ValorDasNotas => Notas.Sum(n => n.Valor);
        public decimal ValorLiquido => ValorDasNotas - ValorDesconto;
        public decimal ValorTotalDasDuplicatas => Duplicatas.Sum(d => d.Valor);

        public class Nota
        {
            public int IdNota { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public decimal Valor { get; set; }
        }

        public class Duplicata
        {
            public DateTime DataDeVencimento { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorRecebido { get; set; }
        }
    }
}
