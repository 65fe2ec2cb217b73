namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// A refusal of the calculator: detail tells why.
    /// </summary>
    public class ErroCalculoDTO
    {
        public int status { get; set; }
        public string title { get; set; }
        public string detail { get; set; }
    }
}
