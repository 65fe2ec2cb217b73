using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the buyer received of a sale note, item by item.
    /// </summary>
    public class ConfirmacaoDeEntregaDTO
    {
        public List<Item> Itens { get; set; } = new List<Item>();
        public int? IdAnoAgricola { get; set; }
        public int? IdCliente { get; set; }
        public int? IdEmpresa { get; set; }
        public int NumeroTicketEntrada { get; set; }
        public int NumeroRomaneioEntrada { get; set; }
        public int NumeroNFEntrada { get; set; }
        public DateTime? DataDeEmissao { get; set; }
        public string SerieNFSaida { get; set; }
        public int NumeroNFSaida { get; set; }
        public string Volumes { get; set; }
        public class Volume
        {
            public string DiferencaPesoLiquido { get; set; }
            public string DiferencaPesoBruto { get; set; }
            public string DiferencaQuantidade { get; set; }
            public decimal PesoLiquidoEntrada { get; set; }
            public decimal PesoBrutoEntrada { get; set; }
            public decimal QuantidadeEntrada { get; set; }
            public decimal PesoLiquidoSaida { get; set; }
            public decimal PesoBrutoSaida { get; set; }
            public decimal QuantidadeSaida { get; set; }
            public string Especie { get; set; }
        }
        public class ApropriacaoPorContrato
        {
            public int NumeroDoContratoDoCliente { get; set; }
            public int NumeroDoContrato { get; set; }
            public int? IdContrato { get; set; }
            public decimal Quantidade { get; set; }
            public string Percentagem { get; set; }
            public int? IdNota { get; set; }
            public int? IdItemDeNota { get; set; }
            public int? IdItemDeConfirmacaoDeEntrega { get; set; }
        }
        public class ItemDeClassificacao
        {
            public int Sequencia { get; set; }
            public decimal? QuantidadeBase { get; set; }
            public int? IdNota { get; set; }
            public int? IdItemDeNota { get; set; }
            public int? IdItemDeConfirmacaoDeEntrega { get; set; }
            public int? IdVariavel { get; set; }
            public decimal? QuantidadeDesconto { get; set; }
            public string Leitura { get; set; }
            public string NomeDaVariavel { get; set; }
        }
        public class Classificacao
        {
            public decimal? QuantidadeBase { get; set; }
            public int? IdTabela { get; set; }
            public List<ItemDeClassificacao> Itens { get; set; }
        }
        public int Id { get; set; }
        public int IdNota { get; set; }
        public DateTime? DataDaEntrega { get; set; }
        public string NumeroDaNotaFiscalDeEntrada { get; set; }
        public string NumeroDoRomaneioDeEntrada { get; set; }
        public string CriterioPesoEClassificacao { get; set; }

        public class Item
        {
            public int NumeroDoContratoDoCliente { get; set; }
            public int NumeroDoContrato { get; set; }
            public string DiferencaValorTotal { get; set; }
            public string DiferencaValorUnitario { get; set; }
            public string DiferencaQuantidade { get; set; }
            public decimal? ValorUnitarioEntrada { get; set; }
            public decimal ValorTotalSaida { get; set; }
            public decimal ValorUnitarioSaida { get; set; }
            public decimal QuantidadeSaida { get; set; }
            public PesagemDTO PesagemDeEntrada { get; set; }
            public PesagemDTO PesagemDeSaida { get; set; }
            public ItemDeEstoqueDTO ItemDeEstoque { get; set; }
            public int? IdContrato { get; set; }
            public Classificacao ClassificacaoDeEntrada { get; set; }
            public Classificacao ClassificacaoDeSaida { get; set; }
            public List<ApropriacaoPorContrato> ApropriacoesPorContrato { get; set; }
            public int? IdNota { get; set; }
            public int Id { get; set; }
            public int IdItemDeNota { get; set; }
            public decimal? QuantidadeEntrada { get; set; }
            public int? NumeroDeVolumesEntrada { get; set; }
            public decimal? PesoLiquidoEntrada { get; set; }
            public decimal? ValorTotalEntrada { get; set; }
        }

        public class PesagemDTO
        {
            public decimal PesoLiquido { get; set; }
            public string Tara { get; set; }
            public decimal PesoBruto { get; set; }
        }
    }
}
