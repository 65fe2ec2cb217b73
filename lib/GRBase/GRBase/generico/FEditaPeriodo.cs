/*
 * A fixed dialog with two date pickers loaded from a BasicPeriodoDTO's dates, with the time of day
 * dropped. OK refuses a final date earlier than the initial one: it shows a message and keeps the
 * dialog open. Otherwise it writes both dates, again without time, into the same DTO and closes
 * with OK. Cancel leaves the DTO untouched.
 */
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;

namespace GRBase.generico
{
    /// <summary>
    /// Asks the first and last day of a period; OK writes them into the period given.
    /// </summary>
    public class FEditaPeriodo : Form
    {
        readonly DateTimePicker dtInicial = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(110, 12), Width = 150 };
        readonly DateTimePicker dtFinal = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(110, 42), Width = 150 };

        public FEditaPeriodo(BasicPeriodoDTO periodo)
        {
            Text = "Período";
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(280, 110);
            dtInicial.Value = periodo.DataInicial.Date;
            dtFinal.Value = periodo.DataFinal.Date;
            // Unlike Cancel, OK has no DialogResult of its own, so its click handler alone decides
            // whether the dialog closes.
            var ok = new Button { Text = "OK", Location = new Point(110, 75) };
            var cancela = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(190, 75) };
            ok.Click += (s, e) =>
            {
                // Equal dates pass, so a one-day period is accepted.
                if (dtFinal.Value.Date < dtInicial.Value.Date)
                {
                    MessageBox.Show(this, "Data final anterior à inicial!", Text);
                    return;
                }
                periodo.DataInicial = dtInicial.Value.Date;
                periodo.DataFinal = dtFinal.Value.Date;
                DialogResult = DialogResult.OK;
            };
            Controls.AddRange(new Control[] { new Label { Text = "Data inicial", Location = new Point(12, 15) }, dtInicial,
                new Label { Text = "Data final", Location = new Point(12, 45) }, dtFinal, ok, cancela });
            AcceptButton = ok;
            CancelButton = cancela;
        }
    }
}
