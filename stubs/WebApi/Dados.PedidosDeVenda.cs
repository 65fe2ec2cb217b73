using System.Collections.Generic;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebApi
{
    public partial class Dados
    {
        public List<PedidoDeVendaDTO> PedidosDeVenda { get; set; } = new List<PedidoDeVendaDTO>();
        public List<LocalDeArmazenagemDTO> LocaisDeArmazenagem { get; set; } = new List<LocalDeArmazenagemDTO>();
        public List<LavouraProxy> Lavouras { get; set; } = new List<LavouraProxy>();
    }
}
