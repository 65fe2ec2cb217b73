using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotaFiscalDeSaidaDTO
    {
        public int Id { get; set; }
        public string NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string CnpjCpfDoCliente { get; set; }
        public string NomeFantasiaDoCliente { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public string Observacoes { get; set; }
        public NaturezaDeOperacaoDTO NaturezaDeOperacao { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public int? NumeroDoPedido { get; set; }
        public string NumeroDoTicketDePesagem { get; set; }
        public int? IdFatura { get; set; }
        public decimal ValorTotalDasRetencoes { get; set; }
        public decimal ValorTotalLiquidoDoFrete { get; set; }
        public List<ItemDTO> Itens { get; set; } = new List<ItemDTO>();
        public DateTime DataDeSaida { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public string NumeroDaInscricaoEstadual { get; set; }
        public int? IdNaturezaDeOperacao { get; set; }
        public int? IdAnoAgricola { get; set; }
        public bool DispensaConfirmacao { get; set; }

        // What the manifests (MDF-e) read of a note: its key and registration, its direction,
        // the places of loading and unloading, the vehicles and the weight.
        public string ChaveDeAcesso { get; set; }
        public bool IsEntrada { get; set; }
        public bool IsSaida => !IsEntrada;
        public decimal ValorLiquido { get; set; }
        public string CepCarregamento { get; set; }
        public string CepDescarregamento { get; set; }
        public MunicipioDTO MunicipioDoCliente { get; set; }
        public LocalDeEntregaDTO LocalDeEntrega { get; set; }
        public string PlacaDoReboque { get; set; }
        public VeiculoDTO VeiculoTracao { get; set; }
        public VeiculoDTO VeiculoReboque { get; set; }
        public List<VolumeDTO> Volumes { get; set; } = new List<VolumeDTO>();

        public class LocalDeEntregaDTO
        {
            public string Cep { get; set; }
            public MunicipioDTO Municipio { get; set; }
        }

        public class VolumeDTO
        {
            public decimal? PesoLiquido { get; set; }
        }

        public class ItemDTO
        {
            public int Id { get; set; }
            public ItemDeEstoqueDTO ItemDeEstoque { get; set; }
            public string Discriminacao { get; set; }
            public int? CfopSaida { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public decimal ValorUnitario { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            public int? NumeroDeVolumes { get; set; }
            public decimal? PesoLiquido { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorLiquido { get; set; }
            public string NumeroDoContrato { get; set; }
            public string Especificacoes { get; set; }
            public int IdUnidadeDeMedida { get; set; }
            public int? IdContratoDeVendaDeGraos { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
        }
    }
}
