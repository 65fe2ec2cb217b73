/*
 * Declares, without extending IView, a bool edit of a PedidoDeVendaDTO. It also has a bool edit of
 * a ContaAReceber entity with an isReparcelamento flag, and a void member taking an int id.
 */
using DataTransfer.DTO;
using Domain.entity;

namespace GarraNo.Interfaces
{
    public interface IPedidosDeVendaView
    {
        bool EditaPedido(PedidoDeVendaDTO pedido);

        bool EditaPrevisaoFinanceira
            (
                ContaAReceber contaAReceber,
                bool isReparcelamento
            );

        void ConsultaPrevisoesFinanceiras(int idPedido);
    }
}
