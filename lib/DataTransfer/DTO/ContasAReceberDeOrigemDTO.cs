namespace DataTransfer.DTO
{
    /// <summary>
    /// The sum of the receivables that a document of another module generated.
    /// </summary>
    public class ContasAReceberDeOrigemDTO
    {
        public decimal ValorPrincipal { get; set; }
    }
}
