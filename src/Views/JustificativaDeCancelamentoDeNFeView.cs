/*
 * Builds a fixed-size modal WinForms dialog in code: a multi-line text box and a character-count
 * label, both bound to JustificativaDeCancelamentoDeNFeViewModel, over an Ok/Cancelar button bar.
 * Ok hands control to the view model's Finaliza, while Cancelar closes the form by itself.
 */
using System.Drawing;
using System.Windows.Forms;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// Modal form for the justification of an NF-e's cancellation, over
    /// JustificativaDeCancelamentoDeNFeViewModel, which closes it with OK when the text is valid.
    /// The caller reads Justificativa after it closes.
    /// </summary>
    public class JustificativaDeCancelamentoDeNFeView : GenericFormModal
    {
        public string Justificativa => viewModel.Justificativa;

        readonly JustificativaDeCancelamentoDeNFeViewModel viewModel;

        public JustificativaDeCancelamentoDeNFeView()
        {
            // The view model gets the form itself, so it can act on the dialog from Finaliza.
            viewModel = new JustificativaDeCancelamentoDeNFeViewModel(this);
            Text = "124 - Cancelamento de NF-e";
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(520, 240);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var tbJustificativa = new TextBox { Multiline = true, Width = 490, Height = 140 };
            // OnPropertyChanged pushes each keystroke into the view model instead of waiting for
            // the box to lose focus, so the count below stays current while typing.
            tbJustificativa.DataBindings.Add("Text", viewModel, nameof(viewModel.Justificativa), true, DataSourceUpdateMode.OnPropertyChanged);
            var lbNumeroDeCaracteres = new Label { AutoSize = true };
            lbNumeroDeCaracteres.DataBindings.Add("Text", viewModel, nameof(viewModel.NumeroDeCaracteres));
            var painel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { new Label { Text = "Justificativa: *", AutoSize = true }, tbJustificativa,
                                                     new Label { Text = "A justificativa deve conter entre 15 e 255 caracteres.", AutoSize = true }, lbNumeroDeCaracteres });
            var btOk = new Button { Text = "Ok", Width = 90 };
            // Only Cancelar carries a DialogResult; Ok has none, so the form stays open until the
            // view model decides.
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btOk.Click += (s, e) => viewModel.Finaliza();
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // With RightToLeft flow the first control added, Cancelar, sits at the right edge and
            // Ok to its left.
            botoes.Controls.AddRange(new Control[] { btCancelar, btOk });
            Controls.Add(painel);
            Controls.Add(botoes);
            // Esc presses Cancelar, closing the dialog with Cancel.
            CancelButton = btCancelar;
        }
    }
}
