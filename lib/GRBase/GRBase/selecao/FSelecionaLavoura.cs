/*
 * Lists crop fields for a single choice, each shown as its farm name and plot code; callers read
 * LavouraSelecionada after OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.Proxy;

namespace GRBase.selecao
{
    /// <summary>
    /// Picks the crop field (farm and plot) an item comes from; double-click or OK chooses it.
    /// </summary>
    public class FSelecionaLavoura : Form
    {
        readonly ListBox lista = new ListBox { Dock = DockStyle.Fill, DisplayMember = nameof(LavouraProxy.CodigoDoTalhao) };

        public LavouraProxy LavouraSelecionada => lista.SelectedItem as LavouraProxy;

        public FSelecionaLavoura(List<LavouraProxy> lavouras)
        {
            Text = "Selecionar lavoura";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, 280);
            // The Format handler replaces the DisplayMember text with the farm name, a dash and
            // the plot code.
            lista.Format += (s, e) => { var l = (LavouraProxy)e.ListItem; e.Value = l.NomeDaFazenda + " - " + l.CodigoDoTalhao; };
            foreach (var lavoura in lavouras)
                lista.Items.Add(lavoura);
            // Double-click confirms only with a selection; the OK button closes with OK even
            // without one, leaving LavouraSelecionada null.
            lista.DoubleClick += (s, e) => { if (LavouraSelecionada != null) DialogResult = DialogResult.OK; };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lista);
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
