/*
 * Lists SelectableItem objects, formatted through the Format event, and exposes the selected one
 * as ItemSelecionado. A double-click on an item closes the dialog with OK. The OK button also
 * closes with OK even when nothing is selected, so callers must handle a null ItemSelecionado.
 * Subclasses can preselect an item with SelecionaInicial.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Domain.selectable;

namespace GRBase.generico
{
    /// <summary>
    /// Picks one item of a list; double-click or OK chooses it.
    /// </summary>
    public class FSelecionaItem : Form
    {
        readonly ListBox lista = new ListBox { Dock = DockStyle.Fill };
        public SelectableItem ItemSelecionado => lista.SelectedItem as SelectableItem;

        public FSelecionaItem(string titulo, string mensagem, List<SelectableItem> itens, bool exibeId)
        {
            Text = titulo;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 320);
            foreach (var item in itens)
                lista.Items.Add(item);
            // With exibeId, an item with Id 7 and Caption "Caixa" shows as "7 - Caixa". Without
            // it, the item shows as "Caixa".
            lista.Format += (s, e) => { var i = (SelectableItem)e.ListItem; e.Value = exibeId ? i.Id + " - " + i.Caption : i.Caption; };
            lista.DoubleClick += (s, e) => { if (ItemSelecionado != null) DialogResult = DialogResult.OK; };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lista);
            // A null or empty message adds no label, and the list fills that space.
            if (!string.IsNullOrEmpty(mensagem))
                Controls.Add(new Label { Text = mensagem, Dock = DockStyle.Top });
            Controls.Add(ok);
            AcceptButton = ok;
        }

        protected void SelecionaInicial(SelectableItem item) => lista.SelectedItem = item;
    }
}
