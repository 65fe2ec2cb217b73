using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// Sales orders: save and delete (the lists and the order by id are read through RestClient
    /// by the screens).
    /// </summary>
    public partial class Vendas
    {
        public static IdentificadorDTO SalvaPedidoDeVenda(string sessionId, PedidoDeVendaDTO pedido)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaPedidoDeVenda", pedido);

        public static void ExcluiPedidosDeVenda(string sessionId, int[] ids)
            => RestClient.Post("VendasAPI/ExcluiPedidosDeVenda", ids);
    }
}
