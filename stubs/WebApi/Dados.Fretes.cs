using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The transport documents (freights) launched on sale notes and the authorisations that pay
    /// their carriers.
    /// </summary>
    public partial class Dados
    {
        public List<ConhecimentoDeTransporteDTO> ConhecimentosDeTransporte { get; set; } = new List<ConhecimentoDeTransporteDTO>();
        public List<AutorizacaoDePagamentoDeServicosDTO> AutorizacoesDePagamentoDeServicos { get; set; } = new List<AutorizacaoDePagamentoDeServicosDTO>();
    }
}
