namespace DataTransfer.DTO
{
    /// <summary>
    /// A place where stock is kept (a silo, a warehouse).
    /// </summary>
    public class LocalDeArmazenagemDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
