/*
 * Carries one CT-e between screen and server: identification, the five parties, start and end
 * municipality, service values and components, ICMS, cargo quantities, the NF-es and paper notes
 * carried, and the instalments, plus SEFAZ's key, protocol, rejection reason and XML. The nested
 * objects and lists that start filled (identification, values, ICMS, cargo, notes, instalments)
 * are never null on a new instance. The parties and municipalities start null until chosen.
 * Documentos and Carga are views over this instance's own lists and object, so nothing is copied
 * between them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A transport document (CT-e, model 57) issued by a state registration: its parties, route,
    /// values, taxes, cargo, the documents carried and the instalments, with its situation at
    /// SEFAZ.
    /// </summary>
    public partial class CTeDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public int? IdNaturezaDeOperacao { get; set; }
        public string SituacaoCTe { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string MotivoDaRejeicao { get; set; }
        public string ArquivoXml { get; set; }
        /// <summary>
        /// Who pays the freight: 0 sender, 1 shipper, 2 receiver, 3 recipient, 4 another (Tomador).
        /// </summary>
        public int TipoDeTomador { get; set; }
        public string Observacoes { get; set; }
        public IdentificacaoDTO Identificacao { get; set; } = new IdentificacaoDTO();
        /// <summary>
        /// The parties have no initial instance and stay null until set, so readers must check
        /// them.
        /// </summary>
        public ParteDTO Remetente { get; set; }
        public ParteDTO Expedidor { get; set; }
        public ParteDTO Recebedor { get; set; }
        public ParteDTO Destinatario { get; set; }
        public ParteDTO Tomador { get; set; }
        public MunicipioDTO MunicipioInicio { get; set; }
        public MunicipioDTO MunicipioFim { get; set; }
        public ValoresDaPrestacaoDeServicoDTO ValoresDaPrestacaoDeServico { get; set; } = new ValoresDaPrestacaoDeServicoDTO();
        public IcmsDTO Icms { get; set; } = new IcmsDTO();
        public InformacoesDaCargaDTO InformacoesDaCarga { get; set; } = new InformacoesDaCargaDTO();
        public List<NFeDTO> NFes { get; set; } = new List<NFeDTO>();
        public List<NFDTO> NFs { get; set; } = new List<NFDTO>();
        public List<DuplicataDTO> Duplicatas { get; set; } = new List<DuplicataDTO>();

        /// <summary>
        /// The documents carried and the cargo, as the manifests (MDF-e) read them.
        /// </summary>
        [IgnoreDataMember]
        public DocumentosDTO Documentos => new DocumentosDTO { NFes = NFes, NFs = NFs };
        /// <summary>
        /// Carga returns the same InformacoesDaCarga instance, not a copy. Both it and Documentos
        /// are skipped by serializers that honour IgnoreDataMember, so the cargo and notes are
        /// written once. Documentos builds a new wrapper on each read, but its lists are this
        /// CT-e's own NFes and NFs, so adding items through it changes the CT-e.
        /// </summary>
        [IgnoreDataMember]
        public InformacoesDaCargaDTO Carga => InformacoesDaCarga;

        /// <summary>
        /// Each Is* property compares SituacaoCTe with an exact, case-sensitive literal; null or
        /// any other text makes all five false.
        /// </summary>
        public bool IsTransmitido => SituacaoCTe == "Transmitido";
        public bool IsAutorizado => SituacaoCTe == "Autorizado";
        public bool IsRejeitado => SituacaoCTe == "Rejeitado";
        public bool IsCancelado => SituacaoCTe == "Cancelado";
        public bool IsEncerrado => SituacaoCTe == "Encerrado";

        public class IdentificacaoDTO
        {
            public DateTime? DataDeEmissao { get; set; }
            public string NumeroDoCTe { get; set; }
            public string SerieDoCTe { get; set; }
            /// <summary>
            /// The CFOP is an optional number, while the CT-e's number and series are kept as text.
            /// </summary>
            public int? Cfop { get; set; }
            public string NaturezaDaOperacao { get; set; }
            public string Ambiente { get; set; }
        }

        /// <summary>
        /// A party of the document, copied from the clients' register when chosen.
        /// </summary>
        public class ParteDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// A party may carry a CNPJ or a CPF; nothing here enforces that only one is set.
            /// </summary>
            public string Cnpj { get; set; }
            public string Cpf { get; set; }
            public string InscricaoEstadual { get; set; }
            /// <summary>
            /// Endereco has no initial instance and holds only the postal code.
            /// </summary>
            public EnderecoDTO Endereco { get; set; }
        }

        public class MunicipioDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            /// <summary>
            /// IBGE codes are strings, so any leading zeros survive.
            /// </summary>
            public string CodigoIbge { get; set; }
            public UnidadeDaFederacaoDTO UnidadeDaFederacao { get; set; }
        }

        public class UnidadeDaFederacaoDTO
        {
            public int Id { get; set; }
            public string Sigla { get; set; }
            public string CodigoIbge { get; set; }
        }

        public class ValoresDaPrestacaoDeServicoDTO
        {
            public decimal ValorTotalPrestacaoServico { get; set; }
            /// <summary>
            /// The total and the amount to receive are separate fields; the components are kept as
            /// sent, and no sum is checked here.
            /// </summary>
            public decimal ValorAReceber { get; set; }
            public List<ComponenteDTO> Componentes { get; set; } = new List<ComponenteDTO>();
        }

        public class ComponenteDTO
        {
            public string Nome { get; set; }
            public decimal Valor { get; set; }
        }

        public class IcmsDTO
        {
            public string Cst { get; set; }
            public decimal BaseDeCalculo { get; set; }
            public decimal Aliquota { get; set; }
            public decimal Valor { get; set; }
        }

        public class InformacoesDaCargaDTO
        {
            public decimal ValorTotalDaCarga { get; set; }
            /// <summary>
            /// ValorTotal is a read-only alias of ValorTotalDaCarga under a second name.
            /// </summary>
            public decimal ValorTotal => ValorTotalDaCarga;
            public string ProdutoPredominante { get; set; }
            public string OutrasCaracteristicas { get; set; }
            public List<QuantidadeDTO> Quantidades { get; set; } = new List<QuantidadeDTO>();
        }

        public class QuantidadeDTO
        {
            /// <summary>
            /// The unit code of the CT-e: 00 m³, 01 kg, 02 t, 03 unidade, 04 litros, 05 MMBTU.
            /// </summary>
            public string CodigoDaUnidade { get; set; }
            /// <summary>
            /// TipoDeMedida is free text beside the unit code, which is a string so a code such as
            /// "01" keeps its zero.
            /// </summary>
            public string TipoDeMedida { get; set; }
            public decimal Quantidade { get; set; }
        }

        public class DocumentosDTO
        {
            /// <summary>
            /// With no initializers these lists are null on a new DocumentosDTO; read through
            /// CTeDTO.Documentos, they are the CT-e's own lists.
            /// </summary>
            public List<NFeDTO> NFes { get; set; }
            public List<NFDTO> NFs { get; set; }
        }

        public class EnderecoDTO
        {
            public string Cep { get; set; }
        }

        public class NFeDTO
        {
            public string ChaveDeAcesso { get; set; }
            /// <summary>
            /// The note's total, read from its XML; the cargo's value is summed from it.
            /// </summary>
            public decimal ValorTotal { get; set; }
            /// <summary>
            /// Each carried note lists its own transport units, and the list starts empty.
            /// </summary>
            public List<UnidadeDeTransporteDTO> UnidadesDeTransporte { get; set; } = new List<UnidadeDeTransporteDTO>();
        }

        /// <summary>
        /// A paper note (model 1/1A or producer's note) carried.
        /// </summary>
        public class NFDTO
        {
            public string Modelo { get; set; }
            /// <summary>
            /// Model, series and number are strings; the issue date is optional.
            /// </summary>
            public string Serie { get; set; }
            public string Numero { get; set; }
            public DateTime? DataDeEmissao { get; set; }
            public decimal ValorTotal { get; set; }
            public List<UnidadeDeTransporteDTO> UnidadesDeTransporte { get; set; } = new List<UnidadeDeTransporteDTO>();
        }

        public class UnidadeDeTransporteDTO
        {
            /// <summary>
            /// 1 rodoviário tração, 2 rodoviário reboque, 3 navio, 4 balsa, 5 aeronave, 6 vagão, 7 outros.
            /// </summary>
            public int Tipo { get; set; }
            public string Identificacao { get; set; }
        }

        public class DuplicataDTO
        {
            /// <summary>
            /// An instalment's number is text and its due date is optional.
            /// </summary>
            public string Numero { get; set; }
            public DateTime? DataDeVencimento { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
