namespace Constants.VO
{
    /// <summary>
    /// The direction of a note (the NF-e's tpNF): entrada (E) or saída (S).
    /// </summary>
    public class TipoDeNotaFiscalVO
    {
        public string Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeNotaFiscalVO Entrada { get; } = new TipoDeNotaFiscalVO { Id = "E", Nome = "Entrada" };
        public static TipoDeNotaFiscalVO Saida { get; } = new TipoDeNotaFiscalVO { Id = "S", Nome = "Saída" };
    }
}
