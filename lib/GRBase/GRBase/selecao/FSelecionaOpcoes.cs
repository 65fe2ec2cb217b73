/*
 * A checklist over a SelectableList: each option's Caption is shown, ticked as its IsSelected, and
 * OK copies the ticks back into the same options by index.
 */
using System.Drawing;
using System.Windows.Forms;
using Domain.selectable;

namespace GRBase.selecao
{
    /// <summary>
    /// Ticks the options of an auto-filter; OK writes the ticks into the options given.
    /// </summary>
    public class FSelecionaOpcoes : Form
    {
        readonly CheckedListBox lista = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };

        public FSelecionaOpcoes(SelectableList opcoes)
        {
            Text = "Filtrar";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(300, 400);
            foreach (var opcao in opcoes)
                lista.Items.Add(opcao.Caption, opcao.IsSelected);
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // Index i in the checklist is index i in opcoes because both were filled in the same
            // order; Cancel leaves the options untouched.
            ok.Click += (s, e) => { for (int i = 0; i < opcoes.Count; i++) opcoes[i].IsSelected = lista.GetItemChecked(i); };
            Controls.Add(lista);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
