/*
 * Four messages about a manifest, each naming it by IdMDFe: its authorisation with key, protocol
 * and XML; its rejection; the rejection of an event, named by a string; and a driver added to it.
 */
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the manifests' screen registers on the server after SEFAZ answers.
    /// </summary>
    public class AvisoDeAutorizacaoDeUsoDeMDFeDTO
    {
        public int IdMDFe { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public string ChaveDeAcesso { get; set; }
        public string NumeroProtocoloAutorizacao { get; set; }
        public string ArquivoXml { get; set; }
    }

    public class AvisoDeRejeicaoDeMDFeDTO
    {
        public int IdMDFe { get; set; }
        public string Motivo { get; set; }
    }

    public class AvisoDeRejeicaoDeEventoDeMDFeDTO
    {
        public int IdMDFe { get; set; }
        public string Evento { get; set; }
        public string Motivo { get; set; }
    }

    /// <summary>
    /// Adding a driver carries the driver's id and the XML of the authorisation.
    /// </summary>
    public class AdicaoDeCondutorEmMDFeDTO
    {
        public int IdMDFe { get; set; }
        public int IdCondutor { get; set; }
        public string XmlDaAutorizacao { get; set; }
    }
}
