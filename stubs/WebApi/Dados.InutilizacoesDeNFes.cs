using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The requests to void ranges of NF-e numbers and, by request, the XML of the voiding that
    /// SEFAZ homologated.
    /// </summary>
    public partial class Dados
    {
        public List<InutilizacaoDeNFesDTO> InutilizacoesDeNFes { get; set; } = new List<InutilizacaoDeNFesDTO>();
        public Dictionary<int, string> ArquivosXmlDeInutilizacoes { get; set; } = new Dictionary<int, string>();
    }
}
