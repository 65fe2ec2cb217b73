using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A grain sale contract: what was negotiated (volume, price or costs, deliveries and
    /// instalments, purchases linked to it) and, read from the server, what was delivered and
    /// received against it.
    /// </summary>
    public class ContratoDeVendaDeGraosDTO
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
        public string NomeDaUnidadeDeNegocio { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeFantasiaDoCliente { get; set; }
        public string CnpjDoCliente { get; set; }
        public string CpfDoCliente { get; set; }
        public string EmailNFe { get; set; }
        public int? IdCorretor { get; set; }
        public string NomeDoCorretor { get; set; }
        public int IdItemDeEstoque { get; set; }
        public string NomeDoItemDeEstoque { get; set; }
        public string NomeDoProduto { get; set; }
        public int VolumeNegociado { get; set; }
        public decimal PrecoDeVenda { get; set; }
        public decimal Custos { get; set; }

        public List<Entrega> Entregas { get; set; } = new List<Entrega>();
        public List<Parcela> Parcelas { get; set; } = new List<Parcela>();
        public List<CompraVinculada> ComprasVinculadas { get; set; } = new List<CompraVinculada>();
        public List<EntregaRealizada> EntregasRealizadas { get; set; } = new List<EntregaRealizada>();
        public List<Recebimento> Recebimentos { get; set; } = new List<Recebimento>();

        public string Caption => Numero + " - " + NomeDoCliente;

        public decimal VolumeNegociadoSacas => (decimal)VolumeNegociado / 60;

        /// <summary>
        /// Price times bags for a fixed-price contract; for one with price to fix, the instalments'
        /// estimated values, none while it has no instalment.
        /// </summary>
        public decimal? ValorNegociado
        {
            get
            {
                if (Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo)
                    return Math.Round(PrecoDeVenda * VolumeNegociado / 60, 2);
                var parcelas = (Parcelas ?? new List<Parcela>()).Where(p => !p.IsSummary).ToList();
                return parcelas.Any() ? parcelas.Sum(p => p.ValorEstimado) : (decimal?)null;
            }
        }

        public string TextoPreco => Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar ? "A FIXAR" : "R$ " + PrecoDeVenda.ToString("#,##0.00");

        public class Entrega
        {
            public DateTime DataInicial { get; set; }
            public DateTime DataFinal { get; set; }
            public int Quantidade { get; set; }

            public Entrega Clona() => (Entrega)MemberwiseClone();

            public static void Copia(Entrega origem, Entrega destino)
            {
                destino.DataInicial = origem.DataInicial;
                destino.DataFinal = origem.DataFinal;
                destino.Quantidade = origem.Quantidade;
            }
        }

        /// <summary>
        /// An instalment (due date, kilograms, estimated value). The editor's totals row is an
        /// instalment with IsSummary set; the server keeps only the others.
        /// </summary>
        public class Parcela
        {
            public DateTime Data { get; set; }
            public int Quantidade { get; set; }
            public decimal ValorEstimado { get; set; }
            public bool IsSummary { get; set; }

            public Parcela Clona() => (Parcela)MemberwiseClone();
        }

        public class CompraVinculada
        {
            public int IdContrato { get; set; }
            public int? IdOrdem { get; set; }
            public int IdItemDeOrdem { get; set; }
            public DateTime? DataDeElaboracao { get; set; }
            public int IdFornecedor { get; set; }
            public string NomeDoFornecedor { get; set; }
            public decimal Quantidade { get; set; }
            public decimal Valor { get; set; }
        }

        /// <summary>
        /// A sale note issued against the contract: its quantity and value, those confirmed at
        /// delivery, and its invoice once invoiced.
        /// </summary>
        public class EntregaRealizada
        {
            public DateTime Data { get; set; }
            public string NumeroDoDocumento { get; set; }
            public int? IdFatura { get; set; }
            public int QuantidadeNota { get; set; }
            public int QuantidadeConfirmada { get; set; }
            public decimal ValorNota { get; set; }
            public decimal ValorConfirmado { get; set; }
        }

        /// <summary>
        /// Money received against the contract; Origem tells an advance ("Adiantamento") from an
        /// invoice's payment.
        /// </summary>
        public class Recebimento
        {
            public DateTime Data { get; set; }
            public string Origem { get; set; }
            public string NomeDaContaCorrente { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
