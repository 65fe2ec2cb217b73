/*
 * Holds a transport document with its carrier, vehicle plates, driver, weights, freight values,
 * discount, accounting data and payment authorization. All of it is flat fields except for one
 * nested accounting classification. No value is derived here: the net and gross totals, the
 * discount and the weights are carried exactly as set. Copia is its only behaviour, and it hands
 * the work to the shared reflection copier.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ConhecimentoDeTransporteDTO
    {
        public decimal ValorTotalLiquido { get; set; }
        public int Id { get; set; }
        public int? IdAutorizacaoDePagamento { get; set; }
        public decimal PesoBaseDesconto { get; set; }
        public decimal PesoLiquido { get; set; }
        public string Tara { get; set; }
        public decimal PesoBruto { get; set; }
        public ClassificacaoContabilDTO ClassificacaoContabil { get; set; }
        public string TipoDeSincronizacaoDePesos { get; set; }
        public string Origem { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdAnoAgricola { get; set; }
        public DateTime? DataDeEntrada { get; set; }
        public DateTime? DataDeEmissao { get; set; }
        public int? IdEmpresa { get; set; }
        public string PlacaDoVeiculo2 { get; set; }
        public string PlacaDoVeiculo1 { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NomeDaTransportadora { get; set; }
        public int? IdTransportadora { get; set; }
        public string NumeroDoConhecimento { get; set; }
        public string CpfCnpjDaTransportadora { get; set; }
        public string NomeDoMotorista { get; set; }
        public decimal ValorPorTonelada { get; set; }
        public decimal ValorTotalBruto { get; set; }
        public decimal PrecoDesconto { get; set; }
        public decimal ValorDesconto { get; set; }
        public int? IdContaContabil { get; set; }
        public string NomeDaContaContabil { get; set; }
        public string NomeDoCentroDeCustos { get; set; }
        public DateTime? DataDeFechamento { get; set; }
        public string TimeStamp { get; set; }

        /// <summary>
        /// Copies every value of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copia(ConhecimentoDeTransporteDTO origem, ConhecimentoDeTransporteDTO destino)
        {
            // Reflection copies every public writable property, Id and TimeStamp included, so the
            // destination also takes the origin's identity values. ClassificacaoContabil is copied
            // as a reference, so both objects then share one classification instance and a change
            // made through either shows in both.
            Copiador.CopiaPropriedades(origem, destino);
        }
    }
}
