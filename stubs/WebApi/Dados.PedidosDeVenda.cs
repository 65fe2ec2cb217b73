using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<PedidoDeVendaDTO> PedidosDeVenda { get; set; } = new List<PedidoDeVendaDTO>();
    }
}
