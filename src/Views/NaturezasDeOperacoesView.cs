/*
 * A Windows Forms list screen for operation natures. The grid is bound to the view model's
 * Naturezas list, and toolbar buttons, keyboard shortcuts and grid clicks forward to view model
 * commands, passing the selected row index. On Load the screen binds the data, applies
 * permissions, wraps the column headers and then restores saved column preferences.
 * EditaNaturezaDeOperacao opens a modal editor over this form and returns whether it was
 * confirmed.
 */
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;

namespace GarraNo.Views
{
    /// <summary>
    /// Implements the view interface, so the view model can drive this form through it without
    /// seeing WinForms types.
    /// </summary>
    public class NaturezasDeOperacoesView : GenericFormChild, INaturezasDeOperacoesView
    {
        readonly NaturezasDeOperacoesViewModel viewModel;

        public NaturezasDeOperacoesView() : base()
        {
            InitializeComponent();
            // Created after InitializeComponent, so every control already exists before the view
            // model receives this view.
            viewModel = new NaturezasDeOperacoesViewModel(this);
        }

        /// <summary>
        /// Replaces the designer's bindingSource with the live list. AutoGenerateColumns is false,
        /// so only the declared columns show, matched by DataPropertyName.
        /// </summary>
        public override void AtribuiDataSources() => grid.DataSource = viewModel.Naturezas;

        /// <summary>
        /// These flags also steer grid_CellDoubleClick, which edits when Alterar is enabled and
        /// otherwise only consults.
        /// </summary>
        public override void AtribuiPermissoes()
        {
            btIncluir.Enabled = viewModel.IsInclusaoPermitida;
            btAlterar.Enabled = viewModel.IsAlteracaoPermitida;
            btExcluir.Enabled = viewModel.IsExclusaoPermitida;
        }

        /// <summary>
        /// The editor is a WPF window; under Mono, which has no WPF, calling this method fails and
        /// the view model shows the error.
        /// </summary>
        public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
        {
            var view = new NaturezaDeOperacaoView(natureza, isModoConsulta);
            // Sets this form's window handle as the owner of the WPF dialog, so the modal editor
            // stays above this WinForms form.
            System.Windows.Interop.WindowInteropHelper helper = new System.Windows.Interop.WindowInteropHelper(view) { Owner = Handle };
            view.ShowDialog();
            // DialogResult is a nullable bool, so both null and false give false here.
            return view.DialogResult == true;
        }

        #region EVENTOS
        /// <summary>
        /// Runs column preferences last, once the grid has its data and wrapped headers. The key is
        /// the type name, the same key the column selection dialog uses.
        /// </summary>
        private void view_Load(object sender, EventArgs e)
        {
            AtribuiDataSources();
            AtribuiPermissoes();
            DataGridFacilities.WrapColumnHeaders(grid);
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees keys before the focused control. Ctrl+L is tested
            // before the modifier filter below, because that filter would drop it.
            if (e.KeyData == (Keys.Control | Keys.L))
            {
                tbLocalizar.Focus();
                return;
            }

            // Any other Ctrl, Shift or Alt combination is ignored, so only the bare keys act as
            // shortcuts here.
            if (e.Modifiers != Keys.None)
                return;

            switch (e.KeyCode)
            {
                case Keys.Insert:
                    // Shortcuts call the button handlers directly with null EventArgs; the
                    // handlers read neither argument.
                    btIncluir_Click(btIncluir, null);
                    break;

                case Keys.F2:
                    btAlterar_Click(btAlterar, null);
                    break;

                case Keys.Delete:
                    // Delete acts only while the grid has focus, so pressing Delete inside another
                    // control never removes the selected nature.
                    if (grid.Focused)
                        btExcluir_Click(btExcluir, null);
                    break;

                case Keys.F5:
                    btAtualizar_Click(btAtualizar, null);
                    break;

                case Keys.Escape:
                    Close();
                    break;
            }
        }

        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors in the export are shown to the user instead of being passed on, and the
                // finally block restores the cursor either way.
                exportToPdf(grid, Text, null, Presentation.Infra.Context.Context.NomeDoAplicativo, true);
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

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                // The wait cursor stays on during the export and is reset in finally, even when
                // View throws.
                showWaitCursor();
                ExcelUtility.XlsViewer.View(grid,
                                            Presentation.Infra.Context.Context
                                            .NomeDoAplicativo, Text);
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

        private void btAtualizar_Click(object sender, EventArgs e) => viewModel.Atualiza();

