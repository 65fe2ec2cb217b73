namespace Domain.entity
{
    /// <summary>
    /// A farm of the producer, where grain classifications are made.
    /// </summary>
    public class Fazenda
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
