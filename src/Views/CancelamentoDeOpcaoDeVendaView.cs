/*
 * Builds a fixed-size dialog with one date box bound to the view model's DataDoCancelamento.
 * Salvar hands over to the view model's Salva, and Cancelar or Esc closes it with
 * DialogResult.Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// Cancels a sale option on a date, over CancelamentoDeOpcaoDeVendaViewModel; the view model
    /// saves and closes it.
    /// </summary>
    public class CancelamentoDeOpcaoDeVendaView : GenericFormModal
    {
        readonly CancelamentoDeOpcaoDeVendaViewModel viewModel;

        public CancelamentoDeOpcaoDeVendaView(OpcaoDeVendaDTO opcao)
        {
            // The view model is created first because the date box binds to it and it receives
            // this form.
            viewModel = new CancelamentoDeOpcaoDeVendaViewModel(this, opcao);
            Text = "Cancelamento da opção de venda " + opcao.Id;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(300, 90);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var tbData = new TextBox { Width = 100 };
            // With OnValidation, the typed text reaches DataDoCancelamento only when the box is
            // validated, that is, when focus leaves it.
            tbData.DataBindings.Add("Text", viewModel, nameof(viewModel.DataDoCancelamento), false, DataSourceUpdateMode.OnValidation);
            var painel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { new Label { Text = "Data do cancelamento: *", AutoSize = true, Margin = new Padding(0, 6, 4, 0) }, tbData });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            // Moving focus to the button first makes the date box validate and push its text, so
            // Salva reads the date just typed even when Enter fires the button from inside the
            // box.
            btSalvar.Click += (s, e) => { btSalvar.Focus(); viewModel.Salva(); };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // Right-to-left flow puts the first control added, Cancelar, at the right edge, with
            // Salvar to its left.
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
        }
    }
}
