namespace DataTransfer.DTO
{
    /// <summary>
    /// A business unit; the ones under another (IdUnidadeMae) take entries.
    /// </summary>
    public class UnidadeDeNegocioDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int? IdUnidadeMae { get; set; }
        public bool Ativa { get; set; }
    }
}
