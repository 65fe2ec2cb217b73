/*
 * Shows the view model's Inscricoes list in a read-only grid and hands every user action (include,
 * alter, delete, consult, refresh, sort) to an InscricoesEstaduaisViewModel, which owns the data
 * and the permission flags. The view builds that view model and passes itself in, so the view
 * model can call back EditaInscricao to open a modal editor and learn whether the user confirmed.
 * On load the grid is bound, the toolbar buttons are enabled from the permission flags and the
 * saved column preferences are applied. Keyboard shortcuts and double-click are routed into the
 * same click handlers the toolbar uses.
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
    public class InscricoesEstaduaisView : GenericFormChild, IInscricoesEstaduaisView
    {
        readonly InscricoesEstaduaisViewModel viewModel;

        public InscricoesEstaduaisView() : base()
        {
            InitializeComponent();
            // Built after InitializeComponent so the controls exist before the view model gets
            // this view as its IInscricoesEstaduaisView.
            viewModel = new InscricoesEstaduaisViewModel(this);
        }

        /// <summary>
        /// Replaces the designer's bindingSource with the view model's list; because
        /// AutoGenerateColumns is false, only the designer columns show, each filled by matching
        /// its DataPropertyName.
        /// </summary>
        public override void AtribuiDataSources() => grid.DataSource = viewModel.Inscricoes;

        /// <summary>
        /// These Enabled flags also decide what a double-click does in grid_CellDoubleClick.
        /// </summary>
        public override void AtribuiPermissoes()
        {
            btIncluir.Enabled = viewModel.IsInclusaoPermitida;
            btAlterar.Enabled = viewModel.IsAlteracaoPermitida;
            btExcluir.Enabled = viewModel.IsExclusaoPermitida;
        }

        /// <summary>
        /// Opens the editor modally and returns true only when it closes with OK; cancelling or
        /// closing the window gives false.
        /// </summary>
        public bool EditaInscricao(InscricaoEstadualDTO inscricao, bool isModoConsulta)
        {
            Form form = new InscricaoEstadualView(inscricao, isModoConsulta);
            form.ShowDialog();
            return form.DialogResult == DialogResult.OK;
        }

        #region EVENTOS
        private void view_Load(object sender, EventArgs e)
        {
            AtribuiDataSources();
            AtribuiPermissoes();
            DataGridFacilities.WrapColumnHeaders(grid);
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // Any modifier held (Ctrl, Shift, Alt) skips every shortcut, so Shift+Delete does
            // nothing here; KeyPreview lets the form see these keys before the focused control.
            if (e.Modifiers != Keys.None)
                return;

            switch (e.KeyCode)
            {
                case Keys.Insert:
                    // Handlers are called directly with null EventArgs, which none of them reads.
                    btIncluir_Click(btIncluir, null);
                    break;

                case Keys.F2:
                    btAlterar_Click(btAlterar, null);
                    break;

                case Keys.Delete:
                    // Delete only triggers exclusion while the grid has focus, so the key keeps
                    // its normal meaning elsewhere.
                    if (grid.Focused)
                        btExcluir_Click(btExcluir, null);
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
                var dialog = new FConfiguraImpressao();

                // Cancelling returns before the wait cursor is set; the finally block still resets
                // the cursor.
                if (dialog.ShowDialog() != DialogResult.OK)
                    return;

                showWaitCursor();
                // The paper size is passed as the combo's index, not its text.
                int paperSize = dialog.cbPapel.SelectedIndex;
                // Landscape only when the orientation text is exactly "Paisagem"; any other text
                // gives portrait.
                bool landscape = dialog.cbOrientacao.Text == "Paisagem";

                var builder = PdfUtility.PdfBuilder.Build(paperSize, grid, Text,
                                                          null, Presentation.Infra.Context
                                                          .Context.NomeDoAplicativo, landscape);

                PdfUtility.PdfViewer.View(FileWriter.Write(builder));
            }
            catch (Exception ex)
            {
                // Any failure during setup, build or viewing is reported to the user instead of
                // propagating.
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

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Every column is NotSortable, so the grid never sorts itself; the clicked column's
            // bound property name is sent to the view model to sort the data.
            viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-click edits when the user may alter, otherwise falls back to read-only
            // consultation.
            if (btAlterar.Enabled)
                btAlterar_Click(btAlterar, null);
            else
                btConsultar_Click(btConsultar, null);
        }

        private void btIncluir_Click(object sender, EventArgs e) => viewModel.Inclui();

        private void btAlterar_Click(object sender, EventArgs e)
        {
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
            // Uses the form's type name as the key, the same key view_Load passes to
            // AplicaPreferencias, so choices made here apply on the next load; the grid is redrawn
            // only when confirmed.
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
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn Numero;
        private DataGridViewTextBoxColumn NomeDaEmpresa;
        private DataGridViewTextBoxColumn Nome;
        private DataGridViewTextBoxColumn Endereco;
        private DataGridViewTextBoxColumn SerieNF;
        private DataGridViewTextBoxColumn MetodoNumeracao;
        private DataGridViewTextBoxColumn EmissaoNFeHabilitada;
        private DataGridViewTextBoxColumn AmbienteNFe;
        private DataGridViewTextBoxColumn ModoNFe;
        private DataGridViewTextBoxColumn ModoDeProcessamentoNFe;
        private DataGridViewTextBoxColumn SerieMDFe;
        private DataGridViewTextBoxColumn MetodoNumeracaoMDFe;
        private DataGridViewTextBoxColumn AmbienteMDFe;
        private DataGridViewTextBoxColumn Situacao;
        private DataGridViewTextBoxColumn PerfilEFD;
        private DataGridViewTextBoxColumn NomeDoContabilista;

        /// <summary>
        /// The components container owns bindingSource and imageList, so disposing it frees both
        /// before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid is read-only with full-row selection and no user resizing or row adding;
        /// bindingSource is typed to InscricaoVM so columns can bind at design time before
        /// AtribuiDataSources sets the real list.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            var headerStyle = new DataGridViewCellStyle();
            var gridCellStyle = new DataGridViewCellStyle();
            var resources = new ComponentResourceManager(typeof(InscricoesEstaduaisView));
            var idStyle = new DataGridViewCellStyle();
            var numeroStyle = new DataGridViewCellStyle();
            var nomeDaEmpresaStyle = new DataGridViewCellStyle();
            var nomeStyle = new DataGridViewCellStyle();
            var enderecoStyle = new DataGridViewCellStyle();
            var serieNFStyle = new DataGridViewCellStyle();
            var metodoNumeracaoStyle = new DataGridViewCellStyle();
            var emissaoNFeHabilitadaStyle = new DataGridViewCellStyle();
            var ambienteNFeStyle = new DataGridViewCellStyle();
            var modoNFeStyle = new DataGridViewCellStyle();
            var modoDeProcessamentoNFeStyle = new DataGridViewCellStyle();
            var serieMDFeStyle = new DataGridViewCellStyle();
            var metodoNumeracaoMDFeStyle = new DataGridViewCellStyle();
            var ambienteMDFeStyle = new DataGridViewCellStyle();
            var situacaoStyle = new DataGridViewCellStyle();
            var perfilEFDStyle = new DataGridViewCellStyle();
            var nomeDoContabilistaStyle = new DataGridViewCellStyle();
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
            Id = new DataGridViewTextBoxColumn();
            Numero = new DataGridViewTextBoxColumn();
            NomeDaEmpresa = new DataGridViewTextBoxColumn();
            Nome = new DataGridViewTextBoxColumn();
            Endereco = new DataGridViewTextBoxColumn();
            SerieNF = new DataGridViewTextBoxColumn();
            MetodoNumeracao = new DataGridViewTextBoxColumn();
            EmissaoNFeHabilitada = new DataGridViewTextBoxColumn();
            AmbienteNFe = new DataGridViewTextBoxColumn();
            ModoNFe = new DataGridViewTextBoxColumn();
            ModoDeProcessamentoNFe = new DataGridViewTextBoxColumn();
            SerieMDFe = new DataGridViewTextBoxColumn();
            MetodoNumeracaoMDFe = new DataGridViewTextBoxColumn();
            AmbienteMDFe = new DataGridViewTextBoxColumn();
            Situacao = new DataGridViewTextBoxColumn();
            PerfilEFD = new DataGridViewTextBoxColumn();
            NomeDoContabilista = new DataGridViewTextBoxColumn();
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
                Numero,
                NomeDaEmpresa,
                Nome,
                Endereco,
                SerieNF,
                MetodoNumeracao,
                EmissaoNFeHabilitada,
                AmbienteNFe,
                ModoNFe,
                ModoDeProcessamentoNFe,
                SerieMDFe,
                MetodoNumeracaoMDFe,
                AmbienteMDFe,
                Situacao,
                PerfilEFD,
                NomeDoContabilista});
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
            bindingSource.DataSource = typeof(InscricoesEstaduaisViewModel.InscricaoVM);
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
                btExportar});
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
            Id.Width = 23;
            // 
            // Numero
            // 
            Numero.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Numero.DataPropertyName = "Numero";
            numeroStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Numero.DefaultCellStyle = numeroStyle;
            Numero.HeaderText = "Número da Inscrição";
            Numero.MinimumWidth = 6;
            Numero.Name = "Numero";
            Numero.ReadOnly = true;
            Numero.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NomeDaEmpresa
            // 
            NomeDaEmpresa.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            nomeDaEmpresaStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDaEmpresa.DefaultCellStyle = nomeDaEmpresaStyle;
            NomeDaEmpresa.HeaderText = "Empresa";
            NomeDaEmpresa.MinimumWidth = 6;
            NomeDaEmpresa.Name = "NomeDaEmpresa";
            NomeDaEmpresa.ReadOnly = true;
            NomeDaEmpresa.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDaEmpresa.Width = 54;
            // 
            // Nome
            // 
            Nome.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Nome.DataPropertyName = "Nome";
            nomeStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Nome.DefaultCellStyle = nomeStyle;
            Nome.HeaderText = "Propriedade";
            Nome.MinimumWidth = 6;
            Nome.Name = "Nome";
            Nome.ReadOnly = true;
            Nome.SortMode = DataGridViewColumnSortMode.NotSortable;
            Nome.Width = 71;
            // 
            // Endereco
            // 
            Endereco.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Endereco.DataPropertyName = "Endereco";
            enderecoStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Endereco.DefaultCellStyle = enderecoStyle;
            Endereco.HeaderText = "Endereço";
            Endereco.MinimumWidth = 6;
            Endereco.Name = "Endereco";
            Endereco.ReadOnly = true;
            Endereco.SortMode = DataGridViewColumnSortMode.NotSortable;
            Endereco.Width = 58;
            // 
            // SerieNF
            // 
            SerieNF.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            SerieNF.DataPropertyName = "SerieNF";
            serieNFStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SerieNF.DefaultCellStyle = serieNFStyle;
            SerieNF.HeaderText = "Serie NF";
            SerieNF.MinimumWidth = 6;
            SerieNF.Name = "SerieNF";
            SerieNF.ReadOnly = true;
            SerieNF.SortMode = DataGridViewColumnSortMode.NotSortable;
            SerieNF.Width = 48;
            // 
            // MetodoNumeracao
            // 
            MetodoNumeracao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            MetodoNumeracao.DataPropertyName = "MetodoNumeracao";
            metodoNumeracaoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            MetodoNumeracao.DefaultCellStyle = metodoNumeracaoStyle;
            MetodoNumeracao.HeaderText = "Método_Numeração_NFs";
            MetodoNumeracao.MinimumWidth = 6;
            MetodoNumeracao.Name = "MetodoNumeracao";
            MetodoNumeracao.ReadOnly = true;
            MetodoNumeracao.SortMode = DataGridViewColumnSortMode.NotSortable;
            MetodoNumeracao.Width = 133;
            // 
            // EmissaoNFeHabilitada
            // 
            EmissaoNFeHabilitada.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            EmissaoNFeHabilitada.DataPropertyName = "EmissaoNFeHabilitada";
            emissaoNFeHabilitadaStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            EmissaoNFeHabilitada.DefaultCellStyle = emissaoNFeHabilitadaStyle;
            EmissaoNFeHabilitada.HeaderText = "Emissão NFe";
            EmissaoNFeHabilitada.MinimumWidth = 6;
            EmissaoNFeHabilitada.Name = "EmissaoNFeHabilitada";
            EmissaoNFeHabilitada.ReadOnly = true;
            EmissaoNFeHabilitada.SortMode = DataGridViewColumnSortMode.NotSortable;
            EmissaoNFeHabilitada.Width = 66;
            // 
            // AmbienteNFe
            // 
            AmbienteNFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AmbienteNFe.DataPropertyName = "AmbienteNFe";
            ambienteNFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AmbienteNFe.DefaultCellStyle = ambienteNFeStyle;
            AmbienteNFe.HeaderText = "Ambiente_NFe";
            AmbienteNFe.MinimumWidth = 6;
            AmbienteNFe.Name = "AmbienteNFe";
            AmbienteNFe.ReadOnly = true;
            AmbienteNFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            AmbienteNFe.Width = 83;
            // 
            // ModoNFe
            // 
            ModoNFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            ModoNFe.DataPropertyName = "ModoNFe";
            modoNFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ModoNFe.DefaultCellStyle = modoNFeStyle;
            ModoNFe.HeaderText = "Modo_Operação_NFe";
            ModoNFe.MinimumWidth = 6;
            ModoNFe.Name = "ModoNFe";
            ModoNFe.ReadOnly = true;
            ModoNFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            ModoNFe.Width = 117;
            // 
            // ModoDeProcessamentoNFe
            // 
            ModoDeProcessamentoNFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ModoDeProcessamentoNFe.DataPropertyName = "ModoDeProcessamentoNFe";
            modoDeProcessamentoNFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            ModoDeProcessamentoNFe.DefaultCellStyle = modoDeProcessamentoNFeStyle;
            ModoDeProcessamentoNFe.HeaderText = "Modo_Processamento_NFe";
            ModoDeProcessamentoNFe.Name = "ModoDeProcessamentoNFe";
            ModoDeProcessamentoNFe.ReadOnly = true;
            ModoDeProcessamentoNFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // SerieMDFe
            // 
            SerieMDFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            SerieMDFe.DataPropertyName = "SerieMDFe";
            serieMDFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SerieMDFe.DefaultCellStyle = serieMDFeStyle;
            SerieMDFe.HeaderText = "Série MDFe";
            SerieMDFe.MinimumWidth = 6;
            SerieMDFe.Name = "SerieMDFe";
            SerieMDFe.ReadOnly = true;
            SerieMDFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            SerieMDFe.Width = 60;
            // 
            // MetodoNumeracaoMDFe
            // 
            MetodoNumeracaoMDFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            MetodoNumeracaoMDFe.DataPropertyName = "MetodoNumeracaoMDFe";
            metodoNumeracaoMDFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            MetodoNumeracaoMDFe.DefaultCellStyle = metodoNumeracaoMDFeStyle;
            MetodoNumeracaoMDFe.HeaderText = "Método_Numeração_MDFe";
            MetodoNumeracaoMDFe.MinimumWidth = 6;
            MetodoNumeracaoMDFe.Name = "MetodoNumeracaoMDFe";
            MetodoNumeracaoMDFe.ReadOnly = true;
            MetodoNumeracaoMDFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            MetodoNumeracaoMDFe.Width = 142;
            // 
            // AmbienteMDFe
            // 
            AmbienteMDFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AmbienteMDFe.DataPropertyName = "AmbienteMDFe";
            ambienteMDFeStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AmbienteMDFe.DefaultCellStyle = ambienteMDFeStyle;
            AmbienteMDFe.HeaderText = "Ambiente_MDFe";
            AmbienteMDFe.MinimumWidth = 6;
            AmbienteMDFe.Name = "AmbienteMDFe";
            AmbienteMDFe.ReadOnly = true;
            AmbienteMDFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            AmbienteMDFe.Width = 91;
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
            Situacao.Width = 54;
            // 
            // PerfilEFD
            // 
            PerfilEFD.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PerfilEFD.DataPropertyName = "PerfilEFD";
            perfilEFDStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            PerfilEFD.DefaultCellStyle = perfilEFDStyle;
            PerfilEFD.HeaderText = "Perfil_EFD";
            PerfilEFD.MinimumWidth = 6;
            PerfilEFD.Name = "PerfilEFD";
            PerfilEFD.ReadOnly = true;
            PerfilEFD.SortMode = DataGridViewColumnSortMode.NotSortable;
            PerfilEFD.Width = 80;
            // 
            // NomeDoContabilista
            // 
            NomeDoContabilista.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDoContabilista.DataPropertyName = "NomeDoContabilista";
            nomeDoContabilistaStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDoContabilista.DefaultCellStyle = nomeDoContabilistaStyle;
            NomeDoContabilista.HeaderText = "Contabilista";
            NomeDoContabilista.MinimumWidth = 6;
            NomeDoContabilista.Name = "NomeDoContabilista";
            NomeDoContabilista.ReadOnly = true;
            NomeDoContabilista.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDoContabilista.Width = 69;
            // 
            // InscricoesEstaduaisView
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
            Name = "InscricoesEstaduaisView";
            ShowInTaskbar = false;
            Text = "136 - Inscrições estaduais";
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
