namespace DataTransfer.DTO
{
    /// <summary>
    /// Tells the server that SEFAZ rejected a CT-e (or its cancellation), with the reason.
    /// </summary>
    public class AvisoDeRejeicaoDeCTeDTO
    {
        public int IdCTe { get; set; }
        public string Motivo { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string ArquivoXml { get; set; }
    }
}
