/*
 * A small fixed dialog that asks for one date with a short-format picker and OK and Cancel
 * buttons; callers read Data after OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace GRBase.generico.Views
{
    /// <summary>
    /// Asks one date (the closing of a manifest, for instance); OK gives it in Data.
    /// </summary>
    public class EdicaoDeDataView : Form
    {
        readonly DateTimePicker data = new DateTimePicker { Format = DateTimePickerFormat.Short, Location = new Point(12, 32), Width = 140 };

        /// <summary>
        /// Drops the time part, so the picker's time of day never reaches the caller.
        /// </summary>
        public DateTime Data => data.Value.Date;

        public EdicaoDeDataView(string titulo, DateTime inicial)
        {
            Text = titulo;
            StartPosition = FormStartPosition.CenterParent;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ClientSize = new Size(300, 110);
            // DateTime.MinValue, the default of an unset DateTime, opens on today instead, since
            // it lies below the picker's minimum date.
            data.Value = inicial == DateTime.MinValue ? DateTime.Today : inicial;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(120, 72) };
            var cancela = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Location = new Point(205, 72) };
            Controls.AddRange(new Control[] { new Label { Text = titulo, Location = new Point(12, 10), AutoSize = true }, data, ok, cancela });
            AcceptButton = ok;
            CancelButton = cancela;
        }
    }
}
