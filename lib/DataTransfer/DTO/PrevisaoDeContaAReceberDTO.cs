using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// An open forecast (receivable) of a sales order, offered to become a note's instalment.
    /// </summary>
    public class PrevisaoDeContaAReceberDTO
    {
        public int Id { get; set; }
        public string NumeroParcela { get; set; }
        public DateTime DataVencimento { get; set; }
        public decimal Valor { get; set; }
    }
}
