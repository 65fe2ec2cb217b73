namespace DataTransfer.DTO
{
    /// <summary>
    /// An accountant who signs the companies' tax files.
    /// </summary>
    public class ContabilistaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool Ativo { get; set; }
    }
}
