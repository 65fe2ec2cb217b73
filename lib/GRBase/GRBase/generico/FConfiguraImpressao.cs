/*
 * A fixed dialog whose two public combo boxes are read by the caller after it closes. It opens on
 * A4 and Paisagem. OK and Cancel close it through their own DialogResult.
 */
using System.Drawing;
using System.Windows.Forms;

namespace GRBase.generico
{
    /// <summary>
    /// Asks the paper (A4, Carta, Ofício) and the orientation of a PDF export.
    /// </summary>
    public class FConfiguraImpressao : Form
    {
        public ComboBox cbPapel = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 12), Width = 150 };
        public ComboBox cbOrientacao = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(110, 42), Width = 150 };

        public FConfiguraImpressao()
        {
            Text = "Configurar impressão";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(280, 110);
            cbPapel.Items.AddRange(new object[] { "A4", "Carta", "Ofício" });
            cbOrientacao.Items.AddRange(new object[] { "Retrato", "Paisagem" });
            cbPapel.SelectedIndex = 0;
            // Index 1 is Paisagem, so landscape is the default orientation.
            cbOrientacao.SelectedIndex = 1;
            // OK checks nothing. The DropDownList style and the initial selections keep exactly
            // one item chosen in each combo.
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(110, 75) };
            var cancela = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(190, 75) };
            Controls.AddRange(new Control[] { new Label { Text = "Papel", Location = new Point(12, 15) }, cbPapel,
                new Label { Text = "Orientação", Location = new Point(12, 45) }, cbOrientacao, ok, cancela });
            AcceptButton = ok;
            CancelButton = cancela;
        }
    }
}
