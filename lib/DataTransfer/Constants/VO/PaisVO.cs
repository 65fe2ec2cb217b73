namespace Constants.VO
{
    /// <summary>
    /// A country with its codes at the Receita Federal and in ISO 3166.
    /// </summary>
    public class PaisVO
    {
        public string Nome { get; set; }
        public string CodigoRfb { get; set; }
        public string CodigoIso { get; set; }

        public static PaisVO Brasil { get; } = new PaisVO { Nome = "Brasil", CodigoRfb = "1058", CodigoIso = "BR" };
    }
}
