using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// Purchase order items of a stock item not yet linked to a sale contract.
    /// </summary>
    public class ComprasAVincularAContratosDeVendasDTO
    {
        public List<Item> Itens { get; set; } = new List<Item>();

        public class Item
        {
            public int? IdOrdem { get; set; }
            public int IdItemDeOrdem { get; set; }
            public DateTime? DataDeElaboracao { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public int IdItemDeEstoque { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
