namespace DataTransfer.DTO
{
    /// <summary>
    /// A municipality, with its IBGE code and its state (IdEstado: UnidadeDaFederacaoDTO.Id).
    /// </summary>
    public class MunicipioDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string CodigoIBGE { get; set; }
        public int IdEstado { get; set; }
        public string SiglaDoEstado { get; set; }
    }
}
