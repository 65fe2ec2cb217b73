/*
 * Extends IView with a bool edit of a ContaAReceber entity, without a mode flag, and a bool member
 * keyed by a string origem and an int idOrigem.
 */
using Domain.entity;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IOpcoesDeVendasView : IView
    {
        bool EditaContaAReceber(ContaAReceber contaAReceber);

        bool ConsultaContasAReceber
            (
                string origem,
                int idOrigem
            );
    }
}
