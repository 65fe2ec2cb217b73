/*
 * Carries a transport manifest for issuing it and following it at SEFAZ. It holds the issuer and
 * emission data, the route, the carried NF-es or CT-es, the drivers, vehicles, predominant product
 * and insurance, and the returned key, receipt, protocol and XML. Read-only properties derive
 * state flags and formatted values from the stored fields. The four child lists are created empty,
 * so callers can add to them at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A transport manifest (MDF-e): its issuer, route, the notes or CT-es it carries, the
    /// vehicles and drivers, the insurance and its state at SEFAZ (SituacaoMDFe: null while not
    /// transmitted, then "Transmitido", "Autorizado", "Rejeitado", "Encerrado" or "Cancelado").
    /// </summary>
    public class MDFeDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public int IdInscricaoEstadual { get; set; }
        public string Ambiente { get; set; }
        public string CodigoDaUFDoEmitente { get; set; }
        public string CodigoDoManifesto { get; set; }
        public int Modal { get; set; }
        public int ModeloDoManifesto { get; set; }
        public string SerieDoManifesto { get; set; }
        public string NumeroDoManifesto { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public int ProcessoDeEmissao { get; set; }
        public int TipoDeEmissao { get; set; }
        public int TipoDoEmitente { get; set; }
        public int TipoDoTransportador { get; set; }
        public string VersaoDoProcessoDeEmissao { get; set; }
        public string VersaoModal { get; set; }
        public MunicipioDTO MunicipioDeOrigem { get; set; }
        public MunicipioDTO MunicipioDeDestino { get; set; }
        public string SiglasDasUFsDoPercurso { get; set; }
        public bool IsTransportadorTerceirizado { get; set; }
        public bool IsCargaDeTerceiros { get; set; }
        public string CpfContratante { get; set; }
        public string CnpjContratante { get; set; }
        public string Ciot { get; set; }
        public string CpfResponsavelCiot { get; set; }
        public string CnpjResponsavelCiot { get; set; }
        public string InfoAdicionaisFisco { get; set; }
        public string InfoComplementaresContribuinte { get; set; }
        public ProdutoPredominante InfoProdutoPredominante { get; set; }
        public Seguro InfoSeguro { get; set; }
        public List<NotaFiscal> NotasFiscais { get; set; } = new List<NotaFiscal>();
        public List<CTe> CTes { get; set; } = new List<CTe>();
        public List<Condutor> Condutores { get; set; } = new List<Condutor>();
        public List<Veiculo> Veiculos { get; set; } = new List<Veiculo>();
        public string SituacaoMDFe { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string NumeroReciboSefaz { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string ArquivoXml { get; set; }

        /// <summary>
        /// Walks the municipality and its state with ?., so a missing origin or state yields null
        /// instead of throwing.
        /// </summary>
        public string SiglaDaUfDeOrigem => MunicipioDeOrigem?.UnidadeDaFederacao?.Sigla;
        public string SiglaDaUfDeDestino => MunicipioDeDestino?.UnidadeDaFederacao?.Sigla;
        /// <summary>
        /// Each flag only checks that its field is non-empty. Both can be true when CPF and CNPJ
        /// are both filled, and both false when neither is.
        /// </summary>
        public bool IsContratantePessoaFisica => !string.IsNullOrEmpty(CpfContratante);
        public bool IsContratantePessoaJuridica => !string.IsNullOrEmpty(CnpjContratante);
        /// <summary>
        /// These are exact, case-sensitive comparisons with SituacaoMDFe. While it is null or holds
        /// any other text, every one of these flags is false, and at most one is true at a time.
        /// </summary>
        public bool IsTransmitido => SituacaoMDFe == "Transmitido";
        public bool IsAutorizado => SituacaoMDFe == "Autorizado";
        public bool IsRejeitado => SituacaoMDFe == "Rejeitado";
        public bool IsEncerrado => SituacaoMDFe == "Encerrado";
        public bool IsCancelado => SituacaoMDFe == "Cancelado";

        /// <summary>
        /// Separate from the namespace-level MunicipioDTO: the state is a nested object, as in
        /// InscricaoEstadualDTO.
        /// </summary>
        public class MunicipioDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string CodigoIbge { get; set; }
            public UnidadeDaFederacaoDTO UnidadeDaFederacao { get; set; }
        }

        /// <summary>
        /// Unlike InscricaoEstadualDTO's state type, this one also carries an Id.
        /// </summary>
        public class UnidadeDaFederacaoDTO
        {
            public int Id { get; set; }
            public string Sigla { get; set; }
            public string CodigoIbge { get; set; }
        }

        /// <summary>
        /// A carried NF-e; the outgoing and incoming note ids are both nullable, and the
        /// predominant-product fields repeat on each note.
        /// </summary>
        public class NotaFiscal
        {
            public int Id { get; set; }
            public int IdMDFe { get; set; }
            public int? IdNotaFiscalDeSaida { get; set; }
            public int? IdNotaFiscalDeEntrada { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public decimal Valor { get; set; }
            public decimal Quantidade { get; set; }
            public string CepCarregamento { get; set; }
            public string CepDescarregamento { get; set; }
            public string DescricaoProdutoPredominante { get; set; }
            public string GtinProdutoPredominante { get; set; }
            public string NcmProdutoPredominante { get; set; }
            public decimal QuantidadeProdutoPredominante { get; set; }
            public MunicipioDTO MunicipioDeDescarga { get; set; }
            public List<UnidadeDeTransporte> UnidadesDeTransporte { get; set; } = new List<UnidadeDeTransporte>();
        }

        /// <summary>
        /// A transport unit of a note, linked back by IdMdfe and IdNotaFiscal.
        /// </summary>
        public class UnidadeDeTransporte
        {
            public int IdMdfe { get; set; }
            public int IdNotaFiscal { get; set; }
            public string IdentificacaoDaUnidade { get; set; }
            public int TipoDeUnidade { get; set; }
            /// <summary>
            /// Only TipoDeUnidade 1 counts as traction: 1 gives true, 2 gives false.
            /// </summary>
            public bool IsTracao => TipoDeUnidade == 1;
        }

        /// <summary>
        /// A carried CT-e, identified by IdCTe and its access key, with its unloading municipality
        /// and its cargo quantity and value.
        /// </summary>
        public class CTe
        {
            public int IdCTe { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string Numero { get; set; }
            public DateTime DataDeEmissao { get; set; }
            public MunicipioDTO MunicipioDeDescarga { get; set; }
            public decimal QuantidadeDeCarga { get; set; }
            public decimal ValorDaCarga { get; set; }
        }

        public class Condutor
        {
            public int IdCondutor { get; set; }
            public string Nome { get; set; }
            public string Cpf { get; set; }
        }

        /// <summary>
        /// IsVeiculoDeTracao is stored here, whereas UnidadeDeTransporte derives its traction flag
        /// from its type.
        /// </summary>
        public class Veiculo
        {
            public int IdVeiculo { get; set; }
            public string Placa { get; set; }
            public string Renavam { get; set; }
            /// <summary>
            /// Tara is required, while the kg and m³ capacities are nullable.
            /// </summary>
            public int Tara { get; set; }
            public int? CapacidadeKg { get; set; }
            public int? CapacidadeM3 { get; set; }
            public string TipoDeRodado { get; set; }
            public string TipoDeCarroceria { get; set; }
            public bool IsVeiculoDeTracao { get; set; }
            public int IdUnidadeDaFederacao { get; set; }
            public string SiglaDaUF { get; set; }
            public int? IdProprietario { get; set; }
            public string NomeDoProprietario { get; set; }
            /// <summary>
            /// Strips every hyphen, so "ABC-1234" becomes "ABC1234"; a null plate stays null
            /// through ?..
            /// </summary>
            public string PlacaSemFormatacao => Placa?.Replace("-", string.Empty);
        }

        public class ProdutoPredominante
        {
            public int TipoDeCarga { get; set; }
            public string Descricao { get; set; }
            public string Gtin { get; set; }
            public string Ncm { get; set; }
            public string CepCarregamento { get; set; }
            public string CepDescarregamento { get; set; }
        }

        public class Seguro
        {
            public ResponsavelSeguro InfoResponsavel { get; set; }
            public Seguradora InfoSeguradora { get; set; }
            public string NumeroDaApolice { get; set; }

            /// <summary>
            /// The endorsement numbers, one per line.
            /// </summary>
            public string Averbacoes { get; set; }

            /// <summary>
            /// Removes every \r and splits on \n, so Windows and Unix line ends give the same
            /// items. Empty lines are kept: "A\r\nB\r\n" gives "A", "B" and "". A null or empty
            /// Averbacoes gives a list holding one empty string, never an empty list.
            /// </summary>
            public List<string> AverbacoesAsList => (Averbacoes ?? string.Empty).Replace("\r", string.Empty).Split('\n').ToList();
        }

        /// <summary>
        /// Cpf and Cnpj sit side by side, and nothing here ties either one to TipoDeResponsavel.
        /// </summary>
        public class ResponsavelSeguro
        {
            public int TipoDeResponsavel { get; set; }
            public string Cpf { get; set; }
            public string Cnpj { get; set; }
        }

        public class Seguradora
        {
            public string Nome { get; set; }
            public string Cnpj { get; set; }
        }
    }
}
