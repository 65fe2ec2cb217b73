namespace Constants.VO
{
    /// <summary>
    /// Where the weights of a freight come from: the sale note or the destination's weighing ticket.
    /// </summary>
    public class TipoDeSincronizacaoDePesosVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }

        public static TipoDeSincronizacaoDePesosVO NFDeSaida => new TipoDeSincronizacaoDePesosVO { Codigo = "NF_DE_SAIDA", Nome = "Nota fiscal de saída" };
        public static TipoDeSincronizacaoDePesosVO TicketDeDestino => new TipoDeSincronizacaoDePesosVO { Codigo = "TICKET_DE_DESTINO", Nome = "Ticket de pesagem do destino" };
    }
}
