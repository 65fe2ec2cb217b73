using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// Tells the server that SEFAZ authorised a CT-e, with the protocol and the authorised XML.
    /// </summary>
    public class AvisoDeAutorizacaoDeUsoDeCTeDTO
    {
        public int IdCTe { get; set; }
        public DateTime? DataDeEmissao { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string ArquivoXml { get; set; }
    }
}
