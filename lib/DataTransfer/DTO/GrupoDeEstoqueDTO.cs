namespace DataTransfer.DTO
{
    /// <summary>
    /// A group of stock items and the account of their stock.
    /// </summary>
    public class GrupoDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool IsAtivo { get; set; }
        public int? IdContaContabil { get; set; }
    }
}
