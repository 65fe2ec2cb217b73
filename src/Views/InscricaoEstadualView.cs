/*
 * Builds a modal form in code, one row per field: a label, an editor bound to
 * InscricaoEstadualViewModel and, on some rows, a small action button. The constructor creates the
 * view model first, because the row helpers read its lists and bind to its properties. It then
 * sets up the frame and adds the rows in the order AtribuiDataBindings calls the helpers. OK hands
 * saving to the view model only after the child validation passes, and consultation mode is
 * applied once every row exists.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// Edits or shows a state registration: the company, number and property, the address, the
    /// series and settings of NF-e, MDF-e and CT-e, and the fiscal data.
    /// </summary>
    public class InscricaoEstadualView : GenericFormModal
    {
        readonly InscricaoEstadualViewModel viewModel;
        /// <summary>
        /// Three columns: labels at 190 px, editors taking the remaining width, and a 70 px column
        /// for the optional action button. AutoScroll adds scroll bars when the rows outgrow the
        /// form.
        /// </summary>
        readonly TableLayoutPanel painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, AutoScroll = true, Padding = new Padding(8) };
        Button btSalvar;
        Button btCancelar;

        public InscricaoEstadualView(InscricaoEstadualDTO inscricao, bool isModoConsulta)
        {
            viewModel = new InscricaoEstadualViewModel(this, inscricao, isModoConsulta);
            InitializeComponent();
            AtribuiDataBindings();
            if (viewModel.IsModoConsulta)
                AplicaModoConsulta();
        }

        void InitializeComponent()
        {
            Text = "136 - Inscrição estadual";
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(560, 640);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            painel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 190));
            painel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            painel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 70));
            btSalvar = new Button { Text = "OK", Width = 90 };
            btCancelar = new Button { Text = "Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btSalvar.Click += (s, e) => { if (ValidateChildren()) viewModel.Salva(); };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
        }

        /// <summary>
        /// Each helper call appends one row to painel, so the order of these calls is the order on
        /// screen; the 22 rows of 26 px take 572 px.
        /// </summary>
        public override void AtribuiDataBindings()
        {
            Combo("Empresa/produtor", viewModel.Empresas, "Nome", "Id", nameof(viewModel.IdEmpresa));
            Texto("Número da inscrição", nameof(viewModel.Numero));
            Texto("Propriedade", nameof(viewModel.Nome));
            Marca("Ativa", nameof(viewModel.Ativa));
            var endereco = Texto("Endereço", nameof(viewModel.DescricaoDoEndereco), "...", viewModel.SelecionaEndereco);
            endereco.ReadOnly = true;
            Texto("Série NF", nameof(viewModel.SerieNF));
            Marca("Numeração automática de NFs", nameof(viewModel.IsNumeracaoAutomatica));
            Marca("Emissão de NF-e habilitada", nameof(viewModel.IsEmissaoDeNFeHabilitada));
            Visivel(Combo("Ambiente NF-e", viewModel.AmbientesNFe, null, null, nameof(viewModel.AmbienteNFe)));
            Visivel(Combo("Modo de operação NF-e", viewModel.ModosNFe, null, null, nameof(viewModel.ModoNFe)));
            Combo("Modo de processamento NF-e", viewModel.ModosDeProcessamentoNFe, null, null, nameof(viewModel.ModoDeProcessamentoNFe));
            Texto("Série MDF-e", nameof(viewModel.SerieMDFe));
            Marca("Numeração automática de MDF-es", nameof(viewModel.IsNumeracaoAutomaticaMDFe));
            Combo("Ambiente MDF-e", viewModel.AmbientesMDFe, null, null, nameof(viewModel.AmbienteMDFe));
            Texto("Série CT-e", nameof(viewModel.SerieCTe));
            Marca("Numeração automática de CT-es", nameof(viewModel.IsNumeracaoAutomaticaCTe));
            Combo("Ambiente CT-e", viewModel.AmbientesCTe, null, null, nameof(viewModel.AmbienteCTe));
            Combo("Modo de operação CT-e", viewModel.ModosCTe, null, null, nameof(viewModel.ModoCTe));
            Combo("Perfil EFD", viewModel.PerfisEFD, null, null, nameof(viewModel.PerfilEFD), "X", viewModel.RemovePerfilEFD);
            Combo("Contabilista", viewModel.Contabilistas, "Nome", "Id", nameof(viewModel.IdContabilista), "X", viewModel.DesvinculaContabilista);
            Marca("Possui direito a crédito de ICMS", nameof(viewModel.PossuiDireitoCreditoIcms));
            Combo("Indicador de atividade SPED", viewModel.IndicadoresAtividadesSped, "Descricao", "Id", nameof(viewModel.IndicadorAtividadeSped));
        }

        /// <summary>
        /// The NF-e environment and mode show only while NF-e emission is enabled.
        /// </summary>
        void Visivel(Control controle)
        {
            controle.DataBindings.Add("Visible", viewModel, nameof(viewModel.IsCamposNFeVisiveis));
            // The label is the control in column 0 of the row Linha gave this control, so Visivel
            // only works on a control Linha has already placed; label and editor then hide
            // together.
            painel.GetControlFromPosition(0, painel.GetRow(controle)).DataBindings.Add("Visible", viewModel, nameof(viewModel.IsCamposNFeVisiveis));
        }

        TextBox Texto(string rotulo, string propriedade, string acao = null, Action executa = null)
        {
            var texto = new TextBox { Dock = DockStyle.Fill, BindingContext = new BindingContext() };
            texto.DataBindings.Add("Text", viewModel, propriedade, false, DataSourceUpdateMode.OnPropertyChanged);
            Linha(rotulo, texto, acao, executa);
            return texto;
        }

        void Marca(string rotulo, string propriedade)
        {
            var marca = new CheckBox { Dock = DockStyle.Fill, BindingContext = new BindingContext() };
            marca.DataBindings.Add("Checked", viewModel, propriedade, false, DataSourceUpdateMode.OnPropertyChanged);
            Linha(rotulo, marca, null, null);
        }

        ComboBox Combo(string rotulo, object itens, string exibe, string valor, string propriedade, string acao = null, Action executa = null)
        {
            var combo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList, BindingContext = new BindingContext() };
            combo.DisplayMember = exibe;
            combo.ValueMember = valor;
            combo.DataSource = itens;
            // Without a value member the selected item itself is bound, through SelectedItem. With
            // one, for example "Id", only that property of the selected item reaches the view
            // model, through SelectedValue.
            combo.DataBindings.Add(valor == null ? "SelectedItem" : "SelectedValue", viewModel, propriedade, false, DataSourceUpdateMode.OnPropertyChanged);
            Linha(rotulo, combo, acao, executa);
            return combo;
        }

        void Linha(string rotulo, Control controle, string acao, Action executa)
        {
            // Post-increment: the new row's index is the count before the call. With 4 rows
            // already placed, the next one goes to row 4 and RowCount becomes 5.
            var linha = painel.RowCount++;
            painel.RowStyles.Add(new RowStyle(SizeType.Absolute, 26));
            painel.Controls.Add(new Label { Text = rotulo, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft }, 0, linha);
            painel.Controls.Add(controle, 1, linha);
            if (acao != null)
            {
                var botao = new Button { Text = acao, Width = 40, Height = 22 };
                botao.Click += (s, e) => executa();
                painel.Controls.Add(botao, 2, linha);
            }
        }
    }
}
