using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The grain sale contracts of a crop year, as the list shows them: the contract's data and
    /// the figures that the server totals from its deliveries, invoices and receipts.
    /// </summary>
    public class ContratosDeVendaDeGraosDTO
    {
        public List<Contrato> Contratos { get; set; } = new List<Contrato>();

        public class Contrato
        {
            public int Id { get; set; }
            public string TimeStamp { get; set; }
            public DateTime DataDoContrato { get; set; }
            public string Numero { get; set; }
            public string NumeroDoContratoDoCliente { get; set; }
            public string Situacao { get; set; }
            public string Tipo { get; set; }
            public string Criterio { get; set; }
            public string ResponsabilidadeDoFrete { get; set; }
            public string LocalDeEntrega { get; set; }
            public string Observacoes { get; set; }
            public bool DispensaFatura { get; set; }
            public int IdAnoAgricola { get; set; }
            public string NomeDoAnoAgricola { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdUnidadeDeNegocio { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public int? IdCorretor { get; set; }
            public string NomeDoCorretor { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string NomeDoProduto { get; set; }
            public decimal PrecoDeVenda { get; set; }
            public decimal Custos { get; set; }
            public DateTime? DataDeEntregaInicial { get; set; }
            public DateTime? DataDeEntregaFinal { get; set; }
            public DateTime? DataDeVencimentoInicial { get; set; }
            public DateTime? DataDeVencimentoFinal { get; set; }
            public int? NumeroDeArquivos { get; set; }
            public int VolumeNegociado { get; set; }
            public int VolumeEntregue { get; set; }
            public int VolumeEmTransito { get; set; }
            public int VolumeFaturado { get; set; }
            public decimal ValorAdiantamentos { get; set; }
            public decimal ValorBrutoFaturado { get; set; }
            public decimal ValorPrincipalRecebido { get; set; }

            /// <summary>
            /// The totals row's negotiated value (the sum of the rows'); a contract's own is
            /// ValorNegociado.
            /// </summary>
            public decimal ValorNegociadoParaResumo { get; set; }

            /// <summary>
            /// Price (R$ per 60 kg bag) times bags for a fixed-price contract; none for one with
            /// price to fix; the summed value on the totals row (Id 0).
            /// </summary>
            public decimal? ValorNegociado => Id == 0 ? ValorNegociadoParaResumo
                : Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo ? Math.Round(PrecoDeVenda * VolumeNegociado / 60, 2) : (decimal?)null;

            public string TextoPreco => Id == 0 ? null
                : Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar ? "A FIXAR" : PrecoDeVenda.ToString("#,##0.00");

            public int SaldoAEntregar => VolumeNegociado - VolumeEntregue;

            /// <summary>
            /// Invoiced value less the advances already received against it.
            /// </summary>
            public decimal ValorLiquidoFaturado => ValorBrutoFaturado - ValorAdiantamentos;

            /// <summary>
            /// Everything received: the invoices' principal and the advances.
            /// </summary>
            public decimal ValorLiquidoRecebido => ValorPrincipalRecebido + ValorAdiantamentos;
        }
    }
}
