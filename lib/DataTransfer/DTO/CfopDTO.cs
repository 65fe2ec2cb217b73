namespace DataTransfer.DTO
{
    /// <summary>
    /// A CFOP (código fiscal de operações e prestações) and its name.
    /// </summary>
    public class CfopDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
