using System.ComponentModel;
using System.Windows.Forms;

namespace GarraNo.Views
{
    partial class ConfirmacoesDeEntregaView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfirmacoesDeEntregaView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle25 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle26 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle27 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle28 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle29 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle30 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle31 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle32 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.btAlterar = new System.Windows.Forms.ToolStripButton();
            this.btConfirmarEntrega = new System.Windows.Forms.ToolStripButton();
            this.btGerarFatura = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btFiltrar = new System.Windows.Forms.ToolStripDropDownButton();
            this.btAtualizar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btExportar = new System.Windows.Forms.ToolStripDropDownButton();
            this.miExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.miExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btMaisAcoes = new System.Windows.Forms.ToolStripDropDownButton();
            this.miDispensarConfirmacao = new System.Windows.Forms.ToolStripMenuItem();
            this.miConsultarLog = new System.Windows.Forms.ToolStripMenuItem();
            this.miSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
            this.grid = new System.Windows.Forms.DataGridView();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelFiltros = new System.Windows.Forms.FlowLayoutPanel();
            this.filtroDePeriodo = new GRBase.components.FilterButton();
            this.filtroDeEmpresas = new GRBase.components.FilterButton();
            this.filtroDeInscricoesEstaduais = new GRBase.components.FilterButton();
            this.filtroDeClientes = new GRBase.components.FilterButton();
            this.btAdicionarFiltro = new System.Windows.Forms.Button();
            this.panelBotoesDoFiltro = new System.Windows.Forms.FlowLayoutPanel();
            this.btAplicarFiltro = new System.Windows.Forms.Button();
            this.btCancelarFiltro = new System.Windows.Forms.Button();
            this.tbLocalizar = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ofArquivo = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.timer = new System.Windows.Forms.Timer(this.components);
            this.mnFiltros = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miPeriodo = new System.Windows.Forms.ToolStripMenuItem();
            this.miEmpresas = new System.Windows.Forms.ToolStripMenuItem();
            this.miInscricoesEstaduais = new System.Windows.Forms.ToolStripMenuItem();
            this.miClientes = new System.Windows.Forms.ToolStripMenuItem();
            this.DataDeSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroNotaFiscal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SerieNotaFiscal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IdFatura = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaEmpresa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDaInscricaoEstadual = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaNaturezaDaOperacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoItemDeEstoque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AbreviaturaDaUnidadeDeMedida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CnpjCpfDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoContrato = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoContratoDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CriterioPesoEClassificacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PlacaDoVeiculo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoLocalDeArmazenagem = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeBrutaSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeDescontosSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeLiquidaSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrecoUnitarioSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorLiquidoSaida = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsDispensaConfirmacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDaConfirmacaoDeEntrega = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeBrutaConfirmada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeDescontosConfirmada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.QuantidadeLiquidaConfirmada = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.PrecoUnitarioConfirmado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorLiquidoConfirmado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiferencaQuantidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DiferencaValor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelFiltros.SuspendLayout();
            this.panelBotoesDoFiltro.SuspendLayout();
            this.mnFiltros.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar
            // 
            this.toolBar.AutoSize = false;
            this.toolBar.BackColor = System.Drawing.Color.LightSteelBlue;
            this.toolBar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btAlterar,
            this.btConfirmarEntrega,
            this.btGerarFatura,
            this.toolStripSeparator1,
            this.btFiltrar,
            this.btAtualizar,
            this.toolStripSeparator2,
            this.btExportar,
            this.toolStripSeparator3,
            this.btMaisAcoes});
            this.toolBar.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolBar.Location = new System.Drawing.Point(0, 0);
            this.toolBar.MinimumSize = new System.Drawing.Size(0, 50);
            this.toolBar.Name = "toolBar";
            this.toolBar.Padding = new System.Windows.Forms.Padding(4);
            this.toolBar.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolBar.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.toolBar.Size = new System.Drawing.Size(1184, 50);
            this.toolBar.TabIndex = 9;
            this.toolBar.TabStop = true;
            // 
            // btAlterar
            // 
            this.btAlterar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAlterar.Image = global::GarraNo.Properties.Resources.page_white_edit;
            this.btAlterar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAlterar.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btAlterar.Name = "btAlterar";
            this.btAlterar.Size = new System.Drawing.Size(73, 42);
            this.btAlterar.Text = "Alterar Nota";
            this.btAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAlterar.ToolTipText = "Alterar nota fiscal de saída (F2)";
            this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
            // 
            // btConfirmarEntrega
            // 
            this.btConfirmarEntrega.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btConfirmarEntrega.Image = global::GarraNo.Properties.Resources.accepted;
            this.btConfirmarEntrega.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btConfirmarEntrega.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btConfirmarEntrega.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btConfirmarEntrega.Name = "btConfirmarEntrega";
            this.btConfirmarEntrega.Size = new System.Drawing.Size(105, 42);
            this.btConfirmarEntrega.Text = "Confirmar Entrega";
            this.btConfirmarEntrega.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btConfirmarEntrega.ToolTipText = "Confirmar entrega (F3)";
            this.btConfirmarEntrega.Click += new System.EventHandler(this.btConfirmarEntrega_Click);
            // 
            // btGerarFatura
            // 
            this.btGerarFatura.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btGerarFatura.Image = global::GarraNo.Properties.Resources.page_white_gear;
            this.btGerarFatura.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btGerarFatura.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btGerarFatura.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btGerarFatura.Name = "btGerarFatura";
            this.btGerarFatura.Size = new System.Drawing.Size(48, 42);
            this.btGerarFatura.Text = "Faturar";
            this.btGerarFatura.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btGerarFatura.Click += new System.EventHandler(this.btGerarFatura_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // btFiltrar
            // 
            this.btFiltrar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btFiltrar.Image = ((System.Drawing.Image)(resources.GetObject("btFiltrar.Image")));
            this.btFiltrar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btFiltrar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFiltrar.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btFiltrar.Name = "btFiltrar";
            this.btFiltrar.Size = new System.Drawing.Size(50, 42);
            this.btFiltrar.Text = "Filtrar";
            this.btFiltrar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btFiltrar.ToolTipText = "Filtrar";
            this.btFiltrar.DropDownOpening += new System.EventHandler(this.btFiltrar_DropDownOpening);
            this.btFiltrar.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.btFiltrar_DropDownItemClicked);
            // 
            // btAtualizar
            // 
            this.btAtualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btAtualizar.Image = ((System.Drawing.Image)(resources.GetObject("btAtualizar.Image")));
            this.btAtualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAtualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAtualizar.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btAtualizar.Name = "btAtualizar";
            this.btAtualizar.Size = new System.Drawing.Size(56, 42);
            this.btAtualizar.Text = "Atualizar";
            this.btAtualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAtualizar.ToolTipText = "Atualizar (F5)";
            this.btAtualizar.Click += new System.EventHandler(this.btAtualizar_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 42);
            // 
            // btExportar
            // 
            this.btExportar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miExportarParaExcel,
            this.miExportarParaPdf});
            this.btExportar.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btExportar.Image = global::GarraNo.Properties.Resources.baseline_get_app_black_18dp;
            this.btExportar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btExportar.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btExportar.Name = "btExportar";
            this.btExportar.Size = new System.Drawing.Size(63, 42);
            this.btExportar.Text = "Exportar";
            this.btExportar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // miExportarParaExcel
            // 
            this.miExportarParaExcel.Image = global::GarraNo.Properties.Resources.page_white_excel;
            this.miExportarParaExcel.Name = "miExportarParaExcel";
            this.miExportarParaExcel.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.miExportarParaExcel.Size = new System.Drawing.Size(118, 22);
            this.miExportarParaExcel.Text = "Excel";
            this.miExportarParaExcel.Click += new System.EventHandler(this.miExportarParaExcel_Click);
            // 
            // miExportarParaPdf
            // 
            this.miExportarParaPdf.Image = global::GarraNo.Properties.Resources.page_white_acrobat;
            this.miExportarParaPdf.Name = "miExportarParaPdf";
            this.miExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.miExportarParaPdf.Size = new System.Drawing.Size(118, 22);
            this.miExportarParaPdf.Text = "Pdf";
            this.miExportarParaPdf.Click += new System.EventHandler(this.miExportarParaPdf_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
            // 
            // btMaisAcoes
            // 
            this.btMaisAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDispensarConfirmacao,
            this.miConsultarLog,
            this.miSelecionarColunas});
            this.btMaisAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btMaisAcoes.Image = global::GarraNo.Properties.Resources.baseline_menu_black_18dp;
            this.btMaisAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btMaisAcoes.Margin = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.btMaisAcoes.Name = "btMaisAcoes";
            this.btMaisAcoes.Size = new System.Drawing.Size(77, 42);
            this.btMaisAcoes.Text = "Mais Ações";
            this.btMaisAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // miDispensarConfirmacao
            // 
            this.miDispensarConfirmacao.Image = global::GarraNo.Properties.Resources.hand;
            this.miDispensarConfirmacao.Name = "miDispensarConfirmacao";
            this.miDispensarConfirmacao.Size = new System.Drawing.Size(191, 22);
            this.miDispensarConfirmacao.Text = "Dispensar confirmação";
            this.miDispensarConfirmacao.Click += new System.EventHandler(this.miDispensarConfirmacao_Click);
            // 
            // miConsultarLog
            // 
            this.miConsultarLog.Image = global::GarraNo.Properties.Resources.script;
            this.miConsultarLog.Name = "miConsultarLog";
            this.miConsultarLog.Size = new System.Drawing.Size(191, 22);
            this.miConsultarLog.Text = "Consultar log...";
            this.miConsultarLog.Click += new System.EventHandler(this.miConsultarLog_Click);
            // 
            // miSelecionarColunas
            // 
            this.miSelecionarColunas.Image = global::GarraNo.Properties.Resources.text_align_justify;
            this.miSelecionarColunas.Name = "miSelecionarColunas";
            this.miSelecionarColunas.Size = new System.Drawing.Size(191, 22);
            this.miSelecionarColunas.Text = "Selecionar colunas...";
            this.miSelecionarColunas.Click += new System.EventHandler(this.miSelecionarColunas_Click);
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToOrderColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.BackgroundColor = System.Drawing.SystemColors.Window;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataDeSaida,
            this.NumeroNotaFiscal,
            this.SerieNotaFiscal,
            this.IdFatura,
            this.NomeDaEmpresa,
            this.NumeroDaInscricaoEstadual,
            this.NomeDaNaturezaDaOperacao,
            this.NomeDoItemDeEstoque,
            this.AbreviaturaDaUnidadeDeMedida,
            this.NomeDoCliente,
            this.CnpjCpfDoCliente,
            this.NumeroDoContrato,
            this.NumeroDoContratoDoCliente,
            this.CriterioPesoEClassificacao,
            this.PlacaDoVeiculo,
            this.NomeDoLocalDeArmazenagem,
            this.QuantidadeBrutaSaida,
            this.QuantidadeDescontosSaida,
            this.QuantidadeLiquidaSaida,
            this.PrecoUnitarioSaida,
            this.ValorLiquidoSaida,
            this.IsDispensaConfirmacao,
            this.DataDaConfirmacaoDeEntrega,
            this.QuantidadeBrutaConfirmada,
            this.QuantidadeDescontosConfirmada,
            this.QuantidadeLiquidaConfirmada,
            this.PrecoUnitarioConfirmado,
            this.ValorLiquidoConfirmado,
            this.DiferencaQuantidade,
            this.DiferencaValor});
            this.grid.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.EnableHeadersVisualStyles = false;
            this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.grid.Location = new System.Drawing.Point(4, 41);
            this.grid.Margin = new System.Windows.Forms.Padding(4);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.RowTemplate.Height = 18;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellToolTips = false;
            this.grid.ShowEditingIcon = false;
            this.grid.Size = new System.Drawing.Size(1176, 381);
            this.grid.StandardTab = true;
            this.grid.TabIndex = 11;
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grid_CellPainting);
            this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(GarraNo.ViewModels.ConfirmacoesDeEntregaViewModel.ConfirmacaoVM);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "filter.png");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panelFiltros, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.grid, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 50);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1184, 414);
            this.tableLayoutPanel1.TabIndex = 12;
            // 
            // panelFiltros
            // 
            this.panelFiltros.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelFiltros.AutoSize = true;
            this.panelFiltros.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelFiltros.Controls.Add(this.filtroDePeriodo);
            this.panelFiltros.Controls.Add(this.filtroDeEmpresas);
            this.panelFiltros.Controls.Add(this.filtroDeInscricoesEstaduais);
            this.panelFiltros.Controls.Add(this.filtroDeClientes);
            this.panelFiltros.Controls.Add(this.btAdicionarFiltro);
            this.panelFiltros.Controls.Add(this.panelBotoesDoFiltro);
            this.panelFiltros.Location = new System.Drawing.Point(0, 0);
            this.panelFiltros.Margin = new System.Windows.Forms.Padding(0);
            this.panelFiltros.Name = "panelFiltros";
            this.panelFiltros.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panelFiltros.Size = new System.Drawing.Size(1184, 37);
            this.panelFiltros.TabIndex = 13;
            // 
            // filtroDePeriodo
            // 
            this.filtroDePeriodo.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.filtroDePeriodo.AutoSize = true;
            this.filtroDePeriodo.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filtroDePeriodo.Location = new System.Drawing.Point(4, 3);
            this.filtroDePeriodo.Margin = new System.Windows.Forms.Padding(0);
            this.filtroDePeriodo.Name = "filtroDePeriodo";
            this.filtroDePeriodo.Size = new System.Drawing.Size(73, 30);
            this.filtroDePeriodo.TabIndex = 11;
            this.filtroDePeriodo.TextClick += new GRBase.components.FilterButton.TextClickHandler(this.filtroDePeriodo_TextClick);
            // 
            // filtroDeEmpresas
            // 
            this.filtroDeEmpresas.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.filtroDeEmpresas.AutoSize = true;
            this.filtroDeEmpresas.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filtroDeEmpresas.Location = new System.Drawing.Point(77, 3);
            this.filtroDeEmpresas.Margin = new System.Windows.Forms.Padding(0);
            this.filtroDeEmpresas.Name = "filtroDeEmpresas";
            this.filtroDeEmpresas.Size = new System.Drawing.Size(73, 30);
            this.filtroDeEmpresas.TabIndex = 9;
            this.filtroDeEmpresas.TextClick += new GRBase.components.FilterButton.TextClickHandler(this.filtroDeEmpresas_TextClick);
            this.filtroDeEmpresas.CloseIconClick += new GRBase.components.FilterButton.CloseIconClickHandler(this.filtroDeEmpresas_CloseIconClick);
            // 
            // filtroDeInscricoesEstaduais
            // 
            this.filtroDeInscricoesEstaduais.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.filtroDeInscricoesEstaduais.AutoSize = true;
            this.filtroDeInscricoesEstaduais.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filtroDeInscricoesEstaduais.Location = new System.Drawing.Point(150, 3);
            this.filtroDeInscricoesEstaduais.Margin = new System.Windows.Forms.Padding(0);
            this.filtroDeInscricoesEstaduais.Name = "filtroDeInscricoesEstaduais";
            this.filtroDeInscricoesEstaduais.Size = new System.Drawing.Size(73, 30);
            this.filtroDeInscricoesEstaduais.TabIndex = 10;
            this.filtroDeInscricoesEstaduais.TextClick += new GRBase.components.FilterButton.TextClickHandler(this.filtroDeInscricoesEstaduais_TextClick);
            this.filtroDeInscricoesEstaduais.CloseIconClick += new GRBase.components.FilterButton.CloseIconClickHandler(this.filtroDeInscricoesEstaduais_CloseIconClick);
            // 
            // filtroDeClientes
            // 
            this.filtroDeClientes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.filtroDeClientes.AutoSize = true;
            this.filtroDeClientes.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filtroDeClientes.Location = new System.Drawing.Point(223, 3);
            this.filtroDeClientes.Margin = new System.Windows.Forms.Padding(0);
            this.filtroDeClientes.Name = "filtroDeClientes";
            this.filtroDeClientes.Size = new System.Drawing.Size(73, 30);
            this.filtroDeClientes.TabIndex = 13;
            this.filtroDeClientes.TextClick += new GRBase.components.FilterButton.TextClickHandler(this.filtroDeClientes_TextClick);
            this.filtroDeClientes.CloseIconClick += new GRBase.components.FilterButton.CloseIconClickHandler(this.filtroDeClientes_CloseIconClick);
            // 
            // btAdicionarFiltro
            // 
            this.btAdicionarFiltro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btAdicionarFiltro.AutoSize = true;
            this.btAdicionarFiltro.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAdicionarFiltro.FlatAppearance.BorderSize = 0;
            this.btAdicionarFiltro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAdicionarFiltro.Image = global::GarraNo.Properties.Resources.filter;
            this.btAdicionarFiltro.Location = new System.Drawing.Point(299, 7);
            this.btAdicionarFiltro.Name = "btAdicionarFiltro";
            this.btAdicionarFiltro.Size = new System.Drawing.Size(22, 22);
            this.btAdicionarFiltro.TabIndex = 1;
            this.btAdicionarFiltro.UseVisualStyleBackColor = true;
            this.btAdicionarFiltro.Click += new System.EventHandler(this.btAdicionarFiltro_Click);
            // 
            // panelBotoesDoFiltro
            // 
            this.panelBotoesDoFiltro.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.panelBotoesDoFiltro.AutoSize = true;
            this.panelBotoesDoFiltro.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelBotoesDoFiltro.Controls.Add(this.btAplicarFiltro);
            this.panelBotoesDoFiltro.Controls.Add(this.btCancelarFiltro);
            this.panelBotoesDoFiltro.Location = new System.Drawing.Point(324, 3);
            this.panelBotoesDoFiltro.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoesDoFiltro.Name = "panelBotoesDoFiltro";
            this.panelBotoesDoFiltro.Size = new System.Drawing.Size(101, 31);
            this.panelBotoesDoFiltro.TabIndex = 4;
            this.panelBotoesDoFiltro.WrapContents = false;
            // 
            // btAplicarFiltro
            // 
            this.btAplicarFiltro.AutoSize = true;
            this.btAplicarFiltro.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAplicarFiltro.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btAplicarFiltro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAplicarFiltro.ForeColor = System.Drawing.Color.White;
            this.btAplicarFiltro.Location = new System.Drawing.Point(3, 3);
            this.btAplicarFiltro.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.btAplicarFiltro.Name = "btAplicarFiltro";
            this.btAplicarFiltro.Size = new System.Drawing.Size(32, 25);
            this.btAplicarFiltro.TabIndex = 0;
            this.btAplicarFiltro.Text = "Ok";
            this.btAplicarFiltro.UseVisualStyleBackColor = false;
            this.btAplicarFiltro.Click += new System.EventHandler(this.btAplicarFiltro_Click);
            // 
            // btCancelarFiltro
            // 
            this.btCancelarFiltro.AutoSize = true;
            this.btCancelarFiltro.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btCancelarFiltro.BackColor = System.Drawing.SystemColors.MenuHighlight;
            this.btCancelarFiltro.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btCancelarFiltro.ForeColor = System.Drawing.Color.White;
            this.btCancelarFiltro.Location = new System.Drawing.Point(37, 3);
            this.btCancelarFiltro.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.btCancelarFiltro.Name = "btCancelarFiltro";
            this.btCancelarFiltro.Size = new System.Drawing.Size(61, 25);
            this.btCancelarFiltro.TabIndex = 1;
            this.btCancelarFiltro.Text = "Cancelar";
            this.btCancelarFiltro.UseVisualStyleBackColor = false;
            this.btCancelarFiltro.Click += new System.EventHandler(this.btCancelarFiltro_Click);
            // 
            // tbLocalizar
            // 
            this.tbLocalizar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tbLocalizar.Location = new System.Drawing.Point(977, 15);
            this.tbLocalizar.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.tbLocalizar.Name = "tbLocalizar";
            this.tbLocalizar.Size = new System.Drawing.Size(204, 21);
            this.tbLocalizar.TabIndex = 11;
            this.tbLocalizar.TextChanged += new System.EventHandler(this.tbLocalizar_TextChanged);
            this.tbLocalizar.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbLocalizar_KeyDown);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.LightSteelBlue;
            this.label4.Location = new System.Drawing.Point(925, 19);
            this.label4.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Localizar:";
            // 
            // ofArquivo
            // 
            this.ofArquivo.Filter = "Arquivos XML (.xml)|*.XML";
            // 
            // timer
            // 
            this.timer.Interval = 700;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // mnFiltros
            // 
            this.mnFiltros.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnFiltros.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miPeriodo,
            this.miEmpresas,
            this.miInscricoesEstaduais,
            this.miClientes});
            this.mnFiltros.Name = "mnAcoes";
            this.mnFiltros.Size = new System.Drawing.Size(179, 92);
            this.mnFiltros.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnFiltros_ItemClicked);
            // 
            // miPeriodo
            // 
            this.miPeriodo.Name = "miPeriodo";
            this.miPeriodo.Size = new System.Drawing.Size(178, 22);
            this.miPeriodo.Text = "Período";
            // 
            // miEmpresas
            // 
            this.miEmpresas.Name = "miEmpresas";
            this.miEmpresas.Size = new System.Drawing.Size(178, 22);
            this.miEmpresas.Text = "Empresas";
            // 
            // miInscricoesEstaduais
            // 
            this.miInscricoesEstaduais.Name = "miInscricoesEstaduais";
            this.miInscricoesEstaduais.Size = new System.Drawing.Size(178, 22);
            this.miInscricoesEstaduais.Text = "Inscrições estaduais";
            // 
            // miClientes
            // 
            this.miClientes.Name = "miClientes";
            this.miClientes.Size = new System.Drawing.Size(178, 22);
            this.miClientes.Text = "Destinatários";
            // 
            // DataDeSaida
            // 
            this.DataDeSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeSaida.DataPropertyName = "DataDeSaida";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "dd/MM/yyyy";
            dataGridViewCellStyle3.NullValue = null;
            this.DataDeSaida.DefaultCellStyle = dataGridViewCellStyle3;
            this.DataDeSaida.HeaderText = "Data_Saída";
            this.DataDeSaida.Name = "DataDeSaida";
            this.DataDeSaida.ReadOnly = true;
            this.DataDeSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDeSaida.Width = 80;
            // 
            // NumeroNotaFiscal
            // 
            this.NumeroNotaFiscal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroNotaFiscal.DataPropertyName = "NumeroNotaFiscal";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "#,###";
            dataGridViewCellStyle4.NullValue = null;
            this.NumeroNotaFiscal.DefaultCellStyle = dataGridViewCellStyle4;
            this.NumeroNotaFiscal.HeaderText = "NF Saída";
            this.NumeroNotaFiscal.Name = "NumeroNotaFiscal";
            this.NumeroNotaFiscal.ReadOnly = true;
            this.NumeroNotaFiscal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroNotaFiscal.Width = 54;
            // 
            // SerieNotaFiscal
            // 
            this.SerieNotaFiscal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.SerieNotaFiscal.DataPropertyName = "SerieNotaFiscal";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.SerieNotaFiscal.DefaultCellStyle = dataGridViewCellStyle5;
            this.SerieNotaFiscal.HeaderText = "Série";
            this.SerieNotaFiscal.Name = "SerieNotaFiscal";
            this.SerieNotaFiscal.ReadOnly = true;
            this.SerieNotaFiscal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.SerieNotaFiscal.Width = 36;
            // 
            // IdFatura
            // 
            this.IdFatura.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.IdFatura.DataPropertyName = "IdFatura";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "#";
            dataGridViewCellStyle6.NullValue = null;
            this.IdFatura.DefaultCellStyle = dataGridViewCellStyle6;
            this.IdFatura.HeaderText = "Fatura";
            this.IdFatura.Name = "IdFatura";
            this.IdFatura.ReadOnly = true;
            this.IdFatura.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IdFatura.Width = 70;
            // 
            // NomeDaEmpresa
            // 
            this.NomeDaEmpresa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle7;
            this.NomeDaEmpresa.HeaderText = "Emitente";
            this.NomeDaEmpresa.Name = "NomeDaEmpresa";
            this.NomeDaEmpresa.ReadOnly = true;
            this.NomeDaEmpresa.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaEmpresa.Width = 54;
            // 
            // NumeroDaInscricaoEstadual
            // 
            this.NumeroDaInscricaoEstadual.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroDaInscricaoEstadual.DataPropertyName = "NumeroDaInscricaoEstadual";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDaInscricaoEstadual.DefaultCellStyle = dataGridViewCellStyle8;
            this.NumeroDaInscricaoEstadual.HeaderText = "Inscrição Estadual";
            this.NumeroDaInscricaoEstadual.Name = "NumeroDaInscricaoEstadual";
            this.NumeroDaInscricaoEstadual.ReadOnly = true;
            this.NumeroDaInscricaoEstadual.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDaInscricaoEstadual.Width = 89;
            // 
            // NomeDaNaturezaDaOperacao
            // 
            this.NomeDaNaturezaDaOperacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaNaturezaDaOperacao.DataPropertyName = "NomeDaNaturezaDaOperacao";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaNaturezaDaOperacao.DefaultCellStyle = dataGridViewCellStyle9;
            this.NomeDaNaturezaDaOperacao.HeaderText = "Natureza da Operação";
            this.NomeDaNaturezaDaOperacao.Name = "NomeDaNaturezaDaOperacao";
            this.NomeDaNaturezaDaOperacao.ReadOnly = true;
            this.NomeDaNaturezaDaOperacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDaNaturezaDaOperacao.Width = 109;
            // 
            // NomeDoItemDeEstoque
            // 
            this.NomeDoItemDeEstoque.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoItemDeEstoque.DataPropertyName = "NomeDoItemDeEstoque";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoItemDeEstoque.DefaultCellStyle = dataGridViewCellStyle10;
            this.NomeDoItemDeEstoque.HeaderText = "Produto";
            this.NomeDoItemDeEstoque.Name = "NomeDoItemDeEstoque";
            this.NomeDoItemDeEstoque.ReadOnly = true;
            this.NomeDoItemDeEstoque.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoItemDeEstoque.Width = 50;
            // 
            // AbreviaturaDaUnidadeDeMedida
            // 
            this.AbreviaturaDaUnidadeDeMedida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.AbreviaturaDaUnidadeDeMedida.DataPropertyName = "AbreviaturaDaUnidadeDeMedida";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.AbreviaturaDaUnidadeDeMedida.DefaultCellStyle = dataGridViewCellStyle11;
            this.AbreviaturaDaUnidadeDeMedida.HeaderText = "Unidade";
            this.AbreviaturaDaUnidadeDeMedida.Name = "AbreviaturaDaUnidadeDeMedida";
            this.AbreviaturaDaUnidadeDeMedida.ReadOnly = true;
            this.AbreviaturaDaUnidadeDeMedida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.AbreviaturaDaUnidadeDeMedida.Width = 51;
            // 
            // NomeDoCliente
            // 
            this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle12;
            this.NomeDoCliente.HeaderText = "Destinatário";
            this.NomeDoCliente.Name = "NomeDoCliente";
            this.NomeDoCliente.ReadOnly = true;
            this.NomeDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoCliente.Width = 70;
            // 
            // CnpjCpfDoCliente
            // 
            this.CnpjCpfDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CnpjCpfDoCliente.DataPropertyName = "CnpjCpfDoCliente";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CnpjCpfDoCliente.DefaultCellStyle = dataGridViewCellStyle13;
            this.CnpjCpfDoCliente.HeaderText = "CNPJ/CPF";
            this.CnpjCpfDoCliente.Name = "CnpjCpfDoCliente";
            this.CnpjCpfDoCliente.ReadOnly = true;
            this.CnpjCpfDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CnpjCpfDoCliente.Width = 60;
            // 
            // NumeroDoContrato
            // 
            this.NumeroDoContrato.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroDoContrato.DataPropertyName = "NumeroDoContrato";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDoContrato.DefaultCellStyle = dataGridViewCellStyle14;
            this.NumeroDoContrato.HeaderText = "Contrato";
            this.NumeroDoContrato.Name = "NumeroDoContrato";
            this.NumeroDoContrato.ReadOnly = true;
            this.NumeroDoContrato.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoContrato.Width = 55;
            // 
            // NumeroDoContratoDoCliente
            // 
            this.NumeroDoContratoDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NumeroDoContratoDoCliente.DataPropertyName = "NumeroDoContratoDoCliente";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDoContratoDoCliente.DefaultCellStyle = dataGridViewCellStyle15;
            this.NumeroDoContratoDoCliente.HeaderText = "Contrato_do Cliente";
            this.NumeroDoContratoDoCliente.Name = "NumeroDoContratoDoCliente";
            this.NumeroDoContratoDoCliente.ReadOnly = true;
            this.NumeroDoContratoDoCliente.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NumeroDoContratoDoCliente.Width = 98;
            // 
            // CriterioPesoEClassificacao
            // 
            this.CriterioPesoEClassificacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.CriterioPesoEClassificacao.DataPropertyName = "CriterioPesoEClassificacao";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.CriterioPesoEClassificacao.DefaultCellStyle = dataGridViewCellStyle16;
            this.CriterioPesoEClassificacao.HeaderText = "Peso e_Classificação";
            this.CriterioPesoEClassificacao.Name = "CriterioPesoEClassificacao";
            this.CriterioPesoEClassificacao.ReadOnly = true;
            this.CriterioPesoEClassificacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PlacaDoVeiculo
            // 
            this.PlacaDoVeiculo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PlacaDoVeiculo.DataPropertyName = "PlacaDoVeiculo";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.PlacaDoVeiculo.DefaultCellStyle = dataGridViewCellStyle17;
            this.PlacaDoVeiculo.HeaderText = "Placa_Veiculo";
            this.PlacaDoVeiculo.Name = "PlacaDoVeiculo";
            this.PlacaDoVeiculo.ReadOnly = true;
            this.PlacaDoVeiculo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PlacaDoVeiculo.Width = 76;
            // 
            // NomeDoLocalDeArmazenagem
            // 
            this.NomeDoLocalDeArmazenagem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoLocalDeArmazenagem.DataPropertyName = "NomeDoLocalDeArmazenagem";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoLocalDeArmazenagem.DefaultCellStyle = dataGridViewCellStyle18;
            this.NomeDoLocalDeArmazenagem.HeaderText = "Armazém de Origem";
            this.NomeDoLocalDeArmazenagem.Name = "NomeDoLocalDeArmazenagem";
            this.NomeDoLocalDeArmazenagem.ReadOnly = true;
            this.NomeDoLocalDeArmazenagem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.NomeDoLocalDeArmazenagem.Width = 67;
            // 
            // QuantidadeBrutaSaida
            // 
            this.QuantidadeBrutaSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.QuantidadeBrutaSaida.DataPropertyName = "QuantidadeBrutaSaida";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "#,##0.00#";
            this.QuantidadeBrutaSaida.DefaultCellStyle = dataGridViewCellStyle19;
            this.QuantidadeBrutaSaida.HeaderText = "Quantidade_Bruta_Saída";
            this.QuantidadeBrutaSaida.Name = "QuantidadeBrutaSaida";
            this.QuantidadeBrutaSaida.ReadOnly = true;
            this.QuantidadeBrutaSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // QuantidadeDescontosSaida
            // 
            this.QuantidadeDescontosSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.QuantidadeDescontosSaida.DataPropertyName = "QuantidadeDescontosSaida";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "#,##0.00#";
            this.QuantidadeDescontosSaida.DefaultCellStyle = dataGridViewCellStyle20;
            this.QuantidadeDescontosSaida.HeaderText = "Descontos_Saída";
            this.QuantidadeDescontosSaida.Name = "QuantidadeDescontosSaida";
            this.QuantidadeDescontosSaida.ReadOnly = true;
            this.QuantidadeDescontosSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // QuantidadeLiquidaSaida
            // 
            this.QuantidadeLiquidaSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.QuantidadeLiquidaSaida.DataPropertyName = "QuantidadeLiquidaSaida";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle21.Format = "#,##0.00#";
            this.QuantidadeLiquidaSaida.DefaultCellStyle = dataGridViewCellStyle21;
            this.QuantidadeLiquidaSaida.HeaderText = "Quantidade_Líquida_Saída";
            this.QuantidadeLiquidaSaida.Name = "QuantidadeLiquidaSaida";
            this.QuantidadeLiquidaSaida.ReadOnly = true;
            this.QuantidadeLiquidaSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // PrecoUnitarioSaida
            // 
            this.PrecoUnitarioSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PrecoUnitarioSaida.DataPropertyName = "PrecoUnitarioSaida";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle22.Format = "#,##0.00########";
            this.PrecoUnitarioSaida.DefaultCellStyle = dataGridViewCellStyle22;
            this.PrecoUnitarioSaida.HeaderText = "Preço_Unitário_Saída";
            this.PrecoUnitarioSaida.Name = "PrecoUnitarioSaida";
            this.PrecoUnitarioSaida.ReadOnly = true;
            this.PrecoUnitarioSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ValorLiquidoSaida
            // 
            this.ValorLiquidoSaida.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorLiquidoSaida.DataPropertyName = "ValorLiquidoSaida";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "#,##0.00";
            dataGridViewCellStyle23.NullValue = null;
            this.ValorLiquidoSaida.DefaultCellStyle = dataGridViewCellStyle23;
            this.ValorLiquidoSaida.HeaderText = "Valor_Líquido_Saída";
            this.ValorLiquidoSaida.Name = "ValorLiquidoSaida";
            this.ValorLiquidoSaida.ReadOnly = true;
            this.ValorLiquidoSaida.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // IsDispensaConfirmacao
            // 
            this.IsDispensaConfirmacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.IsDispensaConfirmacao.DataPropertyName = "IsDispensaConfirmacao";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.IsDispensaConfirmacao.DefaultCellStyle = dataGridViewCellStyle24;
            this.IsDispensaConfirmacao.HeaderText = "Dispensa_Confirmação";
            this.IsDispensaConfirmacao.Name = "IsDispensaConfirmacao";
            this.IsDispensaConfirmacao.ReadOnly = true;
            this.IsDispensaConfirmacao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.IsDispensaConfirmacao.Width = 121;
            // 
            // DataDaConfirmacaoDeEntrega
            // 
            this.DataDaConfirmacaoDeEntrega.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDaConfirmacaoDeEntrega.DataPropertyName = "DataDaConfirmacaoDeEntrega";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle25.Format = "dd/MM/yyyy";
            dataGridViewCellStyle25.NullValue = null;
            this.DataDaConfirmacaoDeEntrega.DefaultCellStyle = dataGridViewCellStyle25;
            this.DataDaConfirmacaoDeEntrega.HeaderText = "Data_Confirmação";
            this.DataDaConfirmacaoDeEntrega.Name = "DataDaConfirmacaoDeEntrega";
            this.DataDaConfirmacaoDeEntrega.ReadOnly = true;
            this.DataDaConfirmacaoDeEntrega.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DataDaConfirmacaoDeEntrega.Width = 80;
            // 
            // QuantidadeBrutaConfirmada
            // 
            this.QuantidadeBrutaConfirmada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.QuantidadeBrutaConfirmada.DataPropertyName = "QuantidadeBrutaConfirmada";
            dataGridViewCellStyle26.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "#,##0.00#";
            this.QuantidadeBrutaConfirmada.DefaultCellStyle = dataGridViewCellStyle26;
            this.QuantidadeBrutaConfirmada.HeaderText = "Quantidade_Bruta_Confirmada";
            this.QuantidadeBrutaConfirmada.Name = "QuantidadeBrutaConfirmada";
            this.QuantidadeBrutaConfirmada.ReadOnly = true;
            this.QuantidadeBrutaConfirmada.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.QuantidadeBrutaConfirmada.Width = 161;
            // 
            // QuantidadeDescontosConfirmada
            // 
            this.QuantidadeDescontosConfirmada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.QuantidadeDescontosConfirmada.DataPropertyName = "QuantidadeDescontosConfirmada";
            dataGridViewCellStyle27.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "#,##0.00#";
            this.QuantidadeDescontosConfirmada.DefaultCellStyle = dataGridViewCellStyle27;
            this.QuantidadeDescontosConfirmada.HeaderText = "Descontos_Confirmados";
            this.QuantidadeDescontosConfirmada.Name = "QuantidadeDescontosConfirmada";
            this.QuantidadeDescontosConfirmada.ReadOnly = true;
            this.QuantidadeDescontosConfirmada.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.QuantidadeDescontosConfirmada.Width = 128;
            // 
            // QuantidadeLiquidaConfirmada
            // 
            this.QuantidadeLiquidaConfirmada.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.QuantidadeLiquidaConfirmada.DataPropertyName = "QuantidadeLiquidaConfirmada";
            dataGridViewCellStyle28.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle28.Format = "#,##0.00#";
            this.QuantidadeLiquidaConfirmada.DefaultCellStyle = dataGridViewCellStyle28;
            this.QuantidadeLiquidaConfirmada.HeaderText = "Quantidade_Líquida_Confirmada";
            this.QuantidadeLiquidaConfirmada.Name = "QuantidadeLiquidaConfirmada";
            this.QuantidadeLiquidaConfirmada.ReadOnly = true;
            this.QuantidadeLiquidaConfirmada.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.QuantidadeLiquidaConfirmada.Width = 168;
            // 
            // PrecoUnitarioConfirmado
            // 
            this.PrecoUnitarioConfirmado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.PrecoUnitarioConfirmado.DataPropertyName = "PrecoUnitarioConfirmado";
            dataGridViewCellStyle29.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle29.Format = "#,##0.00########";
            this.PrecoUnitarioConfirmado.DefaultCellStyle = dataGridViewCellStyle29;
            this.PrecoUnitarioConfirmado.HeaderText = "Preço_Unitário_Confirmado";
            this.PrecoUnitarioConfirmado.Name = "PrecoUnitarioConfirmado";
            this.PrecoUnitarioConfirmado.ReadOnly = true;
            this.PrecoUnitarioConfirmado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.PrecoUnitarioConfirmado.Width = 143;
            // 
            // ValorLiquidoConfirmado
            // 
            this.ValorLiquidoConfirmado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorLiquidoConfirmado.DataPropertyName = "ValorLiquidoConfirmado";
            dataGridViewCellStyle30.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle30.Format = "#,##0.00";
            dataGridViewCellStyle30.NullValue = null;
            this.ValorLiquidoConfirmado.DefaultCellStyle = dataGridViewCellStyle30;
            this.ValorLiquidoConfirmado.HeaderText = "Valor_Líquido_Confirmado";
            this.ValorLiquidoConfirmado.Name = "ValorLiquidoConfirmado";
            this.ValorLiquidoConfirmado.ReadOnly = true;
            this.ValorLiquidoConfirmado.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ValorLiquidoConfirmado.Width = 110;
            // 
            // DiferencaQuantidade
            // 
            this.DiferencaQuantidade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DiferencaQuantidade.DataPropertyName = "DiferencaQuantidade";
            dataGridViewCellStyle31.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle31.Format = "#,##0.00######";
            this.DiferencaQuantidade.DefaultCellStyle = dataGridViewCellStyle31;
            this.DiferencaQuantidade.HeaderText = "Diferença_Quantidade";
            this.DiferencaQuantidade.Name = "DiferencaQuantidade";
            this.DiferencaQuantidade.ReadOnly = true;
            this.DiferencaQuantidade.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DiferencaValor
            // 
            this.DiferencaValor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DiferencaValor.DataPropertyName = "DiferencaValor";
            dataGridViewCellStyle32.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle32.Format = "#,##0.00";
            this.DiferencaValor.DefaultCellStyle = dataGridViewCellStyle32;
            this.DiferencaValor.HeaderText = "Diferença_Valor";
            this.DiferencaValor.Name = "DiferencaValor";
            this.DiferencaValor.ReadOnly = true;
            this.DiferencaValor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ConfirmacoesDeEntregaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1184, 464);
            this.Controls.Add(this.tbLocalizar);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.toolBar);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "ConfirmacoesDeEntregaView";
            this.ShowInTaskbar = false;
            this.Text = "242 - Confirmações de entrega";
            this.Load += new System.EventHandler(this.view_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.panelFiltros.ResumeLayout(false);
            this.panelFiltros.PerformLayout();
            this.panelBotoesDoFiltro.ResumeLayout(false);
            this.panelBotoesDoFiltro.PerformLayout();
            this.mnFiltros.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripButton btAlterar;
        private System.Windows.Forms.ToolStripDropDownButton btFiltrar;
        private System.Windows.Forms.ToolStripButton btAtualizar;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.BindingSource bindingSource;
        public System.Windows.Forms.ImageList imageList;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbLocalizar;
        private Label label4;
        private OpenFileDialog ofArquivo;
        private ToolStripButton btConfirmarEntrega;
        private FolderBrowserDialog folderBrowserDialog;
        private Timer timer;
        private FlowLayoutPanel panelFiltros;
        private GRBase.components.FilterButton filtroDePeriodo;
        private GRBase.components.FilterButton filtroDeEmpresas;
        private GRBase.components.FilterButton filtroDeInscricoesEstaduais;
        private GRBase.components.FilterButton filtroDeClientes;
        private Button btAdicionarFiltro;
        private FlowLayoutPanel panelBotoesDoFiltro;
        private Button btAplicarFiltro;
        private Button btCancelarFiltro;
        private ContextMenuStrip mnFiltros;
        private ToolStripMenuItem miPeriodo;
        private ToolStripMenuItem miEmpresas;
        private ToolStripMenuItem miInscricoesEstaduais;
        private ToolStripMenuItem miClientes;
        private ToolStripDropDownButton btExportar;
        private ToolStripMenuItem miExportarParaExcel;
        private ToolStripMenuItem miExportarParaPdf;
        private ToolStripDropDownButton btMaisAcoes;
        private ToolStripMenuItem miConsultarLog;
        private ToolStripMenuItem miSelecionarColunas;
        private ToolStripMenuItem miDispensarConfirmacao;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton btGerarFatura;
        private DataGridViewTextBoxColumn DataDeSaida;
        private DataGridViewTextBoxColumn NumeroNotaFiscal;
        private DataGridViewTextBoxColumn SerieNotaFiscal;
        private DataGridViewTextBoxColumn IdFatura;
        private DataGridViewTextBoxColumn NomeDaEmpresa;
        private DataGridViewTextBoxColumn NumeroDaInscricaoEstadual;
        private DataGridViewTextBoxColumn NomeDaNaturezaDaOperacao;
        private DataGridViewTextBoxColumn NomeDoItemDeEstoque;
        private DataGridViewTextBoxColumn AbreviaturaDaUnidadeDeMedida;
        private DataGridViewTextBoxColumn NomeDoCliente;
        private DataGridViewTextBoxColumn CnpjCpfDoCliente;
        private DataGridViewTextBoxColumn NumeroDoContrato;
        private DataGridViewTextBoxColumn NumeroDoContratoDoCliente;
        private DataGridViewTextBoxColumn CriterioPesoEClassificacao;
        private DataGridViewTextBoxColumn PlacaDoVeiculo;
        private DataGridViewTextBoxColumn NomeDoLocalDeArmazenagem;
        private DataGridViewTextBoxColumn QuantidadeBrutaSaida;
        private DataGridViewTextBoxColumn QuantidadeDescontosSaida;
        private DataGridViewTextBoxColumn QuantidadeLiquidaSaida;
        private DataGridViewTextBoxColumn PrecoUnitarioSaida;
        private DataGridViewTextBoxColumn ValorLiquidoSaida;
        private DataGridViewTextBoxColumn IsDispensaConfirmacao;
        private DataGridViewTextBoxColumn DataDaConfirmacaoDeEntrega;
        private DataGridViewTextBoxColumn QuantidadeBrutaConfirmada;
        private DataGridViewTextBoxColumn QuantidadeDescontosConfirmada;
        private DataGridViewTextBoxColumn QuantidadeLiquidaConfirmada;
        private DataGridViewTextBoxColumn PrecoUnitarioConfirmado;
        private DataGridViewTextBoxColumn ValorLiquidoConfirmado;
        private DataGridViewTextBoxColumn DiferencaQuantidade;
        private DataGridViewTextBoxColumn DiferencaValor;
    }
}
