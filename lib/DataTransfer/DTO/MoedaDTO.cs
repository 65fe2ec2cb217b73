using System.Collections.Generic;
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A currency and its latest quote (id 1 is the real).
    /// </summary>
    public class MoedaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Simbolo { get; set; }
        public DateTime? DataDaUltimaCotacao { get; set; }
        public decimal? ValorDaUltimaCotacaoCompra { get; set; }
    }
}
