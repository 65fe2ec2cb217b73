using System;
using System.Linq;
using System.Windows.Forms;
using Domain.selectable;
using Presentation.Infra.Context;

namespace GRBase.generico
{
    /// <summary>
    /// Base of the screens opened from the main window: the IView messages, cursors and common
    /// dialogs, and the hooks that each screen overrides to bind its data and permissions.
    /// </summary>
    public partial class GenericFormChild : Form, IView
    {
        public virtual void AtribuiPermissoes() { }
        public virtual void AtribuiDataSources() { }
        public virtual void AtribuiDataBindings() { }

        public void showMessage(Exception ex) => showMessage(ex.Message);

        public void showMessage(string mensagem)
        {
            showDefaultCursor();
            MessageBox.Show(this, mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public void showInfo(string mensagem)
        {
            showDefaultCursor();
            MessageBox.Show(this, mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void showWaitCursor() => Cursor.Current = Cursors.WaitCursor;

        public void showDefaultCursor() => Cursor.Current = Cursors.Default;

        public bool Confirma(string pergunta)
            => MessageBox.Show(this, pergunta, Context.NomeDoAplicativo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;

        public void Fecha(bool confirmado)
        {
            DialogResult = confirmado ? DialogResult.OK : DialogResult.Cancel;
            Close();
        }

        public SelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens) => SelecionaItem(titulo, null, itens);

        public SelectableItem SelecionaItem(string titulo, string mensagem, ExtendedSelectableList itens, bool exibeId = true, bool ordena = true)
        {
            var opcoes = ordena ? itens.OrderBy(i => i.Caption).ToList() : itens.ToList();
            using (var dialogo = new FSelecionaItem(titulo, mensagem, opcoes, exibeId))
                return dialogo.ShowDialog(this) == DialogResult.OK ? dialogo.ItemSelecionado : null;
        }
    }
}
