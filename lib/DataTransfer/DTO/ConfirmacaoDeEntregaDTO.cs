using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the buyer received of a sale note, item by item.
    /// </summary>
    public class ConfirmacaoDeEntregaDTO
    {
        public int Id { get; set; }
        public int IdNota { get; set; }
        public DateTime? DataDaEntrega { get; set; }
        public string NumeroDaNotaFiscalDeEntrada { get; set; }
        public string NumeroDoRomaneioDeEntrada { get; set; }
        public string CriterioPesoEClassificacao { get; set; }
        public List<Item> Itens { get; set; } = new List<Item>();

        public class Item
        {
            public int IdItemDeNota { get; set; }
            public decimal? QuantidadeEntrada { get; set; }
            public int? NumeroDeVolumesEntrada { get; set; }
            public decimal? PesoLiquidoEntrada { get; set; }
            public decimal? ValorTotalEntrada { get; set; }
        }
    }
}
