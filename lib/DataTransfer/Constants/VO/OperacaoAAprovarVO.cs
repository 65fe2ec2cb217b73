namespace Constants.VO
{
    /// <summary>
    /// An operation that needs a superior's approval.
    /// </summary>
    public class OperacaoAAprovarVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static OperacaoAAprovarVO VendaAInadimplente => new OperacaoAAprovarVO { Codigo = "VENDA_A_INADIMPLENTE", Nome = "Venda a cliente inadimplente" };
    }
}
