/*
 * Wraps a list of outgoing invoice summary rows that starts empty; Denormaliza does nothing. Each
 * row flattens one note: client, company, totals, transport, contracts and confirmation state.
 * Several multi-valued fields arrive already joined into single strings.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotasFiscaisDeSaidaDTO
    {
        public List<Nota> Notas { get; set; } = new List<Nota>();

        /// <summary>
        /// The rows come complete: nothing to link.
        /// </summary>
        public void Denormaliza() { }

        public class Nota
        {
            public int? IdPedido { get; set; }
            public string NumeroDoProtocoloDeAverbacao { get; set; }
            public string PlacaDoVeiculo { get; set; }
            /// <summary>
            /// A nested object that may be null, so reading its Nome needs a check first.
            /// </summary>
            public TransportadoraDTO Transportadora { get; set; }
            public DateTime? DataRecebimento { get; set; }
            /// <summary>
            /// IdsFaturas is one string while IdsContratos is a List&lt;int&gt;, so the two are
            /// read differently. Cfops and IdsContratos have no initializer and stay null until
            /// set.
            /// </summary>
            public string IdsFaturas { get; set; }
            public decimal ValorTotalDosProdutos { get; set; }
            public decimal ValorRecebido { get; set; }
            public decimal ValorAcrescimosEDescontos { get; set; }
            public string NumerosDosContratos { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal Quantidade { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            /// <summary>
            /// The plural name fields are single strings, so a note with several products or places
            /// holds them all in one value.
            /// </summary>
            public string NomesDosLocaisDeArmazenagem { get; set; }
            public string NomesDosProdutos { get; set; }
            public string CnpjCpfDoCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NumeroDoPedido { get; set; }
            public List<int> Cfops { get; set; }
            public string NomeDaNaturezaDaOperacao { get; set; }
            public string NomeDoTipo { get; set; }
            public string AnoAgricola { get; set; }
            public DateTime? DataDeCarregamento { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public string SerieNotaFiscal { get; set; }
            public string NomeDaInscricaoEstadual { get; set; }
            public string NomeFantasiaDaEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdEmpresa { get; set; }
            public decimal? ValorTotalLiquidoDoFrete { get; set; }
            public int? IdConhecimentoDeTransporte { get; set; }
            public string ChaveDeAcesso { get; set; }
            public int? IdCliente { get; set; }
            /// <summary>
            /// Non-nullable on this row, unlike the nullable field on the full sale note, so an
            /// absent value reads 0.
            /// </summary>
            public int IdInscricaoEstadual { get; set; }
            public string SituacaoNFe { get; set; }
            public decimal ValorTotalDasDuplicatas { get; set; }
            public int? IdFatura { get; set; }
            public List<int> IdsContratos { get; set; }
            public int Id { get; set; }
            public int? IdMDFe { get; set; }
            public DateTime DataDeSaida { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public bool DispensaConfirmacao { get; set; }
            /// <summary>
            /// The confirmed value and quantity are non-nullable and read 0 when unset, while
            /// DataDaConfirmacaoDeEntrega is null when unset.
            /// </summary>
            public decimal ValorLiquidoConfirmado { get; set; }
            public decimal QuantidadeConfirmada { get; set; }
            public DateTime? DataDaConfirmacaoDeEntrega { get; set; }
        }

        public class TransportadoraDTO
        {
            public string Nome { get; set; }
        }
    }
}
