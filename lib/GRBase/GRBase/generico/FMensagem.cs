/*
 * A dialog titled with the application name that sizes itself to the message, wraps the text at
 * 480 pixels and lays the caller's buttons in a row at the bottom. The buttons must carry their
 * own DialogResult to close it. botaoPadrao answers Enter.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace GRBase.generico
{
    /// <summary>
    /// A message with the buttons the caller gives; the button's DialogResult closes it.
    /// </summary>
    public class FMensagem : Form
    {
        public FMensagem(string mensagem, List<Button> botoes, Button botaoPadrao)
        {
            Text = Presentation.Infra.Context.Context.NomeDoAplicativo;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            var painel = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            // A right-to-left panel puts its first control at the right. Adding the buttons in
            // reverse keeps the list's order from left to right.
            for (int i = botoes.Count - 1; i >= 0; i--)
                painel.Controls.Add(botoes[i]);
            Controls.Add(new Label { Text = mensagem, AutoSize = true, MaximumSize = new Size(480, 0), Dock = DockStyle.Fill, Padding = new Padding(12) });
            Controls.Add(painel);
            AcceptButton = botaoPadrao;
        }
    }
}
