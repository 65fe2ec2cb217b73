using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeEntradaDTO
    {
        public List<Nota> Notas { get; set; }
        public class Nota
        {
            public decimal ValorLiquido { get; set; }
            public int? IdFornecedor { get; set; }
            public DateTime? DataDeEmissao { get; set; }
            public int NumeroNotaFiscal { get; set; }
            public int Id { get; set; }
        }
    }
}
