/*
 * Extends IView with one bool edit that takes a Domain.entity.ContaAReceber entity, not a DTO,
 * plus a flag.
 */
using Domain.entity;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IContasAReceberDeContratoDeVendaDeGraosView : IView
    {
        bool EditaContaAReceber
            (
                ContaAReceber contaAReceber,
                bool isModoConsulta
            );
    }
}
