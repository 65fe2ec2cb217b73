namespace Constants.VO
{
    /// <summary>
    /// Whether the exchange of a foreign-currency document is still open or settled.
    /// </summary>
    public class SituacaoDeCambioVO
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public static SituacaoDeCambioVO EmAberto => new SituacaoDeCambioVO { Id = 1, Nome = "Em aberto" };
    }
}
