/*
 * A checklist of a grid's column headers, each ticked by its current visibility; OK applies the
 * ticks to the columns and saves them in PreferenciasDeColunasCache under the form's name.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Facilities.classes;

namespace GRBase.selecao
{
    /// <summary>
    /// Shows or hides a grid's columns and keeps the choice as the user's preference for that
    /// screen.
    /// </summary>
    public class FSelecionaColunas : Form
    {
        readonly CheckedListBox lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public FSelecionaColunas(string nomeDoFormulario, DataGridViewColumnCollection colunas)
        {
            Text = "Selecionar colunas";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 400);
            // Every column is listed, hidden ones included, so checklist index i matches
            // visiveis[i], which the OK handler relies on.
            var visiveis = colunas.Cast<DataGridViewColumn>().ToList();
            foreach (var coluna in visiveis)
                lista.Items.Add(coluna.HeaderText, coluna.Visible);
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            ok.Click += (s, e) =>
            {
                for (int i = 0; i < visiveis.Count; i++)
                    visiveis[i].Visible = lista.GetItemChecked(i);
                // Saved only on OK and after visibility is applied, so the cache receives the new
                // state.
                PreferenciasDeColunasCache.Salva(nomeDoFormulario, colunas);
            };
            Controls.Add(lista);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
