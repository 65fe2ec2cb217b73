/*
 * Carries a company's state registration: its address, the series and automatic-numbering flag for
 * each document type, and the NF-e, MDF-e and CT-e environment and mode settings. Copia moves one
 * registration's values into another through Copiador.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A state registration (inscrição estadual) of a company: its address, its document series
    /// and the settings of its electronic documents.
    /// </summary>
    public class InscricaoEstadualDTO
    {
        public string Descricao { get; set; }
        /// <summary>
        /// Nullable, as are IdContabilista and IndicadorAtividadeSped, so a registration can be
        /// held without them.
        /// </summary>
        public int? IdImovelPrincipal { get; set; }
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public string Numero { get; set; }
        public string Nome { get; set; }
        public bool Ativa { get; set; }
        public EnderecoDTO Endereco { get; set; }
        /// <summary>
        /// Series are kept per document type (NF, MDF-e and CT-e), each with its matching
        /// automatic-numbering flag below.
        /// </summary>
        public string SerieNF { get; set; }
        public string SerieMDFe { get; set; }
        public string SerieCTe { get; set; }
        public bool IsNumeracaoAutomatica { get; set; }
        public bool IsNumeracaoAutomaticaMDFe { get; set; }
        public bool IsNumeracaoAutomaticaCTe { get; set; }
        public bool IsEmissaoDeNFeHabilitada { get; set; }
        /// <summary>
        /// Environment and mode are plain strings per document type; only NF-e has a processing
        /// mode and an enable flag.
        /// </summary>
        public string AmbienteNFe { get; set; }
        public string AmbienteMDFe { get; set; }
        public string AmbienteCTe { get; set; }
        public string ModoNFe { get; set; }
        public string ModoCTe { get; set; }
        public string ModoDeProcessamentoNFe { get; set; }
        public string PerfilEFD { get; set; }
        public int? IdContabilista { get; set; }
        public string NomeDoContabilista { get; set; }
        public bool PossuiDireitoCreditoIcms { get; set; }
        public int? IndicadorAtividadeSped { get; set; }

        /// <summary>
        /// Copies every value of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copia(InscricaoEstadualDTO origem, InscricaoEstadualDTO destino)
        {
            Copiador.CopiaPropriedades(origem, destino);
        }

        /// <summary>
        /// Id is nullable here, unlike the ids of the municipality and the registration.
        /// </summary>
        public class EnderecoDTO
        {
            public int? Id { get; set; }
            public string Logradouro { get; set; }
            public string Numero { get; set; }
            public string Complemento { get; set; }
            public string Bairro { get; set; }
            public string Cep { get; set; }
            public MunicipioDTO Municipio { get; set; }
        }

        /// <summary>
        /// A separate type from the namespace-level MunicipioDTO: the state comes as a nested
        /// object with its abbreviation and IBGE code, instead of IdEstado and SiglaDoEstado.
        /// </summary>
        public class MunicipioDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string CodigoIbge { get; set; }
            public UnidadeDaFederacaoDTO UnidadeDaFederacao { get; set; }
        }

        /// <summary>
        /// Holds only the abbreviation and IBGE code, without the Id that MDFeDTO's state type
        /// carries.
        /// </summary>
        public class UnidadeDaFederacaoDTO
        {
            public string Sigla { get; set; }
            public string CodigoIbge { get; set; }
        }
    }
}
