using System.Drawing;
using System.Windows.Forms;

namespace GRBase.generico
{
    /// <summary>
    /// The plainest editor of a record of another module: its fields in a property grid, with OK
    /// and Cancel. In consultation mode the fields are read-only and only Cancel closes it.
    /// </summary>
    public class FEditaRegistro : GenericFormModal
    {
        protected readonly PropertyGrid campos = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };

        public FEditaRegistro(string titulo, object registro, bool isModoConsulta)
        {
            Text = titulo;
            ClientSize = new Size(480, 420);
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", Enabled = !isModoConsulta };
            ok.Click += (s, e) => { if (Valida()) DialogResult = DialogResult.OK; };
            botoes.Controls.Add(cancelar);
            botoes.Controls.Add(ok);
            Controls.Add(campos);
            Controls.Add(botoes);
            AcceptButton = ok;
            CancelButton = cancelar;
            campos.SelectedObject = registro;
            campos.Enabled = !isModoConsulta;
        }

        /// <summary>
        /// Checks the record before OK closes the dialog; a false keeps it open.
        /// </summary>
        protected virtual bool Valida() => true;
    }
}
