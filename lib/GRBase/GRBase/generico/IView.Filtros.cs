using DataTransfer.DTO;
using Domain.selectable;

namespace GRBase.generico
{
    public partial interface IView
    {
        /// <summary>
        /// Edits the period in place; answers whether the user confirmed.
        /// </summary>
        bool EditaPeriodo(BasicPeriodoDTO periodo);

        /// <summary>
        /// Lets the user tick the values of an auto-filter; answers whether the user confirmed.
        /// </summary>
        bool SelecionaOpcoesDeAutoFiltro(SelectableList opcoes);
    }
}
