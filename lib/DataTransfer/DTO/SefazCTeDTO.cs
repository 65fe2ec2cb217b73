namespace DataTransfer.DTO
{
    /// <summary>
    /// What the CT-e library sends to SEFAZ's CT-e services (the signed XML, or the access key of
    /// a query or a cancellation with its justification) and what they answer.
    /// </summary>
    public class SefazCTeDTO
    {
        public class PedidoDTO
        {
            public string Xml { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string Justificativa { get; set; }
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
