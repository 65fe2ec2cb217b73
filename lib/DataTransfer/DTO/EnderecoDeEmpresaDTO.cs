/*
 * Pure data with no behaviour. The municipality and state come flattened as names, the state
 * abbreviation and IBGE codes beside IdMunicipio, so a consumer can print the address without
 * loading those entities.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// One of a company's addresses, with its municipality and state flattened.
    /// </summary>
    public class EnderecoDeEmpresaDTO
    {
        public int Id { get; set; }
        public int IdEmpresa { get; set; }
        public string Logradouro { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public int IdMunicipio { get; set; }
        public string NomeDoMunicipio { get; set; }
        public string CodigoIbgeDoMunicipio { get; set; }
        public string SiglaDoEstado { get; set; }
        public string CodigoIbgeDoEstado { get; set; }
    }
}
