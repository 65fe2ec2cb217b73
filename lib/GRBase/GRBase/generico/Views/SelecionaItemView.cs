/*
 * A list dialog that picks one SelectableItem shown by its Caption, pre-selecting the item with a
 * given id; callers read ItemSelecionado after OK.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Domain.selectable;

namespace GRBase.generico.Views
{
    /// <summary>
    /// Picks one item of a list, opening on the item of the id given; double-click or OK
    /// chooses it.
    /// </summary>
    public class SelecionaItemView : Form
    {
        readonly ListBox lista = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Caption" };
        public SelectableItem ItemSelecionado => lista.SelectedItem as SelectableItem;

        public SelecionaItemView(string titulo, ExtendedSelectableList itens, int idSelecionado)
        {
            Text = titulo;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(420, 300);
            lista.Items.AddRange(itens.ToArray());
            // An id matching no item gives null, which leaves nothing selected; with duplicate ids
            // the first match is chosen.
            lista.SelectedItem = itens.FirstOrDefault(i => i.Id == idSelecionado);
            // Double-click closes with OK only when something is selected, whereas the OK button
            // closes with OK even with no selection, leaving ItemSelecionado null.
            lista.DoubleClick += (s, e) => { if (ItemSelecionado != null) DialogResult = DialogResult.OK; };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lista);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
