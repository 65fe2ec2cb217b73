using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The invoice of one or more sale notes, with its installments and what was received of them.
    /// </summary>
    public class FaturaDTO
    {
        public int Id { get; set; }
        public decimal ValorDesconto { get; set; }
        public List<Duplicata> Duplicatas { get; set; } = new List<Duplicata>();

        public class Duplicata
        {
            public DateTime DataDeVencimento { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorRecebido { get; set; }
        }
    }
}
