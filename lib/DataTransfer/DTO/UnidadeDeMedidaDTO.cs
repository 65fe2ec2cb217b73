namespace DataTransfer.DTO
{
    /// <summary>
    /// A unit of measure (SC, KG, T...).
    /// </summary>
    public class UnidadeDeMedidaDTO
    {
        public int Id { get; set; }
        public string Abreviatura { get; set; }
        public string Nome { get; set; }
        public decimal FatorDeConversaoParaKg { get; set; }
    }
}
