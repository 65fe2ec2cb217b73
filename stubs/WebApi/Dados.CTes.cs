using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The CT-es (dados.ctes.json) and what the SEFAZ stand-in has received of them.
    /// </summary>
    public partial class Dados
    {
        public List<CTeDTO> CTes { get; set; } = new List<CTeDTO>();
        public List<CTeNaSefaz> CTesNaSefaz { get; set; } = new List<CTeNaSefaz>();
    }

    /// <summary>
    /// A CT-e as SEFAZ keeps it: its key, emitter, series and number, protocol and situation.
    /// </summary>
    public class CTeNaSefaz
    {
        public string ChaveDeAcesso { get; set; }
        public string CnpjDoEmitente { get; set; }
        public string Serie { get; set; }
        public string Numero { get; set; }
        public string NumeroProtocolo { get; set; }
        public bool IsCancelado { get; set; }
        public string Xml { get; set; }
    }
}
