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
    }
}
