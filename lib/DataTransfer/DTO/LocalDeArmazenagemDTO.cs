namespace DataTransfer.DTO
{
    /// <summary>
    /// A storage place (silo, warehouse) of the stock.
    /// </summary>
    public class LocalDeArmazenagemDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool ArmazenaGraos { get; set; }
        public bool Ativo { get; set; }
    }
}
