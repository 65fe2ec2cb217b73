/*
 * Carries a stock lot: its number, id, version stamp and an optional expiry date.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class LoteDeEstoqueDTO
    {
        public string TimeStamp { get; set; }
        public string Numero { get; set; }
        public int Id { get; set; }
        public DateTime? DataDeValidade { get; set; }
    }
}
