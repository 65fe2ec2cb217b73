namespace DataTransfer.DTO
{
    /// <summary>
    /// What the NF-e library sends to SEFAZ's NF-e services (the XML of the note, the access key
    /// and protocol of a query or an event with the event's data, or a range of numbers to void)
    /// and what they answer.
    /// </summary>
    public class SefazNFeDTO
    {
        public class PedidoDTO
        {
            public string Xml { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroProtocolo { get; set; }
            public string Justificativa { get; set; }
            public string TextoDaCorrecao { get; set; }
            public int Sequencia { get; set; }
            public string CodigoDaUF { get; set; }
            public string CnpjCpf { get; set; }
            public string Ano { get; set; }
            public string Modelo { get; set; }
            public string Serie { get; set; }
            public int NumeroInicial { get; set; }
            public int NumeroFinal { get; set; }
        }

        public class RespostaDTO
        {
            public string CStat { get; set; }
            public string XMotivo { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroProtocolo { get; set; }
            public string Xml { get; set; }
        }
    }
}
