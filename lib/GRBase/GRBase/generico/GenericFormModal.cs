using System.Windows.Forms;

namespace GRBase.generico
{
    /// <summary>
    /// Base of the editing dialogs: a GenericFormChild shown modally, which can be put in
    /// read-only (consultation) mode.
    /// </summary>
    public class GenericFormModal : GenericFormChild
    {
        public GenericFormModal()
        {
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        /// <summary>
        /// Makes every input of the container read-only; buttons other than the ones that close
        /// the dialog are disabled.
        /// </summary>
        public void AplicaModoConsulta(Control container = null)
        {
            foreach (Control controle in (container ?? this).Controls)
            {
                if (controle is TextBoxBase texto)
                    texto.ReadOnly = true;
                else if (controle is Button botao)
                    botao.Enabled = botao == CancelButton;
                else if (controle is ComboBox || controle is CheckBox || controle is DateTimePicker || controle is NumericUpDown)
                    controle.Enabled = false;
                else if (controle.HasChildren)
                    AplicaModoConsulta(controle);
            }
        }
    }
}
