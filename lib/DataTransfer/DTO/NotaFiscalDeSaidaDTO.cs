/*
 * Holds one outgoing invoice as it moves between layers. The header covers company, client,
 * operation, transport, weighing and the tax authority's status. Child lists hold items, volumes,
 * installments, retentions, events and referenced notes, and each item nests its stock item, lot
 * and crop origins along with per-tax rates, bases and values. No member computes a total or
 * checks one against another, so header sums are as the producer set them. The other partial
 * declaration adds the agricultural group.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public partial class NotaFiscalDeSaidaDTO
    {
        /// <summary>
        /// Id, IdEmpresa and IdCliente are non-nullable and read 0 when unset; the nullable ids
        /// mark links that may be absent.
        /// </summary>
        public int Id { get; set; }
        public int? IdPedido { get; set; }
        public DateTime? DataDeCarregamento { get; set; }
        /// <summary>
        /// The value fields sit side by side; nothing in the class derives any of them from the
        /// items, installments or retentions.
        /// </summary>
        public decimal ValorTotalParaRecebimento { get; set; }
        public decimal ValorLiquidoConfirmado { get; set; }
        public decimal ValorTotalDasDuplicatas { get; set; }
        public string ModalidadeFrete { get; set; }
        public string InformacoesComplementares { get; set; }
        public string Observacoes { get; set; }
        public decimal ValorAcrescimosEDescontos { get; set; }
        public decimal ValorTotalDosProdutos { get; set; }
        public decimal ValorLiquido { get; set; }
        /// <summary>
        /// A referenced note can be given by access key, by IdNota, or both; each is optional.
        /// </summary>
        public class NotaReferenciadaDTO
        {
            public string ChaveDeAcesso { get; set; }
            public int? IdNota { get; set; }
            public int Id { get; set; }
        }
        /// <summary>
        /// Holds an int, not a bool, despite the Is prefix.
        /// </summary>
        public int IsConsumidorFinal { get; set; }
        public string Finalidade { get; set; }
        public string PlacaDoReboque { get; set; }
        public string NomeDaTransportadora { get; set; }
        public int? IdTransportadora { get; set; }
        /// <summary>
        /// Retencoes, Eventos, Volumes, Duplicatas and Itens all start as empty lists.
        /// </summary>
        public List<RetencaoDTO> Retencoes { get; set; } = new List<RetencaoDTO>();
        /// <summary>
        /// Has no initializer, so it is null on a new instance and code that loops over referenced
        /// notes must check it first.
        /// </summary>
        public List<NotaReferenciadaDTO> NotasReferenciadas { get; set; }
        public decimal ValorRecebido { get; set; }
        public string TimeStamp { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public string MotivoRejeicaoSefaz { get; set; }
        public DateTime? DataEHoraDaPesagem { get; set; }
        public string CodigoSituacaoSefaz { get; set; }
        public int? IdContaContabilDoCliente { get; set; }
        public string PrefixoDaBalanca { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public int? IdPesagem { get; set; }
        public DateTime? DataDaConfirmacaoDeEntrega { get; set; }
        public string SituacaoNFe { get; set; }
        public List<EventoDTO> Eventos { get; set; } = new List<EventoDTO>();
        /// <summary>
        /// The stock item as embedded in a sale line; IsControlarEstoquePorLote is only a flag here
        /// and nothing in the class ties it to whether an item's Lote is filled.
        /// </summary>
        public class ItemDeEstoqueDTO
        {
            public string Cest { get; set; }
            public string Gtin { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public string NomeAnp { get; set; }
            public string CodigoAnp { get; set; }
            public decimal AliquotaIcmsAdRem { get; set; }
            public int? IdContaDeEstoque { get; set; }
            public string OrigemMercadoria { get; set; }
            public string Nome { get; set; }
            public bool IsIncideIS { get; set; }
            public int? IdGrupo { get; set; }
            public bool IsControlarEstoquePorLote { get; set; }
            public int? IdCultura { get; set; }
            public int Id { get; set; }
            public string CodigoNcm { get; set; }
            public string Referencia { get; set; }
        }
        public List<VolumeDTO> Volumes { get; set; } = new List<VolumeDTO>();
        /// <summary>
        /// Every numeric member of a volume is nullable, so a volume can omit weight or count.
        /// </summary>
        public class VolumeDTO
        {
            public int? IdNota { get; set; }
            public int Id { get; set; }
            public decimal? PesoLiquido { get; set; }
            public decimal? PesoBruto { get; set; }
            public string Especie { get; set; }
            public int? Quantidade { get; set; }
        }
        public List<DuplicataDTO> Duplicatas { get; set; } = new List<DuplicataDTO>();
        /// <summary>
        /// An installment keeps its amount and the amount received separately, and DataVencimento
        /// may be null.
        /// </summary>
        public class DuplicataDTO
        {
            public decimal ValorRecebido { get; set; }
            public int? IdNota { get; set; }
            public int? IdContaAReceber { get; set; }
            public decimal Valor { get; set; }
            public string NumeroParcela { get; set; }
            public DateTime? DataVencimento { get; set; }
        }
        public string DescricaoDaInscricaoEstadual { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string NumeroDaInscricaoEstadualDoCliente { get; set; }
        public string CnpjCpfDaEmpresa { get; set; }
        /// <summary>
        /// A free-text type and a TipoDeNotaFiscalDeSaidaVO coexist; neither is derived from the
        /// other here.
        /// </summary>
        public string TipoDeNotaFiscal { get; set; }
        public Constants.VO.TipoDeNotaFiscalDeSaidaVO Tipo { get; set; }
        /// <summary>
        /// One crop origin of an item: IdItemDeNota points back to the item, Quantidade is stored
        /// per origin, and AreaPlantada is text rather than a number.
        /// </summary>
        public class LavouraDeOrigemDTO
        {
            public int? IdLavoura { get; set; }
            public int? IdItemDeNota { get; set; }
            public decimal Quantidade { get; set; }
            public string NomeDaVariedade { get; set; }
            public string CodigoDoTalhao { get; set; }
            public string AreaPlantada { get; set; }
        }
        /// <summary>
        /// A separate type from the purchase note's LoteDTO despite having equal members; an unset
        /// DataDeValidade is null.
        /// </summary>
        public class LoteDTO
        {
            public string TimeStamp { get; set; }
            public string Numero { get; set; }
            public int Id { get; set; }
            public DateTime? DataDeValidade { get; set; }
        }
        /// <summary>
        /// DataEHora is not nullable, so an event with no time set reads DateTime.MinValue;
        /// ArquivoXml is plain text.
        /// </summary>
        public class EventoDTO
        {
            public string ChaveDeAcesso { get; set; }
            public int? IdNota { get; set; }
            public string NomeEvento { get; set; }
            public string CodigoSituacao { get; set; }
            public string NumeroProtocolo { get; set; }
            public DateTime DataEHora { get; set; }
            public int Id { get; set; }
            public string ArquivoXml { get; set; }
        }
        /// <summary>
        /// Valor and Percentagem are both stored; the class does not compute one from the other,
        /// nor sum them into ValorTotalDasRetencoes.
        /// </summary>
        public class RetencaoDTO
        {
            public int? IdNota { get; set; }
            public int Id { get; set; }
            public decimal Valor { get; set; }
            public decimal Percentagem { get; set; }
            public string NomeDaRetencao { get; set; }
            public int? IdContaDebito { get; set; }
        }
        /// <summary>
        /// The number and the series are strings on this DTO, unlike the int number on the purchase
        /// note.
        /// </summary>
        public string NumeroNotaFiscal { get; set; }
        public string SerieNotaFiscal { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdCliente { get; set; }
        public string NomeDoCliente { get; set; }
        public string NomeFantasiaDoCliente { get; set; }
        public string CnpjCpfDoCliente { get; set; }
        public NaturezaDeOperacaoDTO NaturezaDeOperacao { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NomeDaUnidadeDeNegocio { get; set; }
        public string NumeroDoPedido { get; set; }
        public int? NumeroDoTicketDePesagem { get; set; }
        public int? IdFatura { get; set; }
        public decimal ValorTotalDasRetencoes { get; set; }
        public decimal? ValorTotalLiquidoDoFrete { get; set; }
        public List<ItemDTO> Itens { get; set; } = new List<ItemDTO>();
        public DateTime DataDeSaida { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public string NumeroDaInscricaoEstadual { get; set; }
        public int? IdNaturezaDeOperacao { get; set; }
        public int? IdAnoAgricola { get; set; }
        public bool DispensaConfirmacao { get; set; }

        // What the manifests (MDF-e) read of a note: its key and registration, its direction,
        // the places of loading and unloading, the vehicles and the weight.
        public bool IsEntrada { get; set; }
        /// <summary>
        /// Derived from IsEntrada and has no setter, so only IsEntrada carries the direction. A new
        /// instance has IsEntrada false and so reads as a sale.
        /// </summary>
        public bool IsSaida => !IsEntrada;
        /// <summary>
        /// The loading and unloading CEPs are plain strings. They are kept apart from the client's
        /// município and the delivery place, either of which may be null.
        /// </summary>
        public string CepCarregamento { get; set; }
        public string CepDescarregamento { get; set; }
        public MunicipioDTO MunicipioDoCliente { get; set; }
        public LocalDeEntregaDTO LocalDeEntrega { get; set; }
        /// <summary>
        /// Traction and trailer vehicles are separate optional references of the same type; the
        /// PlacaDoVeiculo and PlacaDoReboque strings above are not filled from them.
        /// </summary>
        public VeiculoDTO VeiculoTracao { get; set; }
        public VeiculoDTO VeiculoReboque { get; set; }

        /// <summary>
        /// A delivery place with its own CEP and município, distinct from the client's.
        /// </summary>
        public class LocalDeEntregaDTO
        {
            public int Id { get; set; }
            public string Cep { get; set; }
            public MunicipioDTO Municipio { get; set; }
        }


        /// <summary>
        /// One sale line: quantities, values, tax rates, bases and amounts, plus links to
        /// contracts, storage, lot and crop origins; it computes none of these.
        /// </summary>
        public class ItemDTO
        {
            /// <summary>
            /// Nullable, so an unconfirmed price reads null rather than 0.
            /// </summary>
            public decimal? ValorUnitarioConfirmado { get; set; }
            public string TimeStamp { get; set; }
            public int? IdNota { get; set; }
            public ClassificacaoDeProdutoDTO ClassificacaoDoProduto { get; set; }
            public bool IsIsentoDeRetencoes { get; set; }
            public decimal ValorIcmsDesonerado { get; set; }
            public decimal ValorIcmsUfDestino { get; set; }
            public decimal AliquotaCofinsSt { get; set; }
            public decimal AliquotaCofins { get; set; }
            public decimal AliquotaPisSt { get; set; }
            public decimal AliquotaPis { get; set; }
            public decimal AliquotaIcmsDesonerado { get; set; }
            public decimal AliquotaIcmsInterestadual { get; set; }
            public decimal AliquotaIcmsUfDestino { get; set; }
            public decimal AliquotaIcmsSt { get; set; }
            public decimal AliquotaIcms { get; set; }
            public decimal ValorBcCofinsSt { get; set; }
            public decimal ValorBcCofins { get; set; }
            public decimal ValorBcPisSt { get; set; }
            public decimal ValorBcPis { get; set; }
            public decimal ValorBcIcmsDesonerado { get; set; }
            public decimal ValorBcIcmsUfDestino { get; set; }
            public decimal ValorBcIcmsSt { get; set; }
            public decimal ValorBcIcms { get; set; }
            public decimal PercReducaoBcIcms { get; set; }
            public string ModalidadeBcIcmsSt { get; set; }
            public string ModalidadeBcIcms { get; set; }
            public string CstCofins { get; set; }
            public string CstPis { get; set; }
            public string MotivoDesoneracaoIcms { get; set; }
            public string Csosn { get; set; }
            public decimal PercDiferimentoIcms { get; set; }
            public int? IdRomaneio { get; set; }
            public string NomeDoProjeto { get; set; }
            public string NumeroDoContratoDeServicos { get; set; }
            public int? IdContratoDeServicos { get; set; }
            public string DescricaoDoContratoDeServicos { get; set; }
            public CodificacaoContabilDTO CodificacaoDoDebito { get; set; }
            public CodificacaoContabilDTO CodificacaoDoCredito { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public string CodigoBeneficioFiscalUF { get; set; }
            public string InformacoesAdicionais { get; set; }
            public int? IdUnidadeDeMedida { get; set; }
            public string DescricaoDoContratoDeVendaDeGraos { get; set; }
            /// <summary>
            /// QuantidadeOriginal and Quantidade are separate decimals that the class keeps without
            /// relating them.
            /// </summary>
            public decimal QuantidadeOriginal { get; set; }
            public string CstIcms { get; set; }
            /// <summary>
            /// Null unless set; once set, any parameter not filled reads 0.
            /// </summary>
            public ParametrosBaseDeCalculoIbsCbsDTO ParametrosBaseDeCalculoIbsCbs { get; set; }
            public IbsCbsIsDTO IbsCbsIs { get; set; }
            public string CstIpi { get; set; }
            public string CEnqIpi { get; set; }
            public decimal AliquotaIpi { get; set; }
            public LoteDTO Lote { get; set; }
            /// <summary>
            /// No initializer, so an item with no crop origins has null here, not an empty list.
            /// </summary>
            public List<LavouraDeOrigemDTO> LavourasDeOrigem { get; set; }
            public decimal ValorIpi { get; set; }
            public decimal ValorIcmsSt { get; set; }
            public decimal ValorIcms { get; set; }
            public int? CfopSaida { get; set; }
            public decimal ValorSeguro { get; set; }
            public decimal ValorFrete { get; set; }
            public decimal ValorUnitario { get; set; }
            public string Especificacoes { get; set; }
            public int? IdImovelRural { get; set; }
            public decimal ValorCofinsSt { get; set; }
            public decimal ValorCofins { get; set; }
            public decimal ValorPisSt { get; set; }
            public decimal ValorPis { get; set; }
            public int Id { get; set; }
            public ItemDeEstoqueDTO ItemDeEstoque { get; set; }
            public string Discriminacao { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            /// <summary>
            /// NumeroDeVolumes and PesoLiquido are nullable on the item and independent of the
            /// note's Volumes list.
            /// </summary>
            public int? NumeroDeVolumes { get; set; }
            public decimal? PesoLiquido { get; set; }
            public decimal ValorTotal { get; set; }
            public decimal ValorDesconto { get; set; }
            public decimal ValorOutrasDespesas { get; set; }
            public decimal ValorLiquido { get; set; }
            public string NumeroDoContrato { get; set; }
            public int? IdContratoDeVendaDeGraos { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
        }
    }
}
