namespace Constants.VO
{
    /// <summary>
    /// The kinds of stock item that can be sold (ItemDeEstoqueDTO.IdTipo).
    /// </summary>
    public class TipoDeEstoqueVO
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeEstoqueVO Produto { get; } = new TipoDeEstoqueVO { Id = 1, Nome = "Produto" };
        public static TipoDeEstoqueVO ProdutoAgricola { get; } = new TipoDeEstoqueVO { Id = 2, Nome = "Produto agrícola" };
        public static TipoDeEstoqueVO ProdutoDePackingHouse { get; } = new TipoDeEstoqueVO { Id = 3, Nome = "Produto de packing house" };
    }
}
