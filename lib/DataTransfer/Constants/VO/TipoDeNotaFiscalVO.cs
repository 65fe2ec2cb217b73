namespace Constants.VO
{
    /// <summary>
    /// The direction of a note (tpNF of the NF-e): 0 entry, 1 exit.
    /// </summary>
    public class TipoDeNotaFiscalVO
    {
        public int Id { get; set; }
        public string Nome { get; set; }

        public static TipoDeNotaFiscalVO Entrada => new TipoDeNotaFiscalVO { Id = 0, Nome = "Entrada" };
        public static TipoDeNotaFiscalVO Saida => new TipoDeNotaFiscalVO { Id = 1, Nome = "Saída" };
    }
}
