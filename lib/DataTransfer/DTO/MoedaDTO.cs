namespace DataTransfer.DTO
{
    /// <summary>
    /// A currency (1 is the real).
    /// </summary>
    public class MoedaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Simbolo { get; set; }
    }
}
