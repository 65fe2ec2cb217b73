using System;
using DataTransfer.DTO;
using Domain.selectable;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        /// <summary>
        /// What the user does in the period and auto-filter dialogs; null cancels them.
        /// </summary>
        public Action<BasicPeriodoDTO> Periodo;
        public Action<SelectableList> OpcoesDeAutoFiltro;

        public bool EditaPeriodo(BasicPeriodoDTO periodo) { Periodo?.Invoke(periodo); return Periodo != null; }
        public bool SelecionaOpcoesDeAutoFiltro(SelectableList opcoes) { OpcoesDeAutoFiltro?.Invoke(opcoes); return OpcoesDeAutoFiltro != null; }
    }
}
