using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A purchase note, with what a manifest carrying it reads.
    /// </summary>
    public class NotaFiscalDeCompraDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public decimal ValorLiquido { get; set; }
        public List<ItemDTO> Itens { get; set; } = new List<ItemDTO>();

        public class ItemDTO
        {
            public int IdUnidade { get; set; }
            public decimal Quantidade { get; set; }
            public string Especificacoes { get; set; }
            public string GTINDoProduto { get; set; }
            public string CodigoNcmDoProduto { get; set; }
        }
    }
}
