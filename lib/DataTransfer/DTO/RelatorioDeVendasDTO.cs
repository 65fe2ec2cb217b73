/*
 * Holds the sales report as one flat list of rows. Each row repeats its note's data beside one
 * item's data, so several rows can share an IdNota and IdItemDeNota tells them apart. Detalhes
 * starts empty, never null.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The sales report: one row per item of the period's sale notes, with what was sent, what the
    /// delivery confirmation recorded, the note's invoice and what was received of it.
    /// </summary>
    public class RelatorioDeVendasDTO
    {
        public List<DetalheDTO> Detalhes { get; set; } = new List<DetalheDTO>();

        public class DetalheDTO
        {
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public string AnoFormatado { get; set; }
            public string NaturezaDaOperacao { get; set; }
            public string PadraoDeFaturamento { get; set; }
            public string NumeroDaNotaFiscalDeSaida { get; set; }
            /// <summary>
            /// The order number is a nullable int here, while the note and slip numbers beside it
            /// are strings.
            /// </summary>
            public int? NumeroDoPedido { get; set; }
            public string NumeroDaNotaFiscalDeEntrada { get; set; }
            public string NumeroDoRomaneioDeSaida { get; set; }
            public string NumeroDoRomaneioDeEntrada { get; set; }
            /// <summary>
            /// Nullable together with DataDeVencimento, so a row can be listed even when its note
            /// has no invoice.
            /// </summary>
            public int? IdFatura { get; set; }
            public DateTime? DataDeVencimento { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomeDoCliente { get; set; }
            public string CnpjCpfDoCliente { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string Discriminacao { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            /// <summary>
            /// Each Saida amount pairs with a Confirmado one. The confirmed ones are nullable, so a
            /// row without a delivery confirmation holds null, which differs from a confirmed zero.
            /// For example, 30 sent with null confirmed means not yet confirmed, while 30 sent with
            /// 0 confirmed means nothing arrived.
            /// </summary>
            public decimal QuantidadeSaida { get; set; }
            public decimal? QuantidadeConfirmada { get; set; }
            public int? NumeroDeVolumesSaida { get; set; }
            public int? NumeroDeVolumesConfirmados { get; set; }
            public decimal? PesoLiquidoSaida { get; set; }
            public decimal? PesoLiquidoConfirmado { get; set; }
            public decimal ValorTotalSaida { get; set; }
            public decimal? ValorTotalConfirmado { get; set; }
            /// <summary>
            /// These amounts down to ValorRecebido cannot be null, so an absent value can only show
            /// as zero.
            /// </summary>
            public decimal ValorDescontoNota { get; set; }
            public decimal ValorAcrescimosSaida { get; set; }
            public decimal ValorDescontoFatura { get; set; }
            public decimal ValorRetencoes { get; set; }
            public decimal ValorDoFrete { get; set; }
            public decimal ValorRecebido { get; set; }
        }
    }
}
