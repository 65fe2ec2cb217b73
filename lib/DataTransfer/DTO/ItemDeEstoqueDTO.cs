namespace DataTransfer.DTO
{
    /// <summary>
    /// A stock item (product) and its group.
    /// </summary>
    public class ItemDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public int IdGrupoDeEstoque { get; set; }
        public bool IsAtivo { get; set; }
    }
}
