/*
 * A modal dialog that edits one instalment of a grain sale contract through a view model built
 * from the contract and the instalment. The constructor creates the view model, lays out three
 * labelled fields with Salvar and Cancelar, and then binds each field to a view model property.
 * Salvar runs ValidateChildren before it asks the view model to save.
 */
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.components;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// Edits an instalment of a grain sale contract: due date, kilograms and estimated value (the
    /// value is typed only when the contract's price is to be fixed).
    /// </summary>
    public class ParcelaDeContratoDeVendaDeGraosView : GenericFormModal
    {
        readonly ParcelaDeContratoDeVendaDeGraosViewModel viewModel;
        readonly DateTextBox tbData = new DateTextBox { Width = 100, Height = 21 };
        readonly NumericTextBox tbQuantidade = new NumericTextBox { Width = 120 };
        readonly NumericTextBox tbValorEstimado = new NumericTextBox { Width = 120, AllowedDecimalPlaces = 2, AllowGroupSeparator = true };

        public ParcelaDeContratoDeVendaDeGraosView(ContratoDeVendaDeGraosDTO contrato, ContratoDeVendaDeGraosDTO.Parcela parcela)
        {
            // The view model has to exist before AtribuiDataBindings runs, because every binding
            // and the Enabled flag read from it.
            viewModel = new ParcelaDeContratoDeVendaDeGraosViewModel(this, contrato, parcela);
            InitializeComponent();
            AtribuiDataBindings();
        }

        void InitializeComponent()
        {
            Text = "044 - Vencimento de contrato de venda de grãos";
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { new Label { Text = "Vencimento: *", AutoSize = true }, tbData,
                new Label { Text = "Quantidade (kg): *", AutoSize = true }, tbQuantidade,
                new Label { Text = "Valor (R$): *", AutoSize = true }, tbValorEstimado });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btSalvar.Click += (s, e) => { if (ValidateChildren()) viewModel.Salva(); };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
        }

        public override void AtribuiDataBindings()
        {
            // With OnValidation a typed value reaches the view model only when its control
            // validates. That is why Salvar calls ValidateChildren before viewModel.Salva: the
            // last field edited is then pushed first.
            tbData.TextBox.DataBindings.Add("Text", viewModel, nameof(viewModel.Data), true, DataSourceUpdateMode.OnValidation);
            tbQuantidade.DataBindings.Add("Text", viewModel, nameof(viewModel.Quantidade), true, DataSourceUpdateMode.OnValidation, 0, "#,##0").LeNumeroComoMostrado(this);
            tbValorEstimado.DataBindings.Add("Text", viewModel, nameof(viewModel.ValorEstimado), true, DataSourceUpdateMode.OnValidation, 0, "#,##0.00").LeNumeroComoMostrado(this);
            // This is read once, when the bindings are made; nothing shown sets it again while the
            // dialog is open.
            tbValorEstimado.Enabled = viewModel.IsValorEstimadoHabilitado;
        }
    }
}
