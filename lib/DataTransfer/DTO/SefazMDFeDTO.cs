using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the MDF-e library sends to SEFAZ's MDF-e services (the XML of the manifest, or the
    /// access key and protocol of a query or an event with the event's data) and what they
    /// answer.
    /// </summary>
    public class SefazMDFeDTO
    {
        public class PedidoDTO
        {
            public string Xml { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroProtocolo { get; set; }
            public string Justificativa { get; set; }
            public string CodigoDaUF { get; set; }
            public string CodigoDoMunicipio { get; set; }
            public DateTime? DataDoEncerramento { get; set; }
            public string NomeDoCondutor { get; set; }
            public string CpfDoCondutor { get; set; }
        }

        public class RespostaDTO
        {
            public string CStat { get; set; }
            public string XMotivo { get; set; }
            public string ChaveDeAcesso { get; set; }
            public string NumeroProtocolo { get; set; }
            public string DataDeRecebimento { get; set; }
            public string Xml { get; set; }
        }
    }
}
