/*
 * Lists a crop year's sale options in a grid bound to a FilterManager's FilteredData, with a
 * totals row appended last. The crop year comes from the toolbar combo and is kept as a user
 * preference. Changing it, F5, Atualizar, or an include, alter or cancel dialog ending with OK
 * reloads the list from the sales service and recomputes the totals. The date and receivables menu
 * items hand the selected grid index to OpcoesDeVendasViewModel and then recompute the totals. The
 * view model calls back through IOpcoesDeVendasView to edit or list receivables, and the designer
 * region builds the toolbar and grid in code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using GRFinanceiro.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Services;

namespace GarraNo.Views
{
    /// <summary>
    /// The sale options of a crop year: include and alter through the upkeep editor, cancel
    /// through the cancellation editor, the cancellation and exercise dates, the receivables and
    /// the log. The last row of the grid is the totals row (Id 0).
    /// </summary>
    public class OpcoesDeVendasView : GenericFormChild, IOpcoesDeVendasView
    {
        /// <summary>
        /// The view model receives this same instance in the constructor, and the grid is bound to
        /// its FilteredData.
        /// </summary>
        readonly FilterManager<OpcaoDeVendaDTO> filterManager = new FilterManager<OpcaoDeVendaDTO>();
        readonly OpcoesDeVendasViewModel viewModel;

        public OpcoesDeVendasView()
        {
            InitializeComponent();
            // Built after InitializeComponent, so the controls exist before the view model gets
            // this view.
            viewModel = new OpcoesDeVendasViewModel(this, filterManager);
        }

        /// <summary>
        /// The crop year shown; kept in the user's preferences, the first one when none is kept.
        /// </summary>
        public int IdAnoAgricola
        {
            // Read from the preferences on every access; with none stored, the first crop year in
            // the cache is used, so the cache must hold at least one.
            get => Login.GetPreferenciaAsInt("ID_ANO_AGRICOLA") ?? Cache.AnoAgricolaCache.AnosAgricolas[0].Id;
            set
            {
                // Choosing the year already shown neither writes the preference nor reloads.
                if (IdAnoAgricola == value)
                    return;
                // The preference is written before reloading because carregaOpcoes reads the year
                // back through this getter.
                Login.SetPreferencia("ID_ANO_AGRICOLA", value);
                carregaOpcoes();
            }
        }

        public override void AtribuiPermissoes()
        {
            // Called from view_Load after the caches are refreshed; the two menu items follow the
            // view model's flags.
            mnLancarContasAReceber.Enabled = viewModel.IsInclusaoDePrevisaoHabilitada;
            mnConsultarContasAReceber.Enabled = viewModel.IsConsultaDeContasAReceberHabilitada;
        }

        public bool EditaContaAReceber(ContaAReceber contaAReceber)
        {
            using (var view = new ContaAReceberView(contaAReceber, false))
                return view.ShowDialog(this) == DialogResult.OK;
        }

        /// <summary>
        /// Lists the receivables that the origin generated.
        /// </summary>
        public bool ConsultaContasAReceber(string origem, int idOrigem)
        {
            // Fetched from the financial service for the current session before the dialog is
            // built; the dialog only shows them, and the method returns true whatever the user
            // does.
            var contas = Financeiro2.ListaContasAReceberDaOrigem(Login.SessionId, origem, idOrigem);
            using (var dialogo = new Form { Text = "Contas a receber - " + origem + " " + idOrigem, StartPosition = FormStartPosition.CenterParent, Width = 640, Height = 320 })
            {
                var lista = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, DataSource = contas, RowHeadersVisible = false, AllowUserToAddRows = false };
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Id", HeaderText = "Id", Width = 50 });
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NumeroDocumento", HeaderText = "Documento", Width = 160 });
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Tipo", HeaderText = "Tipo", Width = 80 });
                // The nested initializer sets Format on the column's existing default cell style
                // instead of assigning a new style object.
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DataVencimento", HeaderText = "Vencimento", Width = 90, DefaultCellStyle = { Format = "dd/MM/yyyy" } });
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValorPrincipal", HeaderText = "Valor", Width = 110, DefaultCellStyle = { Format = "N2", Alignment = DataGridViewContentAlignment.MiddleRight } });
                lista.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValorRecebido", HeaderText = "Recebido", Width = 110, DefaultCellStyle = { Format = "N2", Alignment = DataGridViewContentAlignment.MiddleRight } });
                dialogo.Controls.Add(lista);
                dialogo.ShowDialog(this);
            }
            return true;
        }

        #region Carrega dados
        private void carregaOpcoes()
        {
            try
            {
                // The wait cursor is restored in finally whether the load succeeds or fails; a
                // failure is shown as a message.
                showWaitCursor();
                // The service list replaces the filter manager's data, and only then is the grid
                // bound to FilteredData, so it shows the new list.
                filterManager.ReplaceOriginalData(Vendas.ListaOpcoesDeVendas(Login.SessionId, IdAnoAgricola));
                grid.DataSource = filterManager.FilteredData;
                // Totals come after binding, so the totals row is appended to the list the grid
                // already shows.
                calculaTotais();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        /// <summary>
        /// The totals row sums the options above it; it is appended once and stays last, which the
        /// view model's handlers rely on.
        /// </summary>
        private void calculaTotais()
        {
            // An existing totals row, marked by Id 0, is reused, so the menu handlers can call
            // this again without adding a second row.
            var totais = filterManager.FilteredData.FirstOrDefault(o => o.Id == 0);
            if (totais == null)
            {
                totais = new OpcaoDeVendaDTO { NomeDoComprador = "TOTAIS" };
                filterManager.FilteredData.Add(totais);
            }
            // Only rows with a positive Id are summed, which keeps the totals row out of its own
            // sums. For example, options of 1,000 kg and 500 kg with receivables of 200 and none
            // give Quantidade 1,500 and ValorContasAReceber 200, since a missing receivable counts
            // as zero.
            var opcoes = filterManager.FilteredData.Where(o => o.Id > 0).ToList();
            totais.Quantidade = opcoes.Sum(o => o.Quantidade);
            totais.ValorBrutoProjetado = opcoes.Sum(o => o.ValorBrutoProjetado);
            totais.ValorLiquidoProjetado = opcoes.Sum(o => o.ValorLiquidoProjetado);
            totais.ValorContasAReceber = opcoes.Sum(o => o.ValorContasAReceber.GetValueOrDefault());
            // ResetItem on the last index tells the bound grid to redraw that row with the new
            // sums; this relies on the totals row being last.
            filterManager.FilteredData.ResetItem(filterManager.FilteredData.Count - 1);
        }

        private OpcaoDeVendaDTO opcaoSelecionada()
        {
            // Null both when no row is current and when the totals row is selected, so alter and
            // cancel never act on the totals.
            var opcao = grid.CurrentRow?.DataBoundItem as OpcaoDeVendaDTO;
            return opcao == null || opcao.Id == 0 ? null : opcao;
        }
        #endregion

        #region EVENTOS
        private void view_Load(object sender, EventArgs e)
        {
            try
            {
                // Caches are refreshed before the combo and IdAnoAgricola read the crop-year list.
                Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.ItemDeEstoqueCache, Cache.AnoAgricolaCache, Cache.UnidadeDeNegocioCache, Cache.ClienteFornecedorCache, Cache.MoedaCache });
                AtribuiPermissoes();
                DataGridFacilities.WrapColumnHeaders(grid);
                // Saved column choices are keyed by the type name, the same key passed to
                // FSelecionaColunas in btSelecionarColunas_Click.
                PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
                cbAnosAgricolas.ComboBox.DataSource = Cache.AnoAgricolaCache.AnosAgricolas;
                cbAnosAgricolas.ComboBox.DisplayMember = "AnoFormatado";
                cbAnosAgricolas.ComboBox.ValueMember = "Id";
                // The year is selected before the handler is attached, so neither binding the list
                // nor this selection runs the setter; the first load is the explicit call below.
                cbAnosAgricolas.ComboBox.SelectedValue = IdAnoAgricola;
                // The pattern check skips changes where SelectedValue is not an int.
                cbAnosAgricolas.ComboBox.SelectedIndexChanged += (s, a) => { if (cbAnosAgricolas.ComboBox.SelectedValue is int id) IdAnoAgricola = id; };
                carregaOpcoes();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // Only unmodified keys are handled; KeyPreview, set in InitializeComponent, lets the
            // form see them before the grid does.
            if (e.Modifiers != Keys.None)
                return;
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    // Shortcuts respect the button's Enabled state and pass null event args, which
                    // the handlers do not read.
                    if (btIncluir.Enabled) btIncluir_Click(btIncluir, null);
                    break;
                case Keys.F2:
                    if (btAlterar.Enabled) btAlterar_Click(btAlterar, null);
                    break;
                case Keys.F5:
                    carregaOpcoes();
                    break;
                case Keys.Escape:
                    Close();
                    break;
            }
        }

        /// <summary>
        /// A new option starts today, in the crop year shown, with the discount rate last used.
        /// </summary>
        private void btIncluir_Click(object sender, EventArgs e)
        {
            try
            {
                // The rate is parsed with the invariant culture: a stored 1.5 gives 1.5, while a
                // missing or unreadable value gives 0.
                var opcao = new OpcaoDeVendaDTO
                {
                    DataDaOpcao = DateTime.Today,
                    IdAnoAgricola = IdAnoAgricola,
                    TaxaDeDescontos = decimal.TryParse(Login.GetPreferencia("TAXA_DE_DESCONTOS_DE_OPCAO_DE_VENDAS"), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var taxa) ? taxa : 0m
                };
                // The list is reloaded only when the dialog ends with OK.
                using (var view = new ManutencaoDeOpcaoDeVendaView(opcao))
                    if (view.ShowDialog(this) != DialogResult.OK)
                        return;
                carregaOpcoes();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void btAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                var selecionada = opcaoSelecionada();
                if (selecionada == null)
                    return;
                // The option is fetched again from the service by Id, so the editor works on
                // current data rather than on the grid row.
                var opcao = Vendas.ConsultaOpcaoDeVenda(Login.SessionId, selecionada.Id);
                using (var view = new ManutencaoDeOpcaoDeVendaView(opcao))
                    if (view.ShowDialog(this) != DialogResult.OK)
                        return;
                carregaOpcoes();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void btCancelar_Click(object sender, EventArgs e)
        {
            try
            {
                var selecionada = opcaoSelecionada();
                if (selecionada == null)
                    return;
                var opcao = Vendas.ConsultaOpcaoDeVenda(Login.SessionId, selecionada.Id);
                // An option with an exercise date is refused before the cancellation dialog opens,
                // judged on the freshly fetched data.
                if (opcao.DataDoExercicio.HasValue)
                {
                    showInfo("A opção já foi exercida!");
                    return;
                }
                using (var view = new CancelamentoDeOpcaoDeVendaView(opcao))
                    if (view.ShowDialog(this) != DialogResult.OK)
                        return;
                carregaOpcoes();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void mnDataDoCancelamento_Click(object sender, EventArgs e)
        {
            // The view model acts on the selected grid index; the totals are recomputed afterwards
            // so the totals row reflects whatever changed, and the cursor is set back to default
            // in every case.
            try { viewModel.LancaDataDoCancelamento(grid.SelectedIndex()); calculaTotais(); }
            catch (Exception ex) { showMessage(ex); }
            finally { showDefaultCursor(); }
        }

        private void mnDataDoExercicio_Click(object sender, EventArgs e)
        {
            try { viewModel.LancaDataDoExercicio(grid.SelectedIndex()); calculaTotais(); }
            catch (Exception ex) { showMessage(ex); }
            finally { showDefaultCursor(); }
        }

        private void mnLancarContasAReceber_Click(object sender, EventArgs e)
        {
            // Totals are recomputed after the view model call so the receivables sum follows any
            // change it made.
            viewModel.LancaEmContasAReceber(grid.SelectedIndex());
            calculaTotais();
        }

        private void mnConsultarContasAReceber_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaContasAReceber(grid.SelectedIndex());
            calculaTotais();
        }

        private void btLog_Click(object sender, EventArgs e) => viewModel.ConsultaLog(grid.SelectedIndex());

        private void btAtualizar_Click(object sender, EventArgs e) => carregaOpcoes();

        private void btSelecionarColunas_Click(object sender, EventArgs e)
        {
            // Uses the same type-name key as view_Load; on OK the grid is only repainted.
            Form dialog = new FSelecionaColunas(GetType().Name, grid.Columns);
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            grid.Refresh();
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // A double click behaves like Alterar, so on the totals row it does nothing.
            if (btAlterar.Enabled)
                btAlterar_Click(btAlterar, null);
        }

        /// <summary>
        /// The totals row has no dates: DateTime.MinValue shows as blank.
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only values exactly equal to DateTime.MinValue are blanked; other dates keep the
            // column's dd/MM/yyyy format.
            if (e.Value is DateTime data && data == DateTime.MinValue)
            {
                e.Value = string.Empty;
                e.FormattingApplied = true;
            }
        }
        #endregion

        #region DESIGNER
        private IContainer components;
        private ToolStrip toolbar;
        private DataGridView grid;
        private ToolStripButton btIncluir;
        private ToolStripButton btAlterar;
        private ToolStripButton btCancelar;
        private ToolStripDropDownButton btDatas;
        private ToolStripMenuItem mnDataDoCancelamento;
        private ToolStripMenuItem mnDataDoExercicio;
        private ToolStripDropDownButton btContasAReceber;
        private ToolStripMenuItem mnLancarContasAReceber;
        private ToolStripMenuItem mnConsultarContasAReceber;
        private ToolStripButton btLog;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btSelecionarColunas;
        private ToolStripButton btAtualizar;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripLabel lbAnoAgricola;
        private ToolStripComboBox cbAnosAgricolas;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds each toolbar button with the image above the text, magenta treated as
        /// transparent, and the click handler attached.
        /// </summary>
        private static ToolStripButton botao(string texto, string dica, Image imagem, EventHandler clique)
        {
            var botao = new ToolStripButton
            {
                Font = new Font("Segoe UI", 8.25F),
                Image = imagem,
                ImageScaling = ToolStripItemImageScaling.None,
                ImageTransparentColor = Color.Magenta,
                Margin = new Padding(0, 1, 4, 0),
                Text = texto,
                TextImageRelation = TextImageRelation.ImageAboveText,
                ToolTipText = dica
            };
            botao.Click += clique;
            return botao;
        }

        /// <summary>
        /// Every column is named after its property, which is also its DataPropertyName; each is
        /// read-only, sized to its cells and not sortable from the header.
        /// </summary>
        private static DataGridViewTextBoxColumn coluna(string propriedade, string titulo, string formato = null, DataGridViewContentAlignment alinhamento = DataGridViewContentAlignment.MiddleLeft)
            => new DataGridViewTextBoxColumn
            {
                AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                DataPropertyName = propriedade,
                DefaultCellStyle = { Format = formato, Alignment = alinhamento },
                HeaderText = titulo,
                Name = propriedade,
                ReadOnly = true,
                SortMode = DataGridViewColumnSortMode.NotSortable
            };

        /// <summary>
        /// The setup is bracketed by BeginInit and SuspendLayout at the start and EndInit and
        /// ResumeLayout at the end, so all properties are set before layout runs. The grid is added
        /// before the toolbar, so the toolbar, a ToolStrip docked at the top by default, is laid
        /// out first and the grid fills the rest.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            grid = new DataGridView();
            toolbar = new ToolStrip();
            btIncluir = botao("Incluir", "Incluir (Ins)", Properties.Resources.page_white_add, btIncluir_Click);
            btAlterar = botao("Alterar", "Alterar (F2)", Properties.Resources.page_white_edit, btAlterar_Click);
            btCancelar = botao("Cancelar", "Cancelar a opção", Properties.Resources.page_white_delete, btCancelar_Click);
            btLog = botao("Log", "Histórico de alterações", Properties.Resources.page_white_find, btLog_Click);
            btSelecionarColunas = botao("Colunas", "Selecionar colunas", null, btSelecionarColunas_Click);
            btAtualizar = botao("Atualizar", "Atualizar (F5)", null, btAtualizar_Click);
            mnDataDoCancelamento = new ToolStripMenuItem("Data do cancelamento", null, mnDataDoCancelamento_Click);
            mnDataDoExercicio = new ToolStripMenuItem("Data do exercício", null, mnDataDoExercicio_Click);
            btDatas = new ToolStripDropDownButton("Datas") { Font = new Font("Segoe UI", 8.25F), TextImageRelation = TextImageRelation.ImageAboveText, Margin = new Padding(0, 1, 4, 0) };
            btDatas.DropDownItems.AddRange(new ToolStripItem[] { mnDataDoCancelamento, mnDataDoExercicio });
            mnLancarContasAReceber = new ToolStripMenuItem("Lançar", null, mnLancarContasAReceber_Click);
            mnConsultarContasAReceber = new ToolStripMenuItem("Consultar", null, mnConsultarContasAReceber_Click);
            btContasAReceber = new ToolStripDropDownButton("Contas a receber") { Font = new Font("Segoe UI", 8.25F), TextImageRelation = TextImageRelation.ImageAboveText, Margin = new Padding(0, 1, 4, 0) };
            btContasAReceber.DropDownItems.AddRange(new ToolStripItem[] { mnLancarContasAReceber, mnConsultarContasAReceber });
            toolStripSeparator1 = new ToolStripSeparator();
            toolStripSeparator2 = new ToolStripSeparator();
            lbAnoAgricola = new ToolStripLabel("Ano agrícola:") { Font = new Font("Segoe UI", 8.25F) };
            cbAnosAgricolas = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Size = new Size(100, 23) };
            ((ISupportInitialize)grid).BeginInit();
            toolbar.SuspendLayout();
            SuspendLayout();
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = Color.White;
            grid.ColumnHeadersDefaultCellStyle = new DataGridViewCellStyle { Alignment = DataGridViewContentAlignment.MiddleCenter, BackColor = Color.WhiteSmoke, ForeColor = SystemColors.WindowText, Font = new Font("Tahoma", 8.25F), WrapMode = DataGridViewTriState.True };
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(new DataGridViewColumn[] {
                coluna("Id", "Id", "#,###", DataGridViewContentAlignment.MiddleCenter),
                coluna("DataDaOpcao", "Data", "dd/MM/yyyy", DataGridViewContentAlignment.MiddleCenter),
                coluna("NomeDoVendedor", "Vendedor"),
                coluna("NomeDoComprador", "Comprador"),
                coluna("NomeDoProduto", "Produto"),
                coluna("Quantidade", "Quantidade (kg)", "N0", DataGridViewContentAlignment.MiddleRight),
                coluna("Preco", "Preço", "N4", DataGridViewContentAlignment.MiddleRight),
                coluna("NomeDaMoeda", "Moeda", null, DataGridViewContentAlignment.MiddleCenter),
                coluna("TaxaDeDescontos", "Descontos (%)", "N2", DataGridViewContentAlignment.MiddleRight),
                coluna("ValorBrutoProjetado", "Valor bruto projetado", "N2", DataGridViewContentAlignment.MiddleRight),
                coluna("ValorLiquidoProjetado", "Valor líquido projetado", "N2", DataGridViewContentAlignment.MiddleRight),
                coluna("ValorContasAReceber", "Contas a receber", "N2", DataGridViewContentAlignment.MiddleRight),
                coluna("DataDoExercicio", "Exercício", "dd/MM/yyyy", DataGridViewContentAlignment.MiddleCenter),
                coluna("DataDoCancelamento", "Cancelamento", "dd/MM/yyyy", DataGridViewContentAlignment.MiddleCenter),
                coluna("NomeDaUnidadeDeNegocio", "Unidade de negócio")});
            grid.DefaultCellStyle = new DataGridViewCellStyle { BackColor = SystemColors.Window, ForeColor = SystemColors.ControlText, Font = new Font("Tahoma", 8.25F), SelectionBackColor = SystemColors.MenuHighlight, SelectionForeColor = SystemColors.HighlightText };
            grid.Dock = DockStyle.Fill;
            grid.GridColor = SystemColors.ControlLight;
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.Height = 18;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.TabIndex = 1;
            grid.CellDoubleClick += grid_CellDoubleClick;
            grid.CellFormatting += grid_CellFormatting;
            // 
            // toolbar
            // 
            toolbar.AutoSize = false;
            toolbar.BackColor = Color.LightSteelBlue;
            toolbar.GripStyle = ToolStripGripStyle.Hidden;
            toolbar.Items.AddRange(new ToolStripItem[] {
                btIncluir, btAlterar, btCancelar, btDatas, btContasAReceber, btLog,
                toolStripSeparator1, btSelecionarColunas, btAtualizar,
                toolStripSeparator2, lbAnoAgricola, cbAnosAgricolas});
            toolbar.MinimumSize = new Size(0, 50);
            toolbar.Name = "toolbar";
            toolbar.Padding = new Padding(4);
            toolbar.RenderMode = ToolStripRenderMode.System;
            toolbar.Size = new Size(1100, 50);
            toolbar.TabIndex = 0;
            // 
            // OpcoesDeVendasView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1100, 480);
            Controls.Add(grid);
            Controls.Add(toolbar);
            Font = new Font("Tahoma", 8.25F);
            KeyPreview = true;
            Name = "OpcoesDeVendasView";
            Text = "Opções de venda";
            Load += view_Load;
            KeyDown += view_KeyDown;
            ((ISupportInitialize)grid).EndInit();
            toolbar.ResumeLayout(false);
            toolbar.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
