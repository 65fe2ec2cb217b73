using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The services contracts and rural properties that the item editor of the sale notes offers.
    /// </summary>
    public partial class Dados
    {
        public List<ContratoDeServicosDTO> ContratosDeServicos { get; set; } = new List<ContratoDeServicosDTO>();
        public List<ImoveisRuraisDTO.Item> ImoveisRurais { get; set; } = new List<ImoveisRuraisDTO.Item>();
    }
}
