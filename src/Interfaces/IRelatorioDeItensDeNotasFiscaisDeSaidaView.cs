/*
 * Declares one bool member that receives a SelectableList from Domain.selectable.
 */
using Domain.selectable;

namespace GarraNo.Interfaces
{
    public interface IRelatorioDeItensDeNotasFiscaisDeSaidaView
    {
        bool SelecionaOpcoesDeAutoFiltro(SelectableList options);
    }
}
