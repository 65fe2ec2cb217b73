/*
 * Builds a modal form in a flow layout whose controls are bound to InutilizacaoDeNFesViewModel,
 * then applies consultation mode once every control exists. The chosen state registration, the two
 * numbers and the justification go into the view model, while the series and the character count
 * are only shown. Salvar hands over to the view model's Salva.
 */
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// The range of NF-e numbers to void, over InutilizacaoDeNFesViewModel: the state
    /// registration (its series comes with it), the first and last numbers and the
    /// justification; the view model saves and closes it.
    /// </summary>
    public class InutilizacaoDeNFesView : GenericFormModal
    {
        readonly InutilizacaoDeNFesViewModel viewModel;

        public InutilizacaoDeNFesView(InutilizacaoDeNFesDTO inutilizacao, bool isModoConsulta)
        {
            viewModel = new InutilizacaoDeNFesViewModel(this, inutilizacao, isModoConsulta);
            Text = "124 - Inutilização de NF-es";
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(520, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var cbInscricao = new ComboBox { Width = 360, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nome", ValueMember = "Id", DataSource = viewModel.InscricoesEstaduais };
            // Replaces the shown text of each registration with company, number and property
            // joined by " - ". For example, NomeDaEmpresa "A", Numero "10" and Nome "B" show as "A
            // - 10 - B"; items of any other type keep their value.
            cbInscricao.Format += (s, e) => e.Value = e.ListItem is InscricaoEstadualDTO i ? $"{i.NomeDaEmpresa} - {i.Numero} - {i.Nome}" : e.Value;
            cbInscricao.DataBindings.Add("SelectedValue", viewModel, nameof(viewModel.IdInscricaoEstadual), true, DataSourceUpdateMode.OnPropertyChanged);
            var lbSerie = new Label { AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            lbSerie.DataBindings.Add("Text", viewModel, nameof(viewModel.SerieNFe), true);
            var tbInicial = new TextBox { Width = 100 };
            // The two numbers are written only when their boxes are validated, as focus leaves
            // them, with formatting turning the text into the property type.
            tbInicial.DataBindings.Add("Text", viewModel, nameof(viewModel.NumeroInicialNFe), true, DataSourceUpdateMode.OnValidation);
            var tbFinal = new TextBox { Width = 100 };
            tbFinal.DataBindings.Add("Text", viewModel, nameof(viewModel.NumeroFinalNFe), true, DataSourceUpdateMode.OnValidation);
            var tbJustificativa = new TextBox { Multiline = true, Width = 480, Height = 120 };
            tbJustificativa.DataBindings.Add("Text", viewModel, nameof(viewModel.Justificativa), true, DataSourceUpdateMode.OnPropertyChanged);
            var lbCaracteres = new Label { AutoSize = true };
            lbCaracteres.DataBindings.Add("Text", viewModel, nameof(viewModel.NumeroDeCaracteres));
            Label rotulo(string texto) => new Label { Text = texto, AutoSize = true, Margin = new Padding(3, 6, 3, 0) };
            var painel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { rotulo("Inscrição estadual: *"), cbInscricao, rotulo("Série:"), lbSerie, rotulo("Número inicial: *"), tbInicial,
                                                     rotulo("Número final: *"), tbFinal, rotulo("Justificativa (15 a 255 caracteres): *"), tbJustificativa, lbCaracteres });
            // Flow breaks end a line after the registration combo, after the series and after the
            // final number, so the initial and final numbers share one line.
            painel.SetFlowBreak(cbInscricao, true);
            painel.SetFlowBreak(lbSerie, true);
            painel.SetFlowBreak(tbFinal, true);
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            // Focus moves to Salvar first because Enter, through AcceptButton, clicks it without
            // moving focus. Leaving a number box validates it, so its OnValidation binding writes
            // the value before Salva runs.
            btSalvar.Click += (s, e) => { btSalvar.Focus(); viewModel.Salva(); };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
            if (viewModel.IsModoConsulta)
                AplicaModoConsulta();
        }
    }
}