        /// <summary>
        /// Every keystroke sends the whole box text to the view model, which does the filtering.
        /// </summary>
        private void tbLocalizar_TextChanged(object sender, EventArgs e) => viewModel.TextoParaBusca = tbLocalizar.Text;

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // All columns are NotSortable, so the grid never sorts itself. Clicking a header asks
            // the view model to order the list by the column's bound property name.
            viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (btAlterar.Enabled)
                btAlterar_Click(btAlterar, null);
            else
                btConsultar_Click(btConsultar, null);
        }

        private void btIncluir_Click(object sender, EventArgs e) => viewModel.Inclui();

        private void btAlterar_Click(object sender, EventArgs e)
        {
            // Passes the index of the selected row. Since the grid never reorders rows itself,
            // this index matches the row's position in the bound list.
            viewModel.Altera(DataGridFacilities.SelectedIndex(grid));
        }

        private void btExcluir_Click(object sender, EventArgs e)
        {
            viewModel.Exclui(DataGridFacilities.SelectedIndex(grid));
        }

        private void btConsultar_Click(object sender, EventArgs e)
        {
            viewModel.Consulta(DataGridFacilities.SelectedIndex(grid));
        }

        private void btSelecionarColunas_Click(object sender, EventArgs e)
        {
            // Uses the same type-name key as view_Load, so the chosen columns persist. The grid is
            // repainted only when the dialog returns OK.
            Form dialog = new FSelecionaColunas(GetType().Name, grid.Columns);
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            grid.Refresh();
        }
        #endregion

        #region DESIGNER
        private IContainer components;
        private ToolStrip toolbar;
        private DataGridView grid;
        private BindingSource bindingSource;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btAtualizar;
        public ImageList imageList;
        private ToolStripButton btIncluir;
        private ToolStripButton btAlterar;
        private ToolStripButton btExcluir;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton btConsultar;
        private ToolStripButton btSelecionarColunas;
        private ToolStripDropDownButton btExportar;
        private ToolStripMenuItem mnExportarParaExcel;
        private ToolStripMenuItem mnExportarParaPdf;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripLabel lbLocalizar;
        private ToolStripTextBox tbLocalizar;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn Nome;
        private DataGridViewTextBoxColumn Descricao;
        private DataGridViewTextBoxColumn Situacao;
        private DataGridViewTextBoxColumn Cfop;
        private DataGridViewTextBoxColumn IsHabilitadoParaNFe;
        private DataGridViewTextBoxColumn IsMovimentacaoDeMercadorias;
        private DataGridViewTextBoxColumn IsMovimentacaoDeEstoque;
        private DataGridViewTextBoxColumn IsContabilizavel;
        private DataGridViewTextBoxColumn IsDevolucao;
        private DataGridViewTextBoxColumn IsGeraContasAReceber;
        private DataGridViewTextBoxColumn CstIcms;
        private DataGridViewTextBoxColumn Csosn;
        private DataGridViewTextBoxColumn ModalidadeBcIcms;
        private DataGridViewTextBoxColumn PercReducaoBcIcms;
        private DataGridViewTextBoxColumn AliquotaIcms;
        private DataGridViewTextBoxColumn ModalidadeBcIcmsSt;
        private DataGridViewTextBoxColumn AliquotaIcmsSt;
        private DataGridViewTextBoxColumn CstPis;
        private DataGridViewTextBoxColumn AliquotaPis;
        private DataGridViewTextBoxColumn CstCofins;
        private DataGridViewTextBoxColumn AliquotaCofins;
        private DataGridViewTextBoxColumn CstIpi;
        private DataGridViewTextBoxColumn CEnqIpi;
        private DataGridViewTextBoxColumn AliquotaIpi;

