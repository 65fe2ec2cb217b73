using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<MDFeDTO> MDFes { get; set; } = new List<MDFeDTO>();
        public List<NotaFiscalDeCompraDTO> NotasFiscaisDeCompra { get; set; } = new List<NotaFiscalDeCompraDTO>();
        public List<MDFeNaSefaz> MDFesNaSefaz { get; set; } = new List<MDFeNaSefaz>();
        public List<AvisoDeRejeicaoDeEventoDeMDFeDTO> RejeicoesDeEventosDeMDFes { get; set; } = new List<AvisoDeRejeicaoDeEventoDeMDFeDTO>();
    }

    /// <summary>
    /// A manifest authorised by the SEFAZ stand-in, with its events.
    /// </summary>
    public class MDFeNaSefaz
    {
        public string ChaveDeAcesso { get; set; }
        public string CnpjCpfDoEmitente { get; set; }
        public string Serie { get; set; }
        public string Numero { get; set; }
        public string NumeroProtocolo { get; set; }
        public bool IsCancelado { get; set; }
        public bool IsEncerrado { get; set; }
        public List<string> CpfsDosCondutores { get; set; } = new List<string>();
        public string Xml { get; set; }
    }
}
