/*
 * Carries one delivery confirmation between screen and server. The header ties it to the sale
 * note, company, client and optional crop year, and records the buyer's entry note, receipt and
 * ticket numbers. Each item then holds its outgoing and incoming weighing and classification,
 * quantities and values, and its contract shares. Entry values and differences are nullable, while
 * the outgoing values are always present.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the buyer received of a sale note, item by item: the weighing, classification,
    /// quantity and value on arrival beside those of the note, and the share of each item's
    /// quantity given to each grain contract. Volumes pair with the items by position.
    /// </summary>
    public class ConfirmacaoDeEntregaDTO
    {
        public int Id { get; set; }
        public int IdNota { get; set; }
        public int IdEmpresa { get; set; }
        public int IdCliente { get; set; }
        public int? IdAnoAgricola { get; set; }
        public string NumeroNFSaida { get; set; }
        public string SerieNFSaida { get; set; }
        /// <summary>
        /// Both the issue date and the delivery date are non-nullable, so an unset one reads as
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataDeEmissao { get; set; }
        public DateTime DataDaEntrega { get; set; }
        public string NumeroNFEntrada { get; set; }
        public string NumeroRomaneioEntrada { get; set; }
        public string NumeroTicketEntrada { get; set; }
        public string CriterioPesoEClassificacao { get; set; }
        public List<Item> Itens { get; set; } = new List<Item>();
        public List<Volume> Volumes { get; set; } = new List<Volume>();

        public class Item
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public Produto ItemDeEstoque { get; set; }
            /// <summary>
            /// The item carries a single contract and also a list of shares by contract; nothing
            /// here keeps the two consistent.
            /// </summary>
            public int? IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoContratoDoCliente { get; set; }
            /// <summary>
            /// Both weighings start as empty instances, so they are never null on a new item, while
            /// the two classifications start null.
            /// </summary>
            public Pesagem PesagemDeSaida { get; set; } = new Pesagem();
            public Pesagem PesagemDeEntrada { get; set; } = new Pesagem();
            public Classificacao ClassificacaoDeSaida { get; set; }
            public Classificacao ClassificacaoDeEntrada { get; set; }
            public decimal QuantidadeSaida { get; set; }
            public decimal ValorUnitarioSaida { get; set; }
            public decimal ValorTotalSaida { get; set; }
            /// <summary>
            /// Entry and difference values are not computed here; they travel as set, and null
            /// means not entered.
            /// </summary>
            public decimal? QuantidadeEntrada { get; set; }
            public decimal? ValorUnitarioEntrada { get; set; }
            public decimal? ValorTotalEntrada { get; set; }
            public decimal? DiferencaQuantidade { get; set; }
            public decimal? DiferencaValorUnitario { get; set; }
            public decimal? DiferencaValorTotal { get; set; }
            public List<ApropriacaoPorContrato> ApropriacoesPorContrato { get; set; } = new List<ApropriacaoPorContrato>();
        }

        public class Produto
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public int? IdCultura { get; set; }
        }

        public class Pesagem
        {
            public decimal PesoBruto { get; set; }
            public decimal Tara { get; set; }
            public decimal PesoLiquido { get; set; }
        }

        /// <summary>
        /// A grain classification: the base quantity (kg) and, per variable of the table, the
        /// reading and the quantity discounted.
        /// </summary>
        public class Classificacao
        {
            public int IdTabela { get; set; }
            /// <summary>
            /// The base quantity is a whole number and may be null.
            /// </summary>
            public int? QuantidadeBase { get; set; }
            public List<ItemDeClassificacao> Itens { get; set; } = new List<ItemDeClassificacao>();
        }

        public class ItemDeClassificacao
        {
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            /// <summary>
            /// Each classification row repeats the note, note item and confirmation item ids, tying
            /// it back to its item.
            /// </summary>
            public int IdItemDeConfirmacaoDeEntrega { get; set; }
            public int IdVariavel { get; set; }
            public string NomeDaVariavel { get; set; }
            public int Sequencia { get; set; }
            public int QuantidadeBase { get; set; }
            /// <summary>
            /// The reading is a decimal, while the base and discount quantities are whole numbers;
            /// a missing discount is null, not zero.
            /// </summary>
            public decimal? Leitura { get; set; }
            public int? QuantidadeDesconto { get; set; }
        }

        public class Volume
        {
            public string Especie { get; set; }
            /// <summary>
            /// Volume counts are whole numbers and weights are decimals, each nullable on both the
            /// outgoing and incoming side.
            /// </summary>
            public int? QuantidadeSaida { get; set; }
            public decimal? PesoBrutoSaida { get; set; }
            public decimal? PesoLiquidoSaida { get; set; }
            public int? QuantidadeEntrada { get; set; }
            public decimal? PesoBrutoEntrada { get; set; }
            public decimal? PesoLiquidoEntrada { get; set; }
            public int? DiferencaQuantidade { get; set; }
            public decimal? DiferencaPesoBruto { get; set; }
            public decimal? DiferencaPesoLiquido { get; set; }
        }

        public class ApropriacaoPorContrato
        {
            public int Id { get; set; }
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public int IdItemDeConfirmacaoDeEntrega { get; set; }
            public int IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoContratoDoCliente { get; set; }
            /// <summary>
            /// Percentage and quantity are both stored; no rule between them is kept here.
            /// </summary>
            public decimal Percentagem { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
