/*
 * Has the same single-member shape as IContasAReceberDeContratoDeVendaDeGraosView, but is a
 * distinct type.
 */
using Domain.entity;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IContasAReceberDePedidoDeVendaView : IView
    {
        bool EditaContaAReceber
            (
                ContaAReceber contaAReceber,
                bool isModoConsulta
            );
    }
}
