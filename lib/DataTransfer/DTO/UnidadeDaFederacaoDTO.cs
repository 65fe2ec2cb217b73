namespace DataTransfer.DTO
{
    /// <summary>
    /// A state of Brazil; its Id is the state's IBGE code (1 stands for abroad, "EX").
    /// </summary>
    public class UnidadeDaFederacaoDTO
    {
        public int Id { get; set; }
        public string Sigla { get; set; }
        public string Nome { get; set; }
    }
}
