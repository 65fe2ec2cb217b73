/*
 * Carries one purchase invoice between layers. The header identifies the note, its supplier and
 * its company, and holds a list of items. Each item has quantities, values, per-tax rates, bases
 * and amounts, and an optional lot. The class only stores data: nothing here computes or checks
 * totals, so ValorLiquido and ValorTotalDosProdutos hold whatever the producer set.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class NotaFiscalDeCompraDTO
    {
        /// <summary>
        /// Starts as an empty list, so a new instance can be iterated or appended to at once; it is
        /// null only if a caller assigns null.
        /// </summary>
        public IList<ItemDTO> Itens { get; set; } = new List<ItemDTO>();
        public string ModalidadeFrete { get; set; }
        /// <summary>
        /// Nullable ids mark optional links; the non-nullable Id, IdEmpresa and IdFornecedor read 0
        /// when unset.
        /// </summary>
        public int? IdPesagem { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public int? IdAnoAgricola { get; set; }
        /// <summary>
        /// The number is an int here, while the sale note's DTO keeps NumeroNotaFiscal as a string,
        /// so copying between the two needs a conversion.
        /// </summary>
        public int NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public string ChaveDeAcesso { get; set; }
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public decimal ValorLiquido { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
        public string CnpjCpfDoFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public int IdFornecedor { get; set; }
        public class ItemDTO
        {
            public string Cest { get; set; }
            public string OrigemMercadoria { get; set; }
            public string CodigoNcmDoProduto { get; set; }
            public string GTINDoProduto { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public int? IdItem { get; set; }
            public decimal AliquotaCofinsSt { get; set; }
            public decimal AliquotaCofins { get; set; }
            public decimal AliquotaPisSt { get; set; }
            public decimal AliquotaPis { get; set; }
            public decimal AliquotaIcmsSt { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal ValorBcCofinsSt { get; set; }
            public decimal ValorBcCofins { get; set; }
            public decimal ValorBcPisSt { get; set; }
            public decimal ValorBcPis { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal ValorBcIcms { get; set; }
            public string CstCofins { get; set; }
            public string CstPis { get; set; }
            public string CstIcmsOrigem { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorCofinsSt { get; set; }
            public decimal ValorCofins { get; set; }
            public decimal ValorPisSt { get; set; }
            public decimal ValorPis { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIcms { get; set; }
            /// <summary>
            /// Both CFOPs are nullable, so an item can carry either, both or neither.
            /// </summary>
            public int? CfopEntrada { get; set; }
            public int? CfopSaida { get; set; }
            public decimal ValorLiquido { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal Valor { get; set; }
            public decimal ValorUnitario { get; set; }
            public decimal Quantidade { get; set; }
            public string AbreviaturaDaUnidade { get; set; }
            public int? IdUnidade { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            /// <summary>
            /// The lot is null unless set. This LoteDTO is nested in the purchase note and is a
            /// different type from the sale note's LoteDTO with the same members, so one can't be
            /// assigned to the other.
            /// </summary>
            public LoteDTO Lote { get; set; }
            public string Especificacoes { get; set; }
        }
        public class LoteDTO
        {
            public DateTime? DataDeValidade { get; set; }
            public string Numero { get; set; }
            public string TimeStamp { get; set; }
            public int Id { get; set; }
        }
        public int? IdInscricaoEstadual { get; set; }
        public EmpresaDTO Empresa { get; set; }
    }
}