        /// <summary>
        /// components owns bindingSource and imageList, so disposing it frees them as well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds 25 read-only bound columns. Id uses "#,###", so 1234 shows as 1,234 with the
        /// culture's separator and 0 shows as an empty cell. The percent columns use N2, so 12.5
        /// shows as 12.50. The menu items also bind F6 to Excel and F7 to PDF.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var headerStyle = new DataGridViewCellStyle();
            var gridCellStyle = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(NaturezasDeOperacoesView));
            var idStyle = new DataGridViewCellStyle();
            var nomeStyle = new DataGridViewCellStyle();
            var descricaoStyle = new DataGridViewCellStyle();
            var situacaoStyle = new DataGridViewCellStyle();
            var cfopStyle = new DataGridViewCellStyle();
            var isHabilitadoParaNFeStyle = new DataGridViewCellStyle();
            var isMovimentacaoDeMercadoriasStyle = new DataGridViewCellStyle();
            var isMovimentacaoDeEstoqueStyle = new DataGridViewCellStyle();
            var isContabilizavelStyle = new DataGridViewCellStyle();
            var isDevolucaoStyle = new DataGridViewCellStyle();
            var isGeraContasAReceberStyle = new DataGridViewCellStyle();
            var cstIcmsStyle = new DataGridViewCellStyle();
            var csosnStyle = new DataGridViewCellStyle();
            var modalidadeBcIcmsStyle = new DataGridViewCellStyle();
            var percReducaoBcIcmsStyle = new DataGridViewCellStyle();
            var aliquotaIcmsStyle = new DataGridViewCellStyle();
            var modalidadeBcIcmsStStyle = new DataGridViewCellStyle();
            var aliquotaIcmsStStyle = new DataGridViewCellStyle();
            var cstPisStyle = new DataGridViewCellStyle();
            var aliquotaPisStyle = new DataGridViewCellStyle();
            var cstCofinsStyle = new DataGridViewCellStyle();
            var aliquotaCofinsStyle = new DataGridViewCellStyle();
            var cstIpiStyle = new DataGridViewCellStyle();
            var cEnqIpiStyle = new DataGridViewCellStyle();
            var aliquotaIpiStyle = new DataGridViewCellStyle();
            grid = new DataGridView();
            bindingSource = new BindingSource(components);
            toolbar = new ToolStrip();
            btIncluir = new ToolStripButton();
            btAlterar = new ToolStripButton();
            btExcluir = new ToolStripButton();
            btConsultar = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            btSelecionarColunas = new ToolStripButton();
            btAtualizar = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btExportar = new ToolStripDropDownButton();
            mnExportarParaExcel = new ToolStripMenuItem();
            mnExportarParaPdf = new ToolStripMenuItem();
            imageList = new ImageList(components);
            toolStripSeparator3 = new ToolStripSeparator();
            lbLocalizar = new ToolStripLabel();
            tbLocalizar = new ToolStripTextBox();
            Id = new DataGridViewTextBoxColumn();
            Nome = new DataGridViewTextBoxColumn();
            Descricao = new DataGridViewTextBoxColumn();
            Situacao = new DataGridViewTextBoxColumn();
            Cfop = new DataGridViewTextBoxColumn();
            IsHabilitadoParaNFe = new DataGridViewTextBoxColumn();
            IsMovimentacaoDeMercadorias = new DataGridViewTextBoxColumn();
            IsMovimentacaoDeEstoque = new DataGridViewTextBoxColumn();
            IsContabilizavel = new DataGridViewTextBoxColumn();
            IsDevolucao = new DataGridViewTextBoxColumn();
            IsGeraContasAReceber = new DataGridViewTextBoxColumn();
            CstIcms = new DataGridViewTextBoxColumn();
            Csosn = new DataGridViewTextBoxColumn();
            ModalidadeBcIcms = new DataGridViewTextBoxColumn();
            PercReducaoBcIcms = new DataGridViewTextBoxColumn();
            AliquotaIcms = new DataGridViewTextBoxColumn();
            ModalidadeBcIcmsSt = new DataGridViewTextBoxColumn();
            AliquotaIcmsSt = new DataGridViewTextBoxColumn();
            CstPis = new DataGridViewTextBoxColumn();
            AliquotaPis = new DataGridViewTextBoxColumn();
            CstCofins = new DataGridViewTextBoxColumn();
            AliquotaCofins = new DataGridViewTextBoxColumn();
            CstIpi = new DataGridViewTextBoxColumn();
            CEnqIpi = new DataGridViewTextBoxColumn();
            AliquotaIpi = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)bindingSource).BeginInit();
            toolbar.SuspendLayout();
            SuspendLayout();
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeColumns = false;
            grid.AllowUserToResizeRows = false;
            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = Color.White;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            headerStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            headerStyle.BackColor = Color.WhiteSmoke;
            headerStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            headerStyle.ForeColor = SystemColors.WindowText;
            headerStyle.SelectionBackColor = SystemColors.Highlight;
            headerStyle.SelectionForeColor = SystemColors.HighlightText;
            headerStyle.WrapMode = DataGridViewTriState.True;
            grid.ColumnHeadersDefaultCellStyle = headerStyle;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(new DataGridViewColumn[] {
                Id,
                Nome,
                Descricao,
                Situacao,
                Cfop,
                IsHabilitadoParaNFe,
                IsMovimentacaoDeMercadorias,
                IsMovimentacaoDeEstoque,
                IsContabilizavel,
                IsDevolucao,
                IsGeraContasAReceber,
                CstIcms,
                Csosn,
                ModalidadeBcIcms,
                PercReducaoBcIcms,
                AliquotaIcms,
                ModalidadeBcIcmsSt,
                AliquotaIcmsSt,
                CstPis,
                AliquotaPis,
                CstCofins,
                AliquotaCofins,
                CstIpi,
                CEnqIpi,
                AliquotaIpi});
            grid.DataSource = bindingSource;
            gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridCellStyle.BackColor = SystemColors.Window;
            gridCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            gridCellStyle.ForeColor = SystemColors.ControlText;
            gridCellStyle.SelectionBackColor = SystemColors.MenuHighlight;
            gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridCellStyle.WrapMode = DataGridViewTriState.False;
            grid.DefaultCellStyle = gridCellStyle;
            grid.Dock = DockStyle.Fill;
            grid.GridColor = SystemColors.ControlLight;
            grid.Location = new Point(0, 50);
            grid.Margin = new Padding(0);
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.RowHeadersWidth = 51;
            grid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            grid.RowTemplate.Height = 18;
            grid.RowTemplate.ReadOnly = true;
            grid.RowTemplate.Resizable = DataGridViewTriState.False;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.ShowCellErrors = false;
            grid.ShowCellToolTips = false;
            grid.ShowEditingIcon = false;
            grid.ShowRowErrors = false;
            grid.Size = new Size(984, 399);
            grid.TabIndex = 4;
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(grid_ColumnHeaderMouseClick);
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(NaturezasDeOperacoesViewModel.NaturezaVM);
            // 
            // toolbar
            // 
            toolbar.AutoSize = false;
            toolbar.BackColor = Color.LightSteelBlue;
            toolbar.GripStyle = ToolStripGripStyle.Hidden;
            toolbar.ImageScalingSize = new Size(20, 20);
            toolbar.Items.AddRange(new ToolStripItem[] {
                btIncluir,
                btAlterar,
                btExcluir,
                btConsultar,
                toolStripSeparator2,
                btSelecionarColunas,
                btAtualizar,
                toolStripSeparator1,
                btExportar,
                toolStripSeparator3,
                lbLocalizar,
                tbLocalizar});
            toolbar.Location = new Point(0, 0);
            toolbar.MinimumSize = new Size(0, 50);
            toolbar.Name = "toolbar";
            toolbar.Padding = new Padding(4);
            toolbar.RenderMode = ToolStripRenderMode.System;
            toolbar.Size = new Size(984, 50);
            toolbar.TabIndex = 3;
            // 
            // btIncluir
            // 
            btIncluir.Font = new Font("Segoe UI", 8.25F);
            btIncluir.Image = Properties.Resources.page_white_add;
            btIncluir.ImageScaling = ToolStripItemImageScaling.None;
            btIncluir.ImageTransparentColor = Color.Magenta;
            btIncluir.Margin = new Padding(0, 1, 4, 0);
            btIncluir.Name = "btIncluir";
            btIncluir.Size = new Size(43, 41);
            btIncluir.Text = "Incluir";
            btIncluir.TextImageRelation = TextImageRelation.ImageAboveText;
            btIncluir.ToolTipText = "Incluir (Ins)";
            btIncluir.Click += new EventHandler(btIncluir_Click);
            // 
            // btAlterar
            // 
            btAlterar.Font = new Font("Segoe UI", 8.25F);
            btAlterar.Image = Properties.Resources.page_white_edit;
            btAlterar.ImageScaling = ToolStripItemImageScaling.None;
            btAlterar.ImageTransparentColor = Color.Magenta;
            btAlterar.Margin = new Padding(0, 1, 4, 0);
            btAlterar.Name = "btAlterar";
            btAlterar.Size = new Size(45, 41);
            btAlterar.Text = "Alterar";
            btAlterar.TextImageRelation = TextImageRelation.ImageAboveText;
            btAlterar.ToolTipText = "Alterar (F2)";
            btAlterar.Click += new EventHandler(btAlterar_Click);
            // 
            // btExcluir
            // 
            btExcluir.Font = new Font("Segoe UI", 8.25F);
            btExcluir.Image = Properties.Resources.page_white_delete;
            btExcluir.ImageScaling = ToolStripItemImageScaling.None;
            btExcluir.ImageTransparentColor = Color.Magenta;
            btExcluir.Margin = new Padding(0, 1, 4, 0);
            btExcluir.Name = "btExcluir";
            btExcluir.Size = new Size(44, 41);
            btExcluir.Text = "Excluir";
            btExcluir.TextImageRelation = TextImageRelation.ImageAboveText;
            btExcluir.ToolTipText = "Excluir (Del)";
            btExcluir.Click += new EventHandler(btExcluir_Click);
            // 
            // btConsultar
            // 
            btConsultar.Font = new Font("Segoe UI", 8.25F);
            btConsultar.Image = Properties.Resources.page_white_find;
            btConsultar.ImageScaling = ToolStripItemImageScaling.None;
            btConsultar.ImageTransparentColor = Color.Magenta;
            btConsultar.Margin = new Padding(0, 1, 4, 0);
            btConsultar.Name = "btConsultar";
            btConsultar.Size = new Size(61, 41);
            btConsultar.Text = "Consultar";
            btConsultar.TextImageRelation = TextImageRelation.ImageAboveText;
            btConsultar.ToolTipText = "Consultar";
            btConsultar.Click += new EventHandler(btConsultar_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 42);
            // 
            // btSelecionarColunas
            // 
            btSelecionarColunas.Font = new Font("Segoe UI", 8.25F);
            btSelecionarColunas.Image = (Image)resources.GetObject("btSelecionarColunas.Image");
            btSelecionarColunas.ImageScaling = ToolStripItemImageScaling.None;
            btSelecionarColunas.ImageTransparentColor = Color.Magenta;
            btSelecionarColunas.Margin = new Padding(0, 1, 4, 0);
            btSelecionarColunas.Name = "btSelecionarColunas";
            btSelecionarColunas.Size = new Size(53, 41);
            btSelecionarColunas.Text = "Colunas";
            btSelecionarColunas.TextImageRelation = TextImageRelation.ImageAboveText;
            btSelecionarColunas.ToolTipText = "Selecionar colunas";
            btSelecionarColunas.Click += new EventHandler(btSelecionarColunas_Click);
            // 
            // btAtualizar
            // 
            btAtualizar.Font = new Font("Segoe UI", 8.25F);
            btAtualizar.Image = (Image)resources.GetObject("btAtualizar.Image");
            btAtualizar.ImageScaling = ToolStripItemImageScaling.None;
            btAtualizar.ImageTransparentColor = Color.Magenta;
            btAtualizar.Margin = new Padding(0, 1, 4, 0);
            btAtualizar.Name = "btAtualizar";
            btAtualizar.Size = new Size(56, 41);
            btAtualizar.Text = "Atualizar";
            btAtualizar.TextImageRelation = TextImageRelation.ImageAboveText;
            btAtualizar.ToolTipText = "Atualizar (F5)";
            btAtualizar.Click += new EventHandler(btAtualizar_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 42);
            // 
            // btExportar
            // 
            btExportar.DropDownItems.AddRange(new ToolStripItem[] {
                mnExportarParaExcel,
                mnExportarParaPdf});
            btExportar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btExportar.Image = Properties.Resources.baseline_get_app_black_18dp;
            btExportar.ImageScaling = ToolStripItemImageScaling.None;
            btExportar.ImageTransparentColor = Color.Magenta;
            btExportar.Margin = new Padding(0, 1, 4, 0);
            btExportar.Name = "btExportar";
            btExportar.Size = new Size(63, 41);
            btExportar.Text = "Exportar";
            btExportar.TextImageRelation = TextImageRelation.ImageAboveText;
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 42);
            // 
            // lbLocalizar
            // 
            lbLocalizar.Font = new Font("Segoe UI", 8.25F);
            lbLocalizar.Name = "lbLocalizar";
            lbLocalizar.Size = new Size(53, 39);
            lbLocalizar.Text = "Localizar:";
            // 
            // tbLocalizar
            // 
            tbLocalizar.AutoSize = false;
            tbLocalizar.Name = "tbLocalizar";
            tbLocalizar.Size = new Size(200, 23);
            tbLocalizar.ToolTipText = "Localizar (Ctrl+L)";
            tbLocalizar.TextChanged += new EventHandler(tbLocalizar_TextChanged);
            // 
            // mnExportarParaExcel
            // 
            mnExportarParaExcel.Image = Properties.Resources.page_white_excel;
            mnExportarParaExcel.ImageScaling = ToolStripItemImageScaling.None;
            mnExportarParaExcel.Name = "mnExportarParaExcel";
            mnExportarParaExcel.ShortcutKeys = Keys.F6;
            mnExportarParaExcel.Size = new Size(118, 22);
            mnExportarParaExcel.Text = "Excel";
            mnExportarParaExcel.Click += new EventHandler(mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            mnExportarParaPdf.Image = Properties.Resources.page_white_acrobat;
            mnExportarParaPdf.ImageScaling = ToolStripItemImageScaling.None;
            mnExportarParaPdf.Name = "mnExportarParaPdf";
            mnExportarParaPdf.ShortcutKeys = Keys.F7;
            mnExportarParaPdf.Size = new Size(118, 22);
            mnExportarParaPdf.Text = "Pdf";
            mnExportarParaPdf.Click += new EventHandler(mnExportarParaPdf_Click);
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "filter.png");
            // 
            // Id
            // 
            Id.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Id.DataPropertyName = "Id";
            idStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            idStyle.Format = "#,###";
            Id.DefaultCellStyle = idStyle;
            Id.HeaderText = "Id";
            Id.MinimumWidth = 6;
            Id.Name = "Id";
            Id.ReadOnly = true;
            Id.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Nome
            // 
            Nome.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Nome.DataPropertyName = "Nome";
            nomeStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Nome.DefaultCellStyle = nomeStyle;
            Nome.HeaderText = "Nome";
            Nome.MinimumWidth = 6;
            Nome.Name = "Nome";
            Nome.ReadOnly = true;
            Nome.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Descricao
            // 
            Descricao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Descricao.DataPropertyName = "Descricao";
            descricaoStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Descricao.DefaultCellStyle = descricaoStyle;
            Descricao.HeaderText = "Descrição";
            Descricao.MinimumWidth = 6;
            Descricao.Name = "Descricao";
            Descricao.ReadOnly = true;
            Descricao.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Situacao
            // 
            Situacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Situacao.DataPropertyName = "Situacao";
            situacaoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Situacao.DefaultCellStyle = situacaoStyle;
            Situacao.HeaderText = "Situação";
            Situacao.MinimumWidth = 6;
            Situacao.Name = "Situacao";
            Situacao.ReadOnly = true;
            Situacao.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Cfop
            // 
            Cfop.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Cfop.DataPropertyName = "Cfop";
            cfopStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Cfop.DefaultCellStyle = cfopStyle;
            Cfop.HeaderText = "CFOP";
            Cfop.MinimumWidth = 6;
            Cfop.Name = "Cfop";
            Cfop.ReadOnly = true;
            Cfop.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsHabilitadoParaNFe
            // 
            IsHabilitadoParaNFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsHabilitadoParaNFe.DataPropertyName = "IsHabilitadoParaNFe";
            isHabilitadoParaNFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsHabilitadoParaNFe.DefaultCellStyle = isHabilitadoParaNFeStyle;
            IsHabilitadoParaNFe.HeaderText = "Habilitado_NFe";
            IsHabilitadoParaNFe.MinimumWidth = 6;
            IsHabilitadoParaNFe.Name = "IsHabilitadoParaNFe";
            IsHabilitadoParaNFe.ReadOnly = true;
            IsHabilitadoParaNFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsMovimentacaoDeMercadorias
            // 
            IsMovimentacaoDeMercadorias.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsMovimentacaoDeMercadorias.DataPropertyName = "IsMovimentacaoDeMercadorias";
            isMovimentacaoDeMercadoriasStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsMovimentacaoDeMercadorias.DefaultCellStyle = isMovimentacaoDeMercadoriasStyle;
            IsMovimentacaoDeMercadorias.HeaderText = "Movimenta_Mercadorias";
            IsMovimentacaoDeMercadorias.MinimumWidth = 6;
            IsMovimentacaoDeMercadorias.Name = "IsMovimentacaoDeMercadorias";
            IsMovimentacaoDeMercadorias.ReadOnly = true;
            IsMovimentacaoDeMercadorias.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsMovimentacaoDeEstoque
            // 
            IsMovimentacaoDeEstoque.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsMovimentacaoDeEstoque.DataPropertyName = "IsMovimentacaoDeEstoque";
            isMovimentacaoDeEstoqueStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsMovimentacaoDeEstoque.DefaultCellStyle = isMovimentacaoDeEstoqueStyle;
            IsMovimentacaoDeEstoque.HeaderText = "Movimenta_Estoque";
            IsMovimentacaoDeEstoque.MinimumWidth = 6;
            IsMovimentacaoDeEstoque.Name = "IsMovimentacaoDeEstoque";
            IsMovimentacaoDeEstoque.ReadOnly = true;
            IsMovimentacaoDeEstoque.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsContabilizavel
            // 
            IsContabilizavel.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsContabilizavel.DataPropertyName = "IsContabilizavel";
            isContabilizavelStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsContabilizavel.DefaultCellStyle = isContabilizavelStyle;
            IsContabilizavel.HeaderText = "Contabilizável";
            IsContabilizavel.MinimumWidth = 6;
            IsContabilizavel.Name = "IsContabilizavel";
            IsContabilizavel.ReadOnly = true;
            IsContabilizavel.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsDevolucao
            // 
            IsDevolucao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsDevolucao.DataPropertyName = "IsDevolucao";
            isDevolucaoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsDevolucao.DefaultCellStyle = isDevolucaoStyle;
            IsDevolucao.HeaderText = "Devolução";
            IsDevolucao.MinimumWidth = 6;
            IsDevolucao.Name = "IsDevolucao";
            IsDevolucao.ReadOnly = true;
            IsDevolucao.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // IsGeraContasAReceber
            // 
            IsGeraContasAReceber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IsGeraContasAReceber.DataPropertyName = "IsGeraContasAReceber";
            isGeraContasAReceberStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IsGeraContasAReceber.DefaultCellStyle = isGeraContasAReceberStyle;
            IsGeraContasAReceber.HeaderText = "Gera_Contas_a_Receber";
            IsGeraContasAReceber.MinimumWidth = 6;
            IsGeraContasAReceber.Name = "IsGeraContasAReceber";
            IsGeraContasAReceber.ReadOnly = true;
            IsGeraContasAReceber.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CstIcms
            // 
            CstIcms.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CstIcms.DataPropertyName = "CstIcms";
            cstIcmsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CstIcms.DefaultCellStyle = cstIcmsStyle;
            CstIcms.HeaderText = "CST_ICMS";
            CstIcms.MinimumWidth = 6;
            CstIcms.Name = "CstIcms";
            CstIcms.ReadOnly = true;
            CstIcms.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Csosn
            // 
            Csosn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Csosn.DataPropertyName = "Csosn";
            csosnStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Csosn.DefaultCellStyle = csosnStyle;
            Csosn.HeaderText = "CSOSN";
            Csosn.MinimumWidth = 6;
            Csosn.Name = "Csosn";
            Csosn.ReadOnly = true;
            Csosn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ModalidadeBcIcms
            // 
            ModalidadeBcIcms.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            ModalidadeBcIcms.DataPropertyName = "ModalidadeBcIcms";
            modalidadeBcIcmsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ModalidadeBcIcms.DefaultCellStyle = modalidadeBcIcmsStyle;
            ModalidadeBcIcms.HeaderText = "Modalidade_BC_ICMS";
            ModalidadeBcIcms.MinimumWidth = 6;
            ModalidadeBcIcms.Name = "ModalidadeBcIcms";
            ModalidadeBcIcms.ReadOnly = true;
            ModalidadeBcIcms.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // PercReducaoBcIcms
            // 
            PercReducaoBcIcms.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            PercReducaoBcIcms.DataPropertyName = "PercReducaoBcIcms";
            percReducaoBcIcmsStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            percReducaoBcIcmsStyle.Format = "N2";
            PercReducaoBcIcms.DefaultCellStyle = percReducaoBcIcmsStyle;
            PercReducaoBcIcms.HeaderText = "Redução_BC_ICMS (%)";
            PercReducaoBcIcms.MinimumWidth = 6;
            PercReducaoBcIcms.Name = "PercReducaoBcIcms";
            PercReducaoBcIcms.ReadOnly = true;
            PercReducaoBcIcms.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AliquotaIcms
            // 
            AliquotaIcms.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AliquotaIcms.DataPropertyName = "AliquotaIcms";
            aliquotaIcmsStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            aliquotaIcmsStyle.Format = "N2";
            AliquotaIcms.DefaultCellStyle = aliquotaIcmsStyle;
            AliquotaIcms.HeaderText = "Alíquota_ICMS (%)";
            AliquotaIcms.MinimumWidth = 6;
            AliquotaIcms.Name = "AliquotaIcms";
            AliquotaIcms.ReadOnly = true;
            AliquotaIcms.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ModalidadeBcIcmsSt
            // 
            ModalidadeBcIcmsSt.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            ModalidadeBcIcmsSt.DataPropertyName = "ModalidadeBcIcmsSt";
            modalidadeBcIcmsStStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ModalidadeBcIcmsSt.DefaultCellStyle = modalidadeBcIcmsStStyle;
            ModalidadeBcIcmsSt.HeaderText = "Modalidade_BC_ICMS_ST";
            ModalidadeBcIcmsSt.MinimumWidth = 6;
            ModalidadeBcIcmsSt.Name = "ModalidadeBcIcmsSt";
            ModalidadeBcIcmsSt.ReadOnly = true;
            ModalidadeBcIcmsSt.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AliquotaIcmsSt
            // 
            AliquotaIcmsSt.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AliquotaIcmsSt.DataPropertyName = "AliquotaIcmsSt";
            aliquotaIcmsStStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            aliquotaIcmsStStyle.Format = "N2";
            AliquotaIcmsSt.DefaultCellStyle = aliquotaIcmsStStyle;
            AliquotaIcmsSt.HeaderText = "Alíquota_ICMS_ST (%)";
            AliquotaIcmsSt.MinimumWidth = 6;
            AliquotaIcmsSt.Name = "AliquotaIcmsSt";
            AliquotaIcmsSt.ReadOnly = true;
            AliquotaIcmsSt.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CstPis
            // 
            CstPis.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CstPis.DataPropertyName = "CstPis";
            cstPisStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CstPis.DefaultCellStyle = cstPisStyle;
            CstPis.HeaderText = "CST_PIS";
            CstPis.MinimumWidth = 6;
            CstPis.Name = "CstPis";
            CstPis.ReadOnly = true;
            CstPis.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AliquotaPis
            // 
            AliquotaPis.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AliquotaPis.DataPropertyName = "AliquotaPis";
            aliquotaPisStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            aliquotaPisStyle.Format = "N2";
            AliquotaPis.DefaultCellStyle = aliquotaPisStyle;
            AliquotaPis.HeaderText = "Alíquota_PIS (%)";
            AliquotaPis.MinimumWidth = 6;
            AliquotaPis.Name = "AliquotaPis";
            AliquotaPis.ReadOnly = true;
            AliquotaPis.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CstCofins
            // 
            CstCofins.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CstCofins.DataPropertyName = "CstCofins";
            cstCofinsStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CstCofins.DefaultCellStyle = cstCofinsStyle;
            CstCofins.HeaderText = "CST_COFINS";
            CstCofins.MinimumWidth = 6;
            CstCofins.Name = "CstCofins";
            CstCofins.ReadOnly = true;
            CstCofins.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AliquotaCofins
            // 
            AliquotaCofins.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AliquotaCofins.DataPropertyName = "AliquotaCofins";
            aliquotaCofinsStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            aliquotaCofinsStyle.Format = "N2";
            AliquotaCofins.DefaultCellStyle = aliquotaCofinsStyle;
            AliquotaCofins.HeaderText = "Alíquota_COFINS (%)";
            AliquotaCofins.MinimumWidth = 6;
            AliquotaCofins.Name = "AliquotaCofins";
            AliquotaCofins.ReadOnly = true;
            AliquotaCofins.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CstIpi
            // 
            CstIpi.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CstIpi.DataPropertyName = "CstIpi";
            cstIpiStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CstIpi.DefaultCellStyle = cstIpiStyle;
            CstIpi.HeaderText = "CST_IPI";
            CstIpi.MinimumWidth = 6;
            CstIpi.Name = "CstIpi";
            CstIpi.ReadOnly = true;
            CstIpi.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // CEnqIpi
            // 
            CEnqIpi.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CEnqIpi.DataPropertyName = "CEnqIpi";
            cEnqIpiStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CEnqIpi.DefaultCellStyle = cEnqIpiStyle;
            CEnqIpi.HeaderText = "Enquadramento_IPI";
            CEnqIpi.MinimumWidth = 6;
            CEnqIpi.Name = "CEnqIpi";
            CEnqIpi.ReadOnly = true;
            CEnqIpi.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // AliquotaIpi
            // 
            AliquotaIpi.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AliquotaIpi.DataPropertyName = "AliquotaIpi";
            aliquotaIpiStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            aliquotaIpiStyle.Format = "N2";
            AliquotaIpi.DefaultCellStyle = aliquotaIpiStyle;
            AliquotaIpi.HeaderText = "Alíquota_IPI (%)";
            AliquotaIpi.MinimumWidth = 6;
            AliquotaIpi.Name = "AliquotaIpi";
            AliquotaIpi.ReadOnly = true;
            AliquotaIpi.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NaturezasDeOperacoesView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(984, 449);
            Controls.Add(grid);
            Controls.Add(toolbar);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MinimizeBox = false;
            Name = "NaturezasDeOperacoesView";
            ShowInTaskbar = false;
            Text = "Naturezas de operação";
            Load += new EventHandler(view_Load);
            KeyDown += new KeyEventHandler(view_KeyDown);
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)bindingSource).EndInit();
            toolbar.ResumeLayout(false);
            toolbar.PerformLayout();
            ResumeLayout(false);
        }
        #endregion
    }
}
