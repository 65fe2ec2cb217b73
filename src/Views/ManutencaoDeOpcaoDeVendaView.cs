/*
 * Builds a fixed-size modal editor for a sale option in which every input is bound to a property
 * of a ManutencaoDeOpcaoDeVendaViewModel made for this form and that option. Ten label-and-input
 * pairs fill a two-column table. The combos get their lists and their binding only when the form
 * loads, while the text boxes are bound as soon as they are created and write back when they
 * validate. Salvar moves focus onto itself before calling the view model's Salva, and Cancelar
 * closes the dialog through its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.components;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// The editor of a sale option over ManutencaoDeOpcaoDeVendaViewModel; the view model saves
    /// and closes it.
    /// </summary>
    public class ManutencaoDeOpcaoDeVendaView : GenericFormModal
    {
        readonly ManutencaoDeOpcaoDeVendaViewModel viewModel;

        public ManutencaoDeOpcaoDeVendaView(OpcaoDeVendaDTO opcao)
        {
            // The view model is created before any control because combo and texto bind to this
            // field; texto binds immediately, during construction.
            viewModel = new ManutencaoDeOpcaoDeVendaViewModel(this, opcao);
            // An Id of 0 marks an option not yet saved, so the title reads as an inclusion rather
            // than naming the option's number.
            Text = opcao.Id == 0 ? "Inclusão de opção de venda" : "Opção de venda " + opcao.Id;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(460, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            // With two columns, the sequence added below lays out as label, input, label, input,
            // so each of the ten pairs fills one row.
            var painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] {
                rotulo("Ano agrícola: *"), combo(nameof(viewModel.AnosAgricolas), "AnoFormatado", nameof(viewModel.IdAnoAgricola)),
                rotulo("Produto: *"), combo(nameof(viewModel.Produtos), "Nome", nameof(viewModel.IdProduto)),
                rotulo("Vendedor: *"), combo(nameof(viewModel.Vendedores), "Nome", nameof(viewModel.IdVendedor)),
                rotulo("Unidade de negócio: *"), combo(nameof(viewModel.UnidadesDeNegocio), "Nome", nameof(viewModel.IdUnidadeDeNegocio)),
                rotulo("Comprador: *"), combo(nameof(viewModel.Compradores), "NomeECnpj", nameof(viewModel.IdComprador)),
                rotulo("Moeda: *"), combo(nameof(viewModel.Moedas), "Nome", nameof(viewModel.IdMoeda)),
                rotulo("Data da opção: *"), texto(nameof(viewModel.DataDaOpcao), null),
                rotulo("Quantidade (kg): *"), texto(nameof(viewModel.Quantidade), "N0"),
                rotulo("Preço: *"), texto(nameof(viewModel.Preco), "N4"),
                rotulo("Descontos (%):"), texto(nameof(viewModel.TaxaDeDescontos), "N2") });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            // Focusing the button first makes the text box being edited lose focus and validate,
            // and with OnValidation updates that is what writes its typed value into the view
            // model before Salva reads it.
            btSalvar.Click += (s, e) => { btSalvar.Focus(); viewModel.Salva(); };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            // Right-to-left flow puts the first control added, Cancelar, at the far right, with
            // Salvar to its left.
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            // Enter clicks Salvar and runs the same focus-then-save path; Esc clicks Cancelar,
            // whose DialogResult closes the modal.
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
        }

        static Label rotulo(string texto) => new Label { Text = texto, AutoSize = true, Anchor = AnchorStyles.Left };

        /// <summary>
        /// The list is set once the screen loads, and only then the binding, which selects the
        /// option's own value: bound before the list was set, the combo wrote its first item
        /// into the view model (another buyer and product for the option altered).
        /// </summary>
        ComboBox combo(string lista, string nome, string id)
        {
            var combo = new ComboBox { Width = 300, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = nome, ValueMember = "Id" };
            Load += (s, e) =>
            {
                // The list is read by reflection from the view-model property named by lista; a
                // name with no such property makes GetProperty return null and this line throw.
                combo.DataSource = viewModel.GetType().GetProperty(lista).GetValue(viewModel);
                // Because ValueMember is "Id", SelectedValue is the chosen item's Id, and
                // OnPropertyChanged writes it to the view model on every change of selection.
                combo.DataBindings.Add("SelectedValue", viewModel, id, true, DataSourceUpdateMode.OnPropertyChanged);
            };
            return combo;
        }

        /// <summary>
        /// A field with a format holds a number, read as it is shown ("90.000").
        /// </summary>
        TextBox texto(string propriedade, string formato)
        {
            var texto = new TextBox { Width = 120 };
            // A null format leaves the value's default text; string.Empty as the null value shows
            // a null property as an empty box.
            var ligacao = texto.DataBindings.Add("Text", viewModel, propriedade, true, DataSourceUpdateMode.OnValidation, string.Empty, formato);
            if (formato != null)
                ligacao.LeNumeroComoMostrado(this);
            return texto;
        }
    }
}
