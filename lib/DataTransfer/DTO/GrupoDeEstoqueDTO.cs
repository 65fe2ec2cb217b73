namespace DataTransfer.DTO
{
    /// <summary>
    /// A group of stock items.
    /// </summary>
    public class GrupoDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool IsAtivo { get; set; }
    }
}
