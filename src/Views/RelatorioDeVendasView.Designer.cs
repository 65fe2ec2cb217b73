using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    partial class RelatorioDeVendasView
    {
        private IContainer components;
        private ToolStrip toolBar;
        private ToolStripDropDownButton btFiltrar;
        private ToolStripButton btAtualizar;
        private ToolStripSeparator toolStripSeparator3;
        public ImageList imageList;
        private DataGridView grid;
        private BindingSource bindingSource;
        private TableLayoutPanel panelExterno;
        private Panel panelFiltros;
        private Label label3;
        private Label lbDescricaoDoPeriodo;
        private Label label1;
        private TextBox tbLocalizar;
        private Timer timer;
        private ToolStripButton btSelecionarColunas;
        private ToolStripDropDownButton btExportar;
        private ToolStripMenuItem mnExportarParaExcel;
        private ToolStripMenuItem mnExportarParaPdf;
        private DataGridViewTextBoxColumn DataDeEmissao;
        private DataGridViewTextBoxColumn AnoFormatado;
        private DataGridViewTextBoxColumn NaturezaDaOperacao;
        private DataGridViewTextBoxColumn PadraoDeFaturamento;
        private DataGridViewTextBoxColumn NumeroDaNotaFiscalDeSaida;
        private DataGridViewTextBoxColumn NumeroDoPedido;
        private DataGridViewTextBoxColumn NumeroDaNotaFiscalDeEntrada;
        private DataGridViewTextBoxColumn NumeroDoRomaneioDeSaida;
        private DataGridViewTextBoxColumn NumeroDoRomaneioDeEntrada;
        private DataGridViewTextBoxColumn IdFatura;
        private DataGridViewTextBoxColumn DataDeVencimento;
        private DataGridViewTextBoxColumn NomeDaEmpresa;
        private DataGridViewTextBoxColumn NomeDoCliente;
        private DataGridViewTextBoxColumn CnpjCpfDoCliente;
        private DataGridViewTextBoxColumn NumeroDoContrato;
        private DataGridViewTextBoxColumn NomeDaUnidadeDeNegocio;
        private DataGridViewTextBoxColumn IdItemDeEstoque;
        private DataGridViewTextBoxColumn NomeDoItemDeEstoque;
        private DataGridViewTextBoxColumn Discriminacao;
        private DataGridViewTextBoxColumn AbreviaturaDaUnidadeDeMedida;
        private DataGridViewTextBoxColumn QuantidadeSaida;
        private DataGridViewTextBoxColumn QuantidadeConfirmada;
        private DataGridViewTextBoxColumn Quebra;
        private DataGridViewTextBoxColumn NumeroDeVolumesSaida;
        private DataGridViewTextBoxColumn NumeroDeVolumesConfirmados;
        private DataGridViewTextBoxColumn PesoLiquidoSaida;
        private DataGridViewTextBoxColumn PesoLiquidoConfirmado;
        private DataGridViewTextBoxColumn PesoMedioSaida;
        private DataGridViewTextBoxColumn PesoMedioConfirmado;
        private DataGridViewTextBoxColumn ValorTotalSaida;
        private DataGridViewTextBoxColumn ValorTotalConfirmado;
        private DataGridViewTextBoxColumn ValorDescontoNota;
        private DataGridViewTextBoxColumn ValorAcrescimosSaida;
        private DataGridViewTextBoxColumn ValorDescontoFatura;
        private DataGridViewTextBoxColumn ValorRetencoes;
        private DataGridViewTextBoxColumn ValorDoFrete;
        private DataGridViewTextBoxColumn ValorLiquido;
        private DataGridViewTextBoxColumn ValorUnitarioLiquido;
        private DataGridViewTextBoxColumn ValorRecebido;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RelatorioDeVendasView));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle9 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle10 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle11 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle12 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle13 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle14 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle15 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle16 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle17 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle18 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle19 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle20 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle21 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle22 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle23 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle24 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle25 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle26 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle27 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle28 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle29 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle30 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle31 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle32 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle33 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle34 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle35 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle36 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle37 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle38 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle39 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle40 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle41 = new DataGridViewCellStyle();
            imageList = new ImageList(components);
            grid = new DataGridView();
            bindingSource = new BindingSource(components);
            toolBar = new ToolStrip();
            btFiltrar = new ToolStripDropDownButton();
            btSelecionarColunas = new ToolStripButton();
            btAtualizar = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            btExportar = new ToolStripDropDownButton();
            mnExportarParaExcel = new ToolStripMenuItem();
            mnExportarParaPdf = new ToolStripMenuItem();
            panelExterno = new TableLayoutPanel();
            panelFiltros = new Panel();
            lbDescricaoDoPeriodo = new Label();
            label3 = new Label();
            label1 = new Label();
            tbLocalizar = new TextBox();
            timer = new Timer(components);
            DataDeEmissao = new DataGridViewTextBoxColumn();
            AnoFormatado = new DataGridViewTextBoxColumn();
            NaturezaDaOperacao = new DataGridViewTextBoxColumn();
            PadraoDeFaturamento = new DataGridViewTextBoxColumn();
            NumeroDaNotaFiscalDeSaida = new DataGridViewTextBoxColumn();
            NumeroDoPedido = new DataGridViewTextBoxColumn();
            NumeroDaNotaFiscalDeEntrada = new DataGridViewTextBoxColumn();
            NumeroDoRomaneioDeSaida = new DataGridViewTextBoxColumn();
            NumeroDoRomaneioDeEntrada = new DataGridViewTextBoxColumn();
            IdFatura = new DataGridViewTextBoxColumn();
            DataDeVencimento = new DataGridViewTextBoxColumn();
            NomeDaEmpresa = new DataGridViewTextBoxColumn();
            NomeDoCliente = new DataGridViewTextBoxColumn();
            CnpjCpfDoCliente = new DataGridViewTextBoxColumn();
            NumeroDoContrato = new DataGridViewTextBoxColumn();
            NomeDaUnidadeDeNegocio = new DataGridViewTextBoxColumn();
            IdItemDeEstoque = new DataGridViewTextBoxColumn();
            NomeDoItemDeEstoque = new DataGridViewTextBoxColumn();
            Discriminacao = new DataGridViewTextBoxColumn();
            AbreviaturaDaUnidadeDeMedida = new DataGridViewTextBoxColumn();
            QuantidadeSaida = new DataGridViewTextBoxColumn();
            QuantidadeConfirmada = new DataGridViewTextBoxColumn();
            Quebra = new DataGridViewTextBoxColumn();
            NumeroDeVolumesSaida = new DataGridViewTextBoxColumn();
            NumeroDeVolumesConfirmados = new DataGridViewTextBoxColumn();
            PesoLiquidoSaida = new DataGridViewTextBoxColumn();
            PesoLiquidoConfirmado = new DataGridViewTextBoxColumn();
            PesoMedioSaida = new DataGridViewTextBoxColumn();
            PesoMedioConfirmado = new DataGridViewTextBoxColumn();
            ValorTotalSaida = new DataGridViewTextBoxColumn();
            ValorTotalConfirmado = new DataGridViewTextBoxColumn();
            ValorDescontoNota = new DataGridViewTextBoxColumn();
            ValorAcrescimosSaida = new DataGridViewTextBoxColumn();
            ValorDescontoFatura = new DataGridViewTextBoxColumn();
            ValorRetencoes = new DataGridViewTextBoxColumn();
            ValorDoFrete = new DataGridViewTextBoxColumn();
            ValorLiquido = new DataGridViewTextBoxColumn();
            ValorUnitarioLiquido = new DataGridViewTextBoxColumn();
            ValorRecebido = new DataGridViewTextBoxColumn();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)bindingSource).BeginInit();
            toolBar.SuspendLayout();
            panelExterno.SuspendLayout();
            panelFiltros.SuspendLayout();
            SuspendLayout();
            // 
            // imageList
            // 
            imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "filter.png");
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = true;
            grid.AllowUserToResizeRows = false;
            grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = Color.White;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(new DataGridViewColumn[] {
                DataDeEmissao,
                AnoFormatado,
                NaturezaDaOperacao,
                PadraoDeFaturamento,
                NumeroDaNotaFiscalDeSaida,
                NumeroDoPedido,
                NumeroDaNotaFiscalDeEntrada,
                NumeroDoRomaneioDeSaida,
                NumeroDoRomaneioDeEntrada,
                IdFatura,
                DataDeVencimento,
                NomeDaEmpresa,
                NomeDoCliente,
                CnpjCpfDoCliente,
                NumeroDoContrato,
                NomeDaUnidadeDeNegocio,
                IdItemDeEstoque,
                NomeDoItemDeEstoque,
                Discriminacao,
                AbreviaturaDaUnidadeDeMedida,
                QuantidadeSaida,
                QuantidadeConfirmada,
                Quebra,
                NumeroDeVolumesSaida,
                NumeroDeVolumesConfirmados,
                PesoLiquidoSaida,
                PesoLiquidoConfirmado,
                PesoMedioSaida,
                PesoMedioConfirmado,
                ValorTotalSaida,
                ValorTotalConfirmado,
                ValorDescontoNota,
                ValorAcrescimosSaida,
                ValorDescontoFatura,
                ValorRetencoes,
                ValorDoFrete,
                ValorLiquido,
                ValorUnitarioLiquido,
                ValorRecebido});
            grid.DataSource = bindingSource;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            grid.DefaultCellStyle = dataGridViewCellStyle2;
            grid.GridColor = SystemColors.ControlLight;
            grid.Location = new Point(3, 46);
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
            grid.Size = new Size(939, 284);
            grid.TabIndex = 7;
            grid.CellPainting += new DataGridViewCellPaintingEventHandler(grid_CellPainting);
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(grid_ColumnHeaderMouseClick);
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(RelatorioDeVendasViewModel.Detalhe);
            // 
            // toolBar
            // 
            toolBar.AutoSize = false;
            toolBar.BackColor = Color.LightSteelBlue;
            toolBar.GripStyle = ToolStripGripStyle.Hidden;
            toolBar.ImageScalingSize = new Size(20, 20);
            toolBar.Items.AddRange(new ToolStripItem[] {
                btFiltrar,
                btSelecionarColunas,
                btAtualizar,
                toolStripSeparator3,
                btExportar});
            toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolBar.Location = new Point(0, 0);
            toolBar.MinimumSize = new Size(0, 50);
            toolBar.Name = "toolBar";
            toolBar.Padding = new Padding(4);
            toolBar.RenderMode = ToolStripRenderMode.System;
            toolBar.RightToLeft = RightToLeft.No;
            toolBar.Size = new Size(945, 50);
            toolBar.TabIndex = 4;
            toolBar.TabStop = true;
            // 
            // btFiltrar
            // 
            btFiltrar.Font = new Font("Segoe UI", 8.25F);
            btFiltrar.Image = (Image)resources.GetObject("btFiltrar.Image");
            btFiltrar.ImageScaling = ToolStripItemImageScaling.None;
            btFiltrar.ImageTransparentColor = Color.Magenta;
            btFiltrar.Margin = new Padding(0, 1, 4, 0);
            btFiltrar.Name = "btFiltrar";
            btFiltrar.Size = new Size(50, 41);
            btFiltrar.Text = "Filtrar";
            btFiltrar.TextImageRelation = TextImageRelation.ImageAboveText;
            btFiltrar.ToolTipText = "Filtrar";
            btFiltrar.DropDownOpening += new System.EventHandler(btFiltrar_DropDownOpening);
            btFiltrar.DropDownItemClicked += new ToolStripItemClickedEventHandler(btFiltrar_DropDownItemClicked);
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
            btSelecionarColunas.Click += new System.EventHandler(btSelecionarColunas_Click);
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
            btAtualizar.Click += new System.EventHandler(btAtualizar_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Margin = new Padding(4, 0, 4, 0);
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(6, 42);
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
            mnExportarParaExcel.Click += new System.EventHandler(mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            mnExportarParaPdf.Image = Properties.Resources.page_white_acrobat;
            mnExportarParaPdf.ImageScaling = ToolStripItemImageScaling.None;
            mnExportarParaPdf.Name = "mnExportarParaPdf";
            mnExportarParaPdf.ShortcutKeys = Keys.F7;
            mnExportarParaPdf.Size = new Size(118, 22);
            mnExportarParaPdf.Text = "Pdf";
            mnExportarParaPdf.Click += new System.EventHandler(mnExportarParaPdf_Click);
            // 
            // panelExterno
            // 
            panelExterno.ColumnCount = 1;
            panelExterno.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            panelExterno.Controls.Add(panelFiltros, 0, 0);
            panelExterno.Controls.Add(grid, 0, 1);
            panelExterno.Dock = DockStyle.Fill;
            panelExterno.Location = new Point(0, 50);
            panelExterno.Margin = new Padding(0);
            panelExterno.Name = "panelExterno";
            panelExterno.RowCount = 2;
            panelExterno.RowStyles.Add(new RowStyle());
            panelExterno.RowStyles.Add(new RowStyle());
            panelExterno.Size = new Size(945, 310);
            panelExterno.TabIndex = 8;
            // 
            // panelFiltros
            // 
            panelFiltros.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelFiltros.Controls.Add(lbDescricaoDoPeriodo);
            panelFiltros.Controls.Add(label3);
            panelFiltros.Location = new Point(0, 0);
            panelFiltros.Margin = new Padding(0);
            panelFiltros.Name = "panelFiltros";
            panelFiltros.Size = new Size(945, 43);
            panelFiltros.TabIndex = 0;
            // 
            // lbDescricaoDoPeriodo
            // 
            lbDescricaoDoPeriodo.AutoSize = true;
            lbDescricaoDoPeriodo.Cursor = Cursors.Hand;
            lbDescricaoDoPeriodo.Font = new Font("Tahoma", 8.25F, FontStyle.Underline, GraphicsUnit.Point, 0);
            lbDescricaoDoPeriodo.ForeColor = Color.Blue;
            lbDescricaoDoPeriodo.Location = new Point(58, 15);
            lbDescricaoDoPeriodo.Name = "lbDescricaoDoPeriodo";
            lbDescricaoDoPeriodo.Size = new Size(110, 13);
            lbDescricaoDoPeriodo.TabIndex = 34;
            lbDescricaoDoPeriodo.Text = "lbDescricaoDoPeriodo";
            lbDescricaoDoPeriodo.Click += new System.EventHandler(lbDescricaoDoPeriodo_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(5, 15);
            label3.Name = "label3";
            label3.Size = new Size(47, 13);
            label3.TabIndex = 1;
            label3.Text = "Período:";
            // 
            // label1
            // 
            label1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label1.AutoSize = true;
            label1.BackColor = Color.LightSteelBlue;
            label1.Location = new Point(650, 19);
            label1.Name = "label1";
            label1.Size = new Size(52, 13);
            label1.TabIndex = 14;
            label1.Text = "Localizar:";
            // 
            // tbLocalizar
            // 
            tbLocalizar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbLocalizar.Location = new Point(708, 15);
            tbLocalizar.Name = "tbLocalizar";
            tbLocalizar.Size = new Size(234, 21);
            tbLocalizar.TabIndex = 13;
            tbLocalizar.TabStop = false;
            tbLocalizar.TextChanged += new System.EventHandler(tbLocalizar_TextChanged);
            tbLocalizar.KeyDown += new KeyEventHandler(tbLocalizar_KeyDown);
            // 
            // timer
            // 
            timer.Interval = 750;
            timer.Tick += new System.EventHandler(timer_Tick);
            // 
            // DataDeEmissao
            // 
            DataDeEmissao.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDeEmissao.DataPropertyName = "DataDeEmissao";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "dd/MM/yyyy";
            dataGridViewCellStyle3.NullValue = null;
            DataDeEmissao.DefaultCellStyle = dataGridViewCellStyle3;
            DataDeEmissao.HeaderText = "Data_Emissão";
            DataDeEmissao.MinimumWidth = 6;
            DataDeEmissao.Name = "DataDeEmissao";
            DataDeEmissao.ReadOnly = true;
            DataDeEmissao.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDeEmissao.Width = 80;
            // 
            // AnoFormatado
            // 
            AnoFormatado.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AnoFormatado.DataPropertyName = "AnoFormatado";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AnoFormatado.DefaultCellStyle = dataGridViewCellStyle4;
            AnoFormatado.HeaderText = "Ano_Agrícola";
            AnoFormatado.Name = "AnoFormatado";
            AnoFormatado.ReadOnly = true;
            AnoFormatado.SortMode = DataGridViewColumnSortMode.NotSortable;
            AnoFormatado.Width = 76;
            // 
            // NaturezaDaOperacao
            // 
            NaturezaDaOperacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NaturezaDaOperacao.DataPropertyName = "NaturezaDaOperacao";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NaturezaDaOperacao.DefaultCellStyle = dataGridViewCellStyle5;
            NaturezaDaOperacao.HeaderText = "Operação";
            NaturezaDaOperacao.MinimumWidth = 6;
            NaturezaDaOperacao.Name = "NaturezaDaOperacao";
            NaturezaDaOperacao.ReadOnly = true;
            NaturezaDaOperacao.SortMode = DataGridViewColumnSortMode.NotSortable;
            NaturezaDaOperacao.Width = 60;
            // 
            // PadraoDeFaturamento
            // 
            PadraoDeFaturamento.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            PadraoDeFaturamento.DataPropertyName = "PadraoDeFaturamento";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
            PadraoDeFaturamento.DefaultCellStyle = dataGridViewCellStyle6;
            PadraoDeFaturamento.HeaderText = "Padrão de_Faturamento";
            PadraoDeFaturamento.Name = "PadraoDeFaturamento";
            PadraoDeFaturamento.ReadOnly = true;
            PadraoDeFaturamento.SortMode = DataGridViewColumnSortMode.NotSortable;
            PadraoDeFaturamento.Width = 117;
            // 
            // NumeroDaNotaFiscalDeSaida
            // 
            NumeroDaNotaFiscalDeSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDaNotaFiscalDeSaida.DataPropertyName = "NumeroDaNotaFiscalDeSaida";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDaNotaFiscalDeSaida.DefaultCellStyle = dataGridViewCellStyle7;
            NumeroDaNotaFiscalDeSaida.HeaderText = "NF Saída";
            NumeroDaNotaFiscalDeSaida.MinimumWidth = 6;
            NumeroDaNotaFiscalDeSaida.Name = "NumeroDaNotaFiscalDeSaida";
            NumeroDaNotaFiscalDeSaida.ReadOnly = true;
            NumeroDaNotaFiscalDeSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDaNotaFiscalDeSaida.Width = 80;
            // 
            // NumeroDoPedido
            // 
            NumeroDoPedido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDoPedido.DataPropertyName = "NumeroDoPedido";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Format = "#,###";
            NumeroDoPedido.DefaultCellStyle = dataGridViewCellStyle8;
            NumeroDoPedido.HeaderText = "Pedido";
            NumeroDoPedido.MinimumWidth = 6;
            NumeroDoPedido.Name = "NumeroDoPedido";
            NumeroDoPedido.ReadOnly = true;
            NumeroDoPedido.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDoPedido.Width = 70;
            // 
            // NumeroDaNotaFiscalDeEntrada
            // 
            NumeroDaNotaFiscalDeEntrada.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDaNotaFiscalDeEntrada.DataPropertyName = "NumeroDaNotaFiscalDeEntrada";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDaNotaFiscalDeEntrada.DefaultCellStyle = dataGridViewCellStyle9;
            NumeroDaNotaFiscalDeEntrada.HeaderText = "NF Entrada";
            NumeroDaNotaFiscalDeEntrada.MinimumWidth = 6;
            NumeroDaNotaFiscalDeEntrada.Name = "NumeroDaNotaFiscalDeEntrada";
            NumeroDaNotaFiscalDeEntrada.ReadOnly = true;
            NumeroDaNotaFiscalDeEntrada.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDaNotaFiscalDeEntrada.Width = 80;
            // 
            // NumeroDoRomaneioDeSaida
            // 
            NumeroDoRomaneioDeSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDoRomaneioDeSaida.DataPropertyName = "NumeroDoRomaneioDeSaida";
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDoRomaneioDeSaida.DefaultCellStyle = dataGridViewCellStyle10;
            NumeroDoRomaneioDeSaida.HeaderText = "Romaneio_Saída";
            NumeroDoRomaneioDeSaida.MinimumWidth = 6;
            NumeroDoRomaneioDeSaida.Name = "NumeroDoRomaneioDeSaida";
            NumeroDoRomaneioDeSaida.ReadOnly = true;
            NumeroDoRomaneioDeSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDoRomaneioDeSaida.Width = 80;
            // 
            // NumeroDoRomaneioDeEntrada
            // 
            NumeroDoRomaneioDeEntrada.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDoRomaneioDeEntrada.DataPropertyName = "NumeroDoRomaneioDeEntrada";
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDoRomaneioDeEntrada.DefaultCellStyle = dataGridViewCellStyle11;
            NumeroDoRomaneioDeEntrada.HeaderText = "Romaneio_Entrada";
            NumeroDoRomaneioDeEntrada.MinimumWidth = 6;
            NumeroDoRomaneioDeEntrada.Name = "NumeroDoRomaneioDeEntrada";
            NumeroDoRomaneioDeEntrada.ReadOnly = true;
            NumeroDoRomaneioDeEntrada.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDoRomaneioDeEntrada.Width = 80;
            // 
            // IdFatura
            // 
            IdFatura.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            IdFatura.DataPropertyName = "IdFatura";
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle12.Format = "####";
            dataGridViewCellStyle12.NullValue = null;
            IdFatura.DefaultCellStyle = dataGridViewCellStyle12;
            IdFatura.HeaderText = "Fatura";
            IdFatura.MinimumWidth = 6;
            IdFatura.Name = "IdFatura";
            IdFatura.ReadOnly = true;
            IdFatura.SortMode = DataGridViewColumnSortMode.NotSortable;
            IdFatura.Width = 60;
            // 
            // DataDeVencimento
            // 
            DataDeVencimento.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDeVencimento.DataPropertyName = "DataDeVencimento";
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle13.Format = "dd/MM/yyyy";
            dataGridViewCellStyle13.NullValue = null;
            DataDeVencimento.DefaultCellStyle = dataGridViewCellStyle13;
            DataDeVencimento.HeaderText = "Data_Vencimento";
            DataDeVencimento.MinimumWidth = 6;
            DataDeVencimento.Name = "DataDeVencimento";
            DataDeVencimento.ReadOnly = true;
            DataDeVencimento.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDeVencimento.Width = 80;
            // 
            // NomeDaEmpresa
            // 
            NomeDaEmpresa.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle14;
            NomeDaEmpresa.HeaderText = "Empresa";
            NomeDaEmpresa.MinimumWidth = 6;
            NomeDaEmpresa.Name = "NomeDaEmpresa";
            NomeDaEmpresa.ReadOnly = true;
            NomeDaEmpresa.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDaEmpresa.Width = 54;
            // 
            // NomeDoCliente
            // 
            NomeDoCliente.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle15;
            NomeDoCliente.HeaderText = "Cliente";
            NomeDoCliente.MinimumWidth = 6;
            NomeDoCliente.Name = "NomeDoCliente";
            NomeDoCliente.ReadOnly = true;
            NomeDoCliente.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDoCliente.Width = 46;
            // 
            // CnpjCpfDoCliente
            // 
            CnpjCpfDoCliente.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            CnpjCpfDoCliente.DataPropertyName = "CnpjCpfDoCliente";
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleLeft;
            CnpjCpfDoCliente.DefaultCellStyle = dataGridViewCellStyle16;
            CnpjCpfDoCliente.HeaderText = "Cnpj/Cpf do Cliente";
            CnpjCpfDoCliente.MinimumWidth = 6;
            CnpjCpfDoCliente.Name = "CnpjCpfDoCliente";
            CnpjCpfDoCliente.ReadOnly = true;
            CnpjCpfDoCliente.SortMode = DataGridViewColumnSortMode.NotSortable;
            CnpjCpfDoCliente.Width = 67;
            // 
            // NumeroDoContrato
            // 
            NumeroDoContrato.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NumeroDoContrato.DataPropertyName = "NumeroDoContrato";
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDoContrato.DefaultCellStyle = dataGridViewCellStyle17;
            NumeroDoContrato.HeaderText = "Contrato";
            NumeroDoContrato.MinimumWidth = 6;
            NumeroDoContrato.Name = "NumeroDoContrato";
            NumeroDoContrato.ReadOnly = true;
            NumeroDoContrato.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDoContrato.Width = 56;
            // 
            // NomeDaUnidadeDeNegocio
            // 
            NomeDaUnidadeDeNegocio.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDaUnidadeDeNegocio.DataPropertyName = "NomeDaUnidadeDeNegocio";
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDaUnidadeDeNegocio.DefaultCellStyle = dataGridViewCellStyle18;
            NomeDaUnidadeDeNegocio.HeaderText = "Unidade de Negócio";
            NomeDaUnidadeDeNegocio.MinimumWidth = 6;
            NomeDaUnidadeDeNegocio.Name = "NomeDaUnidadeDeNegocio";
            NomeDaUnidadeDeNegocio.ReadOnly = true;
            NomeDaUnidadeDeNegocio.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDaUnidadeDeNegocio.Width = 97;
            // 
            // IdItemDeEstoque
            // 
            IdItemDeEstoque.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            IdItemDeEstoque.DataPropertyName = "IdItemDeEstoque";
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleCenter;
            IdItemDeEstoque.DefaultCellStyle = dataGridViewCellStyle19;
            IdItemDeEstoque.HeaderText = "Id Item_Estoque";
            IdItemDeEstoque.Name = "IdItemDeEstoque";
            IdItemDeEstoque.ReadOnly = true;
            IdItemDeEstoque.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // NomeDoItemDeEstoque
            // 
            NomeDoItemDeEstoque.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDoItemDeEstoque.DataPropertyName = "NomeDoItemDeEstoque";
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDoItemDeEstoque.DefaultCellStyle = dataGridViewCellStyle20;
            NomeDoItemDeEstoque.HeaderText = "Nome do Item de Estoque";
            NomeDoItemDeEstoque.Name = "NomeDoItemDeEstoque";
            NomeDoItemDeEstoque.ReadOnly = true;
            NomeDoItemDeEstoque.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDoItemDeEstoque.Width = 88;
            // 
            // Discriminacao
            // 
            Discriminacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Discriminacao.DataPropertyName = "Discriminacao";
            dataGridViewCellStyle21.Alignment = DataGridViewContentAlignment.MiddleLeft;
            Discriminacao.DefaultCellStyle = dataGridViewCellStyle21;
            Discriminacao.HeaderText = "Produto";
            Discriminacao.MinimumWidth = 6;
            Discriminacao.Name = "Discriminacao";
            Discriminacao.ReadOnly = true;
            Discriminacao.SortMode = DataGridViewColumnSortMode.NotSortable;
            Discriminacao.Width = 51;
            // 
            // AbreviaturaDaUnidadeDeMedida
            // 
            AbreviaturaDaUnidadeDeMedida.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AbreviaturaDaUnidadeDeMedida.DataPropertyName = "AbreviaturaDaUnidadeDeMedida";
            dataGridViewCellStyle22.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AbreviaturaDaUnidadeDeMedida.DefaultCellStyle = dataGridViewCellStyle22;
            AbreviaturaDaUnidadeDeMedida.HeaderText = "Unidade";
            AbreviaturaDaUnidadeDeMedida.MinimumWidth = 6;
            AbreviaturaDaUnidadeDeMedida.Name = "AbreviaturaDaUnidadeDeMedida";
            AbreviaturaDaUnidadeDeMedida.ReadOnly = true;
            AbreviaturaDaUnidadeDeMedida.SortMode = DataGridViewColumnSortMode.NotSortable;
            AbreviaturaDaUnidadeDeMedida.Width = 52;
            // 
            // QuantidadeSaida
            // 
            QuantidadeSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            QuantidadeSaida.DataPropertyName = "QuantidadeSaida";
            dataGridViewCellStyle23.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "#,##0.00";
            dataGridViewCellStyle23.NullValue = null;
            QuantidadeSaida.DefaultCellStyle = dataGridViewCellStyle23;
            QuantidadeSaida.HeaderText = "Quantidade_Saída";
            QuantidadeSaida.MinimumWidth = 6;
            QuantidadeSaida.Name = "QuantidadeSaida";
            QuantidadeSaida.ReadOnly = true;
            QuantidadeSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            QuantidadeSaida.Width = 125;
            // 
            // QuantidadeConfirmada
            // 
            QuantidadeConfirmada.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            QuantidadeConfirmada.DataPropertyName = "QuantidadeConfirmada";
            dataGridViewCellStyle24.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "#,##0.00";
            dataGridViewCellStyle24.NullValue = null;
            QuantidadeConfirmada.DefaultCellStyle = dataGridViewCellStyle24;
            QuantidadeConfirmada.HeaderText = "Quantidade_Confirmada";
            QuantidadeConfirmada.MinimumWidth = 6;
            QuantidadeConfirmada.Name = "QuantidadeConfirmada";
            QuantidadeConfirmada.ReadOnly = true;
            QuantidadeConfirmada.SortMode = DataGridViewColumnSortMode.NotSortable;
            QuantidadeConfirmada.Width = 125;
            // 
            // Quebra
            // 
            Quebra.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Quebra.DataPropertyName = "Quebra";
            dataGridViewCellStyle25.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle25.Format = "##0.00%";
            dataGridViewCellStyle25.NullValue = null;
            Quebra.DefaultCellStyle = dataGridViewCellStyle25;
            Quebra.HeaderText = "Quebra";
            Quebra.MinimumWidth = 6;
            Quebra.Name = "Quebra";
            Quebra.ReadOnly = true;
            Quebra.SortMode = DataGridViewColumnSortMode.NotSortable;
            Quebra.Width = 125;
            // 
            // NumeroDeVolumesSaida
            // 
            NumeroDeVolumesSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDeVolumesSaida.DataPropertyName = "NumeroDeVolumesSaida";
            dataGridViewCellStyle26.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle26.Format = "#,###";
            dataGridViewCellStyle26.NullValue = null;
            NumeroDeVolumesSaida.DefaultCellStyle = dataGridViewCellStyle26;
            NumeroDeVolumesSaida.HeaderText = "Nr Volumes_Saída";
            NumeroDeVolumesSaida.MinimumWidth = 6;
            NumeroDeVolumesSaida.Name = "NumeroDeVolumesSaida";
            NumeroDeVolumesSaida.ReadOnly = true;
            NumeroDeVolumesSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDeVolumesSaida.Width = 90;
            // 
            // NumeroDeVolumesConfirmados
            // 
            NumeroDeVolumesConfirmados.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDeVolumesConfirmados.DataPropertyName = "NumeroDeVolumesConfirmados";
            dataGridViewCellStyle27.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle27.Format = "#,###";
            dataGridViewCellStyle27.NullValue = null;
            NumeroDeVolumesConfirmados.DefaultCellStyle = dataGridViewCellStyle27;
            NumeroDeVolumesConfirmados.HeaderText = "Nr Volumes_Confirmados";
            NumeroDeVolumesConfirmados.MinimumWidth = 6;
            NumeroDeVolumesConfirmados.Name = "NumeroDeVolumesConfirmados";
            NumeroDeVolumesConfirmados.ReadOnly = true;
            NumeroDeVolumesConfirmados.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDeVolumesConfirmados.Width = 90;
            // 
            // PesoLiquidoSaida
            // 
            PesoLiquidoSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PesoLiquidoSaida.DataPropertyName = "PesoLiquidoSaida";
            dataGridViewCellStyle28.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle28.Format = "#,###";
            PesoLiquidoSaida.DefaultCellStyle = dataGridViewCellStyle28;
            PesoLiquidoSaida.HeaderText = "Peso Líquido_Saida";
            PesoLiquidoSaida.MinimumWidth = 6;
            PesoLiquidoSaida.Name = "PesoLiquidoSaida";
            PesoLiquidoSaida.ReadOnly = true;
            PesoLiquidoSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            PesoLiquidoSaida.Width = 110;
            // 
            // PesoLiquidoConfirmado
            // 
            PesoLiquidoConfirmado.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PesoLiquidoConfirmado.DataPropertyName = "PesoLiquidoConfirmado";
            dataGridViewCellStyle29.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle29.Format = "#,###";
            dataGridViewCellStyle29.NullValue = null;
            PesoLiquidoConfirmado.DefaultCellStyle = dataGridViewCellStyle29;
            PesoLiquidoConfirmado.HeaderText = "Peso Líquido_Confirmado";
            PesoLiquidoConfirmado.MinimumWidth = 6;
            PesoLiquidoConfirmado.Name = "PesoLiquidoConfirmado";
            PesoLiquidoConfirmado.ReadOnly = true;
            PesoLiquidoConfirmado.SortMode = DataGridViewColumnSortMode.NotSortable;
            PesoLiquidoConfirmado.Width = 110;
            // 
            // PesoMedioSaida
            // 
            PesoMedioSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PesoMedioSaida.DataPropertyName = "PesoMedioSaida";
            dataGridViewCellStyle30.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.Format = "#,##0";
            PesoMedioSaida.DefaultCellStyle = dataGridViewCellStyle30;
            PesoMedioSaida.HeaderText = "Peso Médio_Saída";
            PesoMedioSaida.MinimumWidth = 6;
            PesoMedioSaida.Name = "PesoMedioSaida";
            PesoMedioSaida.ReadOnly = true;
            PesoMedioSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            PesoMedioSaida.Width = 125;
            // 
            // PesoMedioConfirmado
            // 
            PesoMedioConfirmado.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PesoMedioConfirmado.DataPropertyName = "PesoMedioConfirmado";
            dataGridViewCellStyle31.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle31.Format = "#,##0";
            PesoMedioConfirmado.DefaultCellStyle = dataGridViewCellStyle31;
            PesoMedioConfirmado.HeaderText = "Peso Médio_Confirmado";
            PesoMedioConfirmado.MinimumWidth = 6;
            PesoMedioConfirmado.Name = "PesoMedioConfirmado";
            PesoMedioConfirmado.ReadOnly = true;
            PesoMedioConfirmado.SortMode = DataGridViewColumnSortMode.NotSortable;
            PesoMedioConfirmado.Width = 125;
            // 
            // ValorTotalSaida
            // 
            ValorTotalSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorTotalSaida.DataPropertyName = "ValorTotalSaida";
            dataGridViewCellStyle32.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle32.Format = "#,##0.00";
            ValorTotalSaida.DefaultCellStyle = dataGridViewCellStyle32;
            ValorTotalSaida.HeaderText = "Valor Total_Saída";
            ValorTotalSaida.MinimumWidth = 6;
            ValorTotalSaida.Name = "ValorTotalSaida";
            ValorTotalSaida.ReadOnly = true;
            ValorTotalSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorTotalSaida.Width = 110;
            // 
            // ValorTotalConfirmado
            // 
            ValorTotalConfirmado.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorTotalConfirmado.DataPropertyName = "ValorTotalConfirmado";
            dataGridViewCellStyle33.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle33.Format = "#,##0.00";
            ValorTotalConfirmado.DefaultCellStyle = dataGridViewCellStyle33;
            ValorTotalConfirmado.HeaderText = "Valor Total_Confirmado";
            ValorTotalConfirmado.MinimumWidth = 6;
            ValorTotalConfirmado.Name = "ValorTotalConfirmado";
            ValorTotalConfirmado.ReadOnly = true;
            ValorTotalConfirmado.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorTotalConfirmado.Width = 110;
            // 
            // ValorDescontoNota
            // 
            ValorDescontoNota.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorDescontoNota.DataPropertyName = "ValorDescontoNota";
            dataGridViewCellStyle34.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle34.Format = "#,##0.00";
            ValorDescontoNota.DefaultCellStyle = dataGridViewCellStyle34;
            ValorDescontoNota.HeaderText = "Valor Descontos_Saída";
            ValorDescontoNota.MinimumWidth = 6;
            ValorDescontoNota.Name = "ValorDescontoNota";
            ValorDescontoNota.ReadOnly = true;
            ValorDescontoNota.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorDescontoNota.Width = 110;
            // 
            // ValorAcrescimosSaida
            // 
            ValorAcrescimosSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorAcrescimosSaida.DataPropertyName = "ValorAcrescimosSaida";
            dataGridViewCellStyle35.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle35.Format = "#,##0.00";
            ValorAcrescimosSaida.DefaultCellStyle = dataGridViewCellStyle35;
            ValorAcrescimosSaida.HeaderText = "Valor Acréscimos_Saida";
            ValorAcrescimosSaida.MinimumWidth = 6;
            ValorAcrescimosSaida.Name = "ValorAcrescimosSaida";
            ValorAcrescimosSaida.ReadOnly = true;
            ValorAcrescimosSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorAcrescimosSaida.Width = 110;
            // 
            // ValorDescontoFatura
            // 
            ValorDescontoFatura.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorDescontoFatura.DataPropertyName = "ValorDescontoFatura";
            dataGridViewCellStyle36.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle36.Format = "#,##0.00";
            ValorDescontoFatura.DefaultCellStyle = dataGridViewCellStyle36;
            ValorDescontoFatura.HeaderText = "Valor Descontos_Fatura";
            ValorDescontoFatura.MinimumWidth = 6;
            ValorDescontoFatura.Name = "ValorDescontoFatura";
            ValorDescontoFatura.ReadOnly = true;
            ValorDescontoFatura.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorDescontoFatura.Width = 110;
            // 
            // ValorRetencoes
            // 
            ValorRetencoes.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorRetencoes.DataPropertyName = "ValorRetencoes";
            dataGridViewCellStyle37.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle37.Format = "#,##0.00";
            ValorRetencoes.DefaultCellStyle = dataGridViewCellStyle37;
            ValorRetencoes.HeaderText = "Valor Retenções";
            ValorRetencoes.MinimumWidth = 6;
            ValorRetencoes.Name = "ValorRetencoes";
            ValorRetencoes.ReadOnly = true;
            ValorRetencoes.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorRetencoes.Width = 110;
            // 
            // ValorDoFrete
            // 
            ValorDoFrete.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorDoFrete.DataPropertyName = "ValorDoFrete";
            dataGridViewCellStyle38.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle38.Format = "#,##0.00";
            ValorDoFrete.DefaultCellStyle = dataGridViewCellStyle38;
            ValorDoFrete.HeaderText = "Valor do Frete";
            ValorDoFrete.MinimumWidth = 6;
            ValorDoFrete.Name = "ValorDoFrete";
            ValorDoFrete.ReadOnly = true;
            ValorDoFrete.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorDoFrete.Width = 110;
            // 
            // ValorLiquido
            // 
            ValorLiquido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorLiquido.DataPropertyName = "ValorLiquido";
            dataGridViewCellStyle39.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle39.Format = "#,##0.00";
            ValorLiquido.DefaultCellStyle = dataGridViewCellStyle39;
            ValorLiquido.HeaderText = "Valor Líquido";
            ValorLiquido.MinimumWidth = 6;
            ValorLiquido.Name = "ValorLiquido";
            ValorLiquido.ReadOnly = true;
            ValorLiquido.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorLiquido.Width = 110;
            // 
            // ValorUnitarioLiquido
            // 
            ValorUnitarioLiquido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorUnitarioLiquido.DataPropertyName = "ValorUnitarioLiquido";
            dataGridViewCellStyle40.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle40.Format = "#,##0.00";
            ValorUnitarioLiquido.DefaultCellStyle = dataGridViewCellStyle40;
            ValorUnitarioLiquido.HeaderText = "Valor Unitário_Líquido";
            ValorUnitarioLiquido.MinimumWidth = 6;
            ValorUnitarioLiquido.Name = "ValorUnitarioLiquido";
            ValorUnitarioLiquido.ReadOnly = true;
            ValorUnitarioLiquido.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorUnitarioLiquido.Width = 125;
            // 
            // ValorRecebido
            // 
            ValorRecebido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorRecebido.DataPropertyName = "ValorRecebido";
            dataGridViewCellStyle41.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle41.Format = "#,##0.00";
            ValorRecebido.DefaultCellStyle = dataGridViewCellStyle41;
            ValorRecebido.HeaderText = "Valor_Recebido";
            ValorRecebido.MinimumWidth = 6;
            ValorRecebido.Name = "ValorRecebido";
            ValorRecebido.ReadOnly = true;
            ValorRecebido.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorRecebido.Width = 125;
            // 
            // RelatorioDeVendasView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(945, 360);
            Controls.Add(label1);
            Controls.Add(tbLocalizar);
            Controls.Add(panelExterno);
            Controls.Add(toolBar);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MinimizeBox = false;
            Name = "RelatorioDeVendasView";
            ShowInTaskbar = false;
            Text = "170 - Relatório de vendas";
            Load += new System.EventHandler(view_Load);
            KeyDown += new KeyEventHandler(view_KeyDown);
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)bindingSource).EndInit();
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            panelExterno.ResumeLayout(false);
            panelFiltros.ResumeLayout(false);
            panelFiltros.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
