namespace Constants.VO
{
    /// <summary>
    /// The purpose of an NF-e (finNFe): 1 normal, 4 return of goods.
    /// </summary>
    public class FinalidadeDeNFeVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static FinalidadeDeNFeVO Normal => new FinalidadeDeNFeVO { Codigo = "1", Nome = "Normal" };
        public static FinalidadeDeNFeVO Devolucao => new FinalidadeDeNFeVO { Codigo = "4", Nome = "Devolução" };
    }
}
