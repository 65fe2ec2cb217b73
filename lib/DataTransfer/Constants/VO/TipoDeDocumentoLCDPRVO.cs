namespace Constants.VO
{
    /// <summary>
    /// The kinds of document of the rural producer's digital book (LCDPR).
    /// </summary>
    public class TipoDeDocumentoLCDPRVO
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }

        public static TipoDeDocumentoLCDPRVO Outros { get; } = new TipoDeDocumentoLCDPRVO { Codigo = 6, Nome = "Outros" };
    }
}
