/*
 * Holds a receivable as a flat record. Ids sit beside their display names (client, company,
 * business unit, currency, crop year), and Origem together with the nullable IdOrigem points to
 * the document behind the receivable.
 */
using System;

namespace Domain.entity
{
    /// <summary>
    /// A receivable (título a receber) of the finance module, with the document that generated it.
    /// </summary>
    public class ContaAReceber
    {
        public int Id { get; set; }
        public string Origem { get; set; }
        public int? IdOrigem { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        /// <summary>
        /// Due, issue and cash-flow dates are non-nullable, so an unset one holds
        /// DateTime.MinValue.
        /// </summary>
        public DateTime DataVencimento { get; set; }
        public string Tipo { get; set; }
        public string NumeroDocumento { get; set; }
        public string NumeroParcela { get; set; }
        /// <summary>
        /// Principal and received amounts are separate; no balance is computed here.
        /// </summary>
        public decimal ValorPrincipal { get; set; }
        public decimal ValorRecebido { get; set; }
        public int IdEmpresa { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdUnidadeDeNegocio { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public string NomeFantasiaDoCliente { get; set; }
        public string RazaoSocialENomeFantasiaDoCliente { get; set; }
        public int IdMoeda { get; set; }
        public string NomeDaMoeda { get; set; }
        public string SimboloDaMoeda { get; set; }
        public DateTime DataEmissao { get; set; }
        public DateTime DataFluxoDeCaixa { get; set; }
        /// <summary>
        /// This and LancamentoContabil have no initializer, so they are null until set.
        /// </summary>
        public DataTransfer.DTO.DocumentoEmMoedaEstrangeiraDTO DocumentoEmMoedaEstrangeira { get; set; }
        public int CodigoDoTipoDeDocumento { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string Observacoes { get; set; }
        public DataTransfer.DTO.LancamentoContabilDTO LancamentoContabil { get; set; }
    }
}
