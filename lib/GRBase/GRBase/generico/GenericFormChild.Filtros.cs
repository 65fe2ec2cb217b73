/*
 * Thin wrappers that show the period editor and the option-ticking dialog modally over this screen
 * and answer whether the user pressed OK; on OK, FSelecionaOpcoes writes the ticks into opcoes.
 */
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.selectable;
using GRBase.selecao;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        public bool EditaPeriodo(BasicPeriodoDTO periodo)
        {
            using (var dialogo = new FEditaPeriodo(periodo))
                return dialogo.ShowDialog(this) == DialogResult.OK;
        }

        public bool SelecionaOpcoesDeAutoFiltro(SelectableList opcoes)
        {
            using (var dialogo = new FSelecionaOpcoes(opcoes))
                return dialogo.ShowDialog(this) == DialogResult.OK;
        }
    }
}
