/*
 * Holds a list of freight rows. Each row is flat: ids, names, weights, freight values and payment
 * state, and no value is computed here.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The freights of sale notes (transport documents launched on them), for payment to the
    /// carriers.
    /// </summary>
    public class FretesDeVendasDTO
    {
        /// <summary>
        /// Initialised empty, so a new instance can be enumerated or added to without a null check.
        /// </summary>
        public List<Item> Itens { get; set; } = new List<Item>();

        public class Item
        {
            public int Id { get; set; }
            public DateTime? DataDeEntrada { get; set; }
            public string NumeroDoConhecimento { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NomesDosLocaisDeArmazenagem { get; set; }
            public string NomeDoCliente { get; set; }
            public int IdTransportadora { get; set; }
            public string NomeDaTransportadora { get; set; }
            public string CpfCnpjDaTransportadora { get; set; }
            public string NomeDoMotorista { get; set; }
            public string PlacaDoVeiculo1 { get; set; }
            public string NomeDaContaContabil { get; set; }
            public string NomeDoCentroDeCustos { get; set; }
            public decimal PesoLiquido { get; set; }
            /// <summary>
            /// Nullable, unlike PesoLiquido, so a row can carry no confirmed weight at all.
            /// </summary>
            public decimal? PesoLiquidoConfirmado { get; set; }
            public decimal ValorPorTonelada { get; set; }
            public decimal ValorTotalBruto { get; set; }
            public decimal PesoBaseDesconto { get; set; }
            public decimal PrecoDesconto { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorTotalLiquido { get; set; }
            /// <summary>
            /// Nullable, as is IdAutorizacaoDePagamento below, so a row may carry neither value.
            /// </summary>
            public DateTime? DataDeFechamento { get; set; }
            public int? IdAutorizacaoDePagamento { get; set; }
            /// <summary>
            /// Kept as two separate flags, one for whether delivery confirmation is required and
            /// one for whether it happened. The class does not tie either flag to
            /// PesoLiquidoConfirmado.
            /// </summary>
            public bool IsExigeConfirmacaoDeEntrega { get; set; }
            public bool IsEntregaConfirmada { get; set; }
        }
    }
}
