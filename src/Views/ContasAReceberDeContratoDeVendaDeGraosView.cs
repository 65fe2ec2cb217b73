/*
 * Shows a contract's receivables in a read-only modal grid and lets the user edit or delete the
 * selected row. The constructor builds the controls and then creates the view model with the
 * contract id. On Load, the grid source, the title binding and the button permissions are applied
 * in that order. Toolbar clicks and the F2 and Delete keys both pass the selected row index to the
 * view model. EditaContaAReceber opens a ContaAReceberView dialog and reports whether it closed
 * with OK.
 */
using Domain.entity;
using Facilities.classes;
using GRBase.generico;
using GRFinanceiro.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace GarraNo.Views
{
    public class ContasAReceberDeContratoDeVendaDeGraosView : GenericFormModal, IContasAReceberDeContratoDeVendaDeGraosView
    {
        private readonly ContasAReceberDeContratoDeVendaDeGraosViewModel viewModel;
        private IContainer components;
        private ToolStrip toolBar;
        private ToolStripButton btAlterar;
        private ToolStripButton btExcluir;
        private BindingSource bindingSource;
        private ToolTip tooltip;
        private DataGridView grid;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn dataVencimentoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn tipoDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn NumeroDocumento;
        private DataGridViewTextBoxColumn NumeroParcela;
        private DataGridViewTextBoxColumn ValorPrincipal;

        public ContasAReceberDeContratoDeVendaDeGraosView(int idContrato)
        {
            InitializeComponent();
            viewModel = new ContasAReceberDeContratoDeVendaDeGraosViewModel(this, idContrato);
            // The designer title holds a {0} placeholder, so this must follow InitializeComponent;
            // contract 15 gives "044 - Previsões financeiras do contrato 15".
            Text = string.Format(Text, idContrato);
        }

        public override void AtribuiDataSources()
        {
            // Replaces the designer's bindingSource with the view model's list.
            grid.DataSource = viewModel.ContasAReceber;
        }

        public override void AtribuiDataBindings()
        {
            DataBindings.Add("Text", viewModel, "Titulo");
        }

        public override void AtribuiPermissoes()
        {
            btAlterar.Enabled = viewModel.IsAlteracaoPermitida;
            btExcluir.Enabled = viewModel.IsExclusaoPermitida;
        }

        public bool EditaContaAReceber(ContaAReceber contaAReceber, bool isModoConsulta)
        {
            var view = new ContaAReceberView(contaAReceber, isModoConsulta);
            view.ShowDialog();
            
            // The result is read before Dispose releases the dialog.
            var salva = view.DialogResult == DialogResult.OK;
            view.Dispose();
            
            return salva;
        }

        private void view_Load(object sender, EventArgs e)
        {
            AtribuiDataSources();
            AtribuiDataBindings();
            AtribuiPermissoes();
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // KeyPreview lets the form see keys first, and Delete acts only while the grid has
                // focus, so Delete typed elsewhere is left alone. The click handlers are called
                // directly with null event args.
                case Keys.Delete when grid.Focused && btExcluir.Visible:
                    btExcluir_Click(btExcluir, null);
                    break;
                case Keys.Escape:
                    Close();
                    break;
                case Keys.F2 when btAlterar.Visible:
                    btAlterar_Click(btAlterar, null);
                    break;
            }
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Skips header cells (index -1) and every row but the last: with 5 rows, only row 4 is
            // drawn bold.
            if (e.RowIndex < 0 || e.RowIndex < grid.RowCount - 1)
                return;

            e.CellStyle.Font = Fontes.Bold;
        }

        private void btAlterar_Click(object sender, EventArgs e)
        {
            viewModel.Altera(DataGridFacilities.SelectedIndex(grid));
        }

        private void btExcluir_Click(object sender, EventArgs e)
        {
            viewModel.Exclui(DataGridFacilities.SelectedIndex(grid));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            var resources = new ComponentResourceManager(typeof(ContasAReceberDeContratoDeVendaDeGraosView));
            var columnHeadersStyle = new DataGridViewCellStyle();
            var defaultCellStyle = new DataGridViewCellStyle();
            var rowHeadersStyle = new DataGridViewCellStyle();
            var idStyle = new DataGridViewCellStyle();
            var dataVencimentoStyle = new DataGridViewCellStyle();
            var tipoStyle = new DataGridViewCellStyle();
            var numeroDocumentoStyle = new DataGridViewCellStyle();
            var numeroParcelaStyle = new DataGridViewCellStyle();
            var valorPrincipalStyle = new DataGridViewCellStyle();
            toolBar = new ToolStrip();
            btAlterar = new ToolStripButton();
            btExcluir = new ToolStripButton();
            bindingSource = new BindingSource(components);
            tooltip = new ToolTip(components);
            grid = new DataGridView();
            Id = new DataGridViewTextBoxColumn();
            dataVencimentoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            tipoDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            NumeroDocumento = new DataGridViewTextBoxColumn();
            NumeroParcela = new DataGridViewTextBoxColumn();
            ValorPrincipal = new DataGridViewTextBoxColumn();
            toolBar.SuspendLayout();
            ((ISupportInitialize)bindingSource).BeginInit();
            ((ISupportInitialize)grid).BeginInit();
            SuspendLayout();
            // 
            // toolBar
            // 
            toolBar.BackColor = Color.LightSteelBlue;
            toolBar.GripStyle = ToolStripGripStyle.Hidden;
            toolBar.ImageScalingSize = new Size(20, 20);
            toolBar.Items.AddRange(new ToolStripItem[] { btAlterar, btExcluir });
            toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolBar.Location = new Point(0, 0);
            toolBar.MinimumSize = new Size(0, 50);
            toolBar.Name = "toolBar";
            toolBar.Padding = new Padding(4);
            toolBar.RenderMode = ToolStripRenderMode.System;
            toolBar.RightToLeft = RightToLeft.No;
            toolBar.Size = new Size(817, 50);
            toolBar.TabIndex = 1;
            toolBar.TabStop = true;
            // 
            // btAlterar
            // 
            btAlterar.Font = new Font("Segoe UI", 8.25F);
            btAlterar.Image = (Image)resources.GetObject("btAlterar.Image");
            btAlterar.ImageScaling = ToolStripItemImageScaling.None;
            btAlterar.ImageTransparentColor = Color.Magenta;
            btAlterar.Margin = new Padding(0, 1, 4, 0);
            btAlterar.Name = "btAlterar";
            btAlterar.Size = new Size(45, 41);
            btAlterar.Text = "Alterar";
            btAlterar.TextImageRelation = TextImageRelation.ImageAboveText;
            btAlterar.ToolTipText = "Alterar (F2)";
            btAlterar.Click += btAlterar_Click;
            // 
            // btExcluir
            // 
            btExcluir.Font = new Font("Segoe UI", 8.25F);
            btExcluir.Image = (Image)resources.GetObject("btExcluir.Image");
            btExcluir.ImageScaling = ToolStripItemImageScaling.None;
            btExcluir.ImageTransparentColor = Color.Magenta;
            btExcluir.Margin = new Padding(0, 1, 4, 0);
            btExcluir.Name = "btExcluir";
            btExcluir.Size = new Size(44, 41);
            btExcluir.Text = "Excluir";
            btExcluir.TextImageRelation = TextImageRelation.ImageAboveText;
            btExcluir.ToolTipText = "Excluir (Del)";
            btExcluir.Click += btExcluir_Click;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(ContasAReceberDeContratoDeVendaDeGraosViewModel.ContaAReceberVM);
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.AutoGenerateColumns = false;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            columnHeadersStyle.BackColor = SystemColors.Control;
            columnHeadersStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            columnHeadersStyle.ForeColor = SystemColors.WindowText;
            columnHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            grid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(new DataGridViewColumn[] { Id, dataVencimentoDataGridViewTextBoxColumn, tipoDataGridViewTextBoxColumn, NumeroDocumento, NumeroParcela, ValorPrincipal });
            grid.DataSource = bindingSource;
            defaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            defaultCellStyle.BackColor = SystemColors.Window;
            defaultCellStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            defaultCellStyle.ForeColor = SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = SystemColors.MenuHighlight;
            defaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            defaultCellStyle.WrapMode = DataGridViewTriState.False;
            grid.DefaultCellStyle = defaultCellStyle;
            grid.Dock = DockStyle.Fill;
            grid.GridColor = SystemColors.ControlLight;
            grid.Location = new Point(0, 50);
            grid.MultiSelect = false;
            grid.Name = "grid";
            grid.ReadOnly = true;
            rowHeadersStyle.BackColor = SystemColors.Control;
            rowHeadersStyle.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            rowHeadersStyle.ForeColor = SystemColors.WindowText;
            rowHeadersStyle.SelectionBackColor = SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = SystemColors.HighlightText;
            rowHeadersStyle.WrapMode = DataGridViewTriState.True;
            grid.RowHeadersDefaultCellStyle = rowHeadersStyle;
            grid.RowHeadersVisible = false;
            grid.RowHeadersWidth = 51;
            grid.RowTemplate.Height = 18;
            grid.RowTemplate.ReadOnly = true;
            grid.ScrollBars = ScrollBars.Vertical;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.ShowEditingIcon = false;
            grid.Size = new Size(817, 212);
            grid.StandardTab = true;
            grid.TabIndex = 0;
            grid.CellPainting += grid_CellPainting;
            // 
            // Id
            // 
            Id.DataPropertyName = "Id";
            idStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Id.DefaultCellStyle = idStyle;
            Id.HeaderText = "Número";
            Id.MinimumWidth = 6;
            Id.Name = "Id";
            Id.ReadOnly = true;
            Id.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // dataVencimentoDataGridViewTextBoxColumn
            // 
            dataVencimentoDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            dataVencimentoDataGridViewTextBoxColumn.DataPropertyName = "DataVencimento";
            dataVencimentoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataVencimentoStyle.Format = "dd/MM/yyyy";
            dataVencimentoDataGridViewTextBoxColumn.DefaultCellStyle = dataVencimentoStyle;
            dataVencimentoDataGridViewTextBoxColumn.FillWeight = 65.98985F;
            dataVencimentoDataGridViewTextBoxColumn.HeaderText = "Vencimento";
            dataVencimentoDataGridViewTextBoxColumn.MinimumWidth = 90;
            dataVencimentoDataGridViewTextBoxColumn.Name = "dataVencimentoDataGridViewTextBoxColumn";
            dataVencimentoDataGridViewTextBoxColumn.ReadOnly = true;
            dataVencimentoDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            dataVencimentoDataGridViewTextBoxColumn.Width = 90;
            // 
            // tipoDataGridViewTextBoxColumn
            // 
            tipoDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            tipoDataGridViewTextBoxColumn.DataPropertyName = "Tipo";
            tipoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            tipoDataGridViewTextBoxColumn.DefaultCellStyle = tipoStyle;
            tipoDataGridViewTextBoxColumn.FillWeight = 65.98985F;
            tipoDataGridViewTextBoxColumn.HeaderText = "Tipo";
            tipoDataGridViewTextBoxColumn.MinimumWidth = 80;
            tipoDataGridViewTextBoxColumn.Name = "tipoDataGridViewTextBoxColumn";
            tipoDataGridViewTextBoxColumn.ReadOnly = true;
            tipoDataGridViewTextBoxColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NumeroDocumento
            // 
            NumeroDocumento.DataPropertyName = "NumeroDocumento";
            numeroDocumentoStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDocumento.DefaultCellStyle = numeroDocumentoStyle;
            NumeroDocumento.HeaderText = "Documento";
            NumeroDocumento.MinimumWidth = 6;
            NumeroDocumento.Name = "NumeroDocumento";
            NumeroDocumento.ReadOnly = true;
            NumeroDocumento.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NumeroParcela
            // 
            NumeroParcela.DataPropertyName = "NumeroParcela";
            numeroParcelaStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroParcela.DefaultCellStyle = numeroParcelaStyle;
            NumeroParcela.HeaderText = "Parcela";
            NumeroParcela.MinimumWidth = 6;
            NumeroParcela.Name = "NumeroParcela";
            NumeroParcela.ReadOnly = true;
            NumeroParcela.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // ValorPrincipal
            // 
            ValorPrincipal.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorPrincipal.DataPropertyName = "ValorPrincipal";
            valorPrincipalStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            valorPrincipalStyle.Format = "#,##0.00";
            valorPrincipalStyle.NullValue = null;
            ValorPrincipal.DefaultCellStyle = valorPrincipalStyle;
            ValorPrincipal.FillWeight = 65.98985F;
            ValorPrincipal.HeaderText = "Valor Total";
            ValorPrincipal.MinimumWidth = 6;
            ValorPrincipal.Name = "ValorPrincipal";
            ValorPrincipal.ReadOnly = true;
            ValorPrincipal.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorPrincipal.Width = 125;
            // 
            // ContasAReceberDeContratoDeVendaDeGraosView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(817, 262);
            Controls.Add(grid);
            Controls.Add(toolBar);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ContasAReceberDeContratoDeVendaDeGraosView";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "044 - Previsões financeiras do contrato {0}";
            Load += view_Load;
            KeyDown += view_KeyDown;
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            ((ISupportInitialize)bindingSource).EndInit();
            ((ISupportInitialize)grid).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
