using System.Windows.Forms;

namespace GRBase.components
{
    /// <summary>
    /// A date field: a text box whose eight typed digits become dd/MM/yyyy; its TextBox carries
    /// the binding.
    /// </summary>
    public class DateTextBox : UserControl
    {
        public TextBox TextBox { get; } = new TextBox { Dock = DockStyle.Fill };

        public DateTextBox()
        {
            Controls.Add(TextBox);
            TextBox.Leave += (s, e) =>
            {
                var texto = TextBox.Text.Trim();
                if (texto.Length == 8 && long.TryParse(texto, out _))
                    TextBox.Text = texto.Substring(0, 2) + "/" + texto.Substring(2, 2) + "/" + texto.Substring(4);
            };
        }
    }
}
