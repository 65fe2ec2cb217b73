namespace GarraNo
{
    partial class FContratosDeVendaDeGraos
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FContratosDeVendaDeGraos));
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
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.cbAnosAgricolas = new System.Windows.Forms.ComboBox();
            this.grid = new System.Windows.Forms.DataGridView();
            this.Imagem = new System.Windows.Forms.DataGridViewImageColumn();
            this.Id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDoContrato = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Numero = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NumeroDoContratoDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeEntregaInicial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeEntregaFinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeVencimentoInicial = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DataDeVencimentoFinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Situacao = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDaEmpresa = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCliente = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoCorretor = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.NomeDoItemDeEstoque = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tipo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LocalDeEntrega = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TextoPreco = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VolumeNegociado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VolumeEntregue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VolumeEmTransito = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SaldoAEntregar = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.VolumeFaturado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorNegociado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorAdiantamentos = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorLiquidoFaturado = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ValorLiquidoRecebido = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contratoBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.tsDireitaSuperior = new System.Windows.Forms.ToolStrip();
            this.btIncluir = new System.Windows.Forms.ToolStripButton();
            this.btAlterar = new System.Windows.Forms.ToolStripButton();
            this.btExcluir = new System.Windows.Forms.ToolStripButton();
            this.btListarFixacoes = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btConsultarBalanco = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btFiltrar = new System.Windows.Forms.ToolStripDropDownButton();
            this.btAtualizar = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDropDownButton1 = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnExportarParaExcel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnExportarParaPdf = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btMaisAcoes = new System.Windows.Forms.ToolStripDropDownButton();
            this.mnGerarPrevisoes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarPrevisoes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnConsultar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mnSelecionarColunas = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnAnexarDocumento = new System.Windows.Forms.ToolStripMenuItem();
            this.mnConsultarAnexo = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contratoBindingSource)).BeginInit();
            this.tsDireitaSuperior.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "filter.png");
            // 
            // cbAnosAgricolas
            // 
            this.cbAnosAgricolas.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cbAnosAgricolas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbAnosAgricolas.FormattingEnabled = true;
            this.cbAnosAgricolas.Location = new System.Drawing.Point(1010, 15);
            this.cbAnosAgricolas.Name = "cbAnosAgricolas";
            this.cbAnosAgricolas.Size = new System.Drawing.Size(122, 21);
            this.cbAnosAgricolas.TabIndex = 2;
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.AllowUserToOrderColumns = true;
            this.grid.AllowUserToResizeRows = false;
            this.grid.AutoGenerateColumns = false;
            this.grid.BackgroundColor = System.Drawing.Color.White;
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.grid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
            this.grid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.grid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.grid.ColumnHeadersHeight = 57;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Imagem,
            this.Id,
            this.DataDoContrato,
            this.Numero,
            this.NumeroDoContratoDoCliente,
            this.DataDeEntregaInicial,
            this.DataDeEntregaFinal,
            this.DataDeVencimentoInicial,
            this.DataDeVencimentoFinal,
            this.Situacao,
            this.NomeDaEmpresa,
            this.NomeDoCliente,
            this.NomeDoCorretor,
            this.NomeDoItemDeEstoque,
            this.Tipo,
            this.LocalDeEntrega,
            this.TextoPreco,
            this.VolumeNegociado,
            this.VolumeEntregue,
            this.VolumeEmTransito,
            this.SaldoAEntregar,
            this.VolumeFaturado,
            this.ValorNegociado,
            this.ValorAdiantamentos,
            this.ValorLiquidoFaturado,
            this.ValorLiquidoRecebido});
            this.grid.DataSource = this.contratoBindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.DefaultCellStyle = dataGridViewCellStyle2;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.GridColor = System.Drawing.SystemColors.ControlLight;
            this.grid.Location = new System.Drawing.Point(0, 50);
            this.grid.MultiSelect = false;
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.RowHeadersWidth = 51;
            this.grid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.grid.RowTemplate.Height = 18;
            this.grid.RowTemplate.ReadOnly = true;
            this.grid.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.grid.ShowCellErrors = false;
            this.grid.ShowCellToolTips = false;
            this.grid.ShowEditingIcon = false;
            this.grid.ShowRowErrors = false;
            this.grid.Size = new System.Drawing.Size(1144, 398);
            this.grid.TabIndex = 0;
            this.grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grid_CellDoubleClick);
            this.grid.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.grid_CellFormatting);
            this.grid.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.grid_CellPainting);
            this.grid.ColumnHeaderMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.grid_ColumnHeaderMouseClick);
            // 
            // Imagem
            // 
            this.Imagem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Imagem.HeaderText = "";
            this.Imagem.MinimumWidth = 6;
            this.Imagem.Name = "Imagem";
            this.Imagem.ReadOnly = true;
            this.Imagem.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Imagem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.Imagem.Width = 18;
            // 
            // Id
            // 
            this.Id.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Id.DataPropertyName = "Id";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.Format = "#";
            dataGridViewCellStyle3.NullValue = null;
            this.Id.DefaultCellStyle = dataGridViewCellStyle3;
            this.Id.HeaderText = "Id";
            this.Id.MinimumWidth = 6;
            this.Id.Name = "Id";
            this.Id.ReadOnly = true;
            this.Id.Width = 60;
            // 
            // DataDoContrato
            // 
            this.DataDoContrato.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDoContrato.DataPropertyName = "DataDoContrato";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "dd/MM/yyyy";
            dataGridViewCellStyle4.NullValue = null;
            this.DataDoContrato.DefaultCellStyle = dataGridViewCellStyle4;
            this.DataDoContrato.HeaderText = "Data_Contrato";
            this.DataDoContrato.MinimumWidth = 6;
            this.DataDoContrato.Name = "DataDoContrato";
            this.DataDoContrato.ReadOnly = true;
            this.DataDoContrato.Width = 70;
            // 
            // Numero
            // 
            this.Numero.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Numero.DataPropertyName = "Numero";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.Numero.DefaultCellStyle = dataGridViewCellStyle5;
            this.Numero.HeaderText = "Número";
            this.Numero.MinimumWidth = 100;
            this.Numero.Name = "Numero";
            this.Numero.ReadOnly = true;
            this.Numero.Width = 150;
            // 
            // NumeroDoContratoDoCliente
            // 
            this.NumeroDoContratoDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.NumeroDoContratoDoCliente.DataPropertyName = "NumeroDoContratoDoCliente";
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NumeroDoContratoDoCliente.DefaultCellStyle = dataGridViewCellStyle6;
            this.NumeroDoContratoDoCliente.HeaderText = "Número_Contrato_Cliente";
            this.NumeroDoContratoDoCliente.MinimumWidth = 100;
            this.NumeroDoContratoDoCliente.Name = "NumeroDoContratoDoCliente";
            this.NumeroDoContratoDoCliente.ReadOnly = true;
            this.NumeroDoContratoDoCliente.Width = 150;
            // 
            // DataDeEntregaInicial
            // 
            this.DataDeEntregaInicial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeEntregaInicial.DataPropertyName = "DataDeEntregaInicial";
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "dd/MM/yyyy";
            this.DataDeEntregaInicial.DefaultCellStyle = dataGridViewCellStyle7;
            this.DataDeEntregaInicial.HeaderText = "Inicio_Entrega";
            this.DataDeEntregaInicial.MinimumWidth = 6;
            this.DataDeEntregaInicial.Name = "DataDeEntregaInicial";
            this.DataDeEntregaInicial.ReadOnly = true;
            this.DataDeEntregaInicial.Width = 80;
            // 
            // DataDeEntregaFinal
            // 
            this.DataDeEntregaFinal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeEntregaFinal.DataPropertyName = "DataDeEntregaFinal";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle8.Format = "dd/MM/yyyy";
            this.DataDeEntregaFinal.DefaultCellStyle = dataGridViewCellStyle8;
            this.DataDeEntregaFinal.HeaderText = "Final_Entrega";
            this.DataDeEntregaFinal.MinimumWidth = 6;
            this.DataDeEntregaFinal.Name = "DataDeEntregaFinal";
            this.DataDeEntregaFinal.ReadOnly = true;
            this.DataDeEntregaFinal.Width = 80;
            // 
            // DataDeVencimentoInicial
            // 
            this.DataDeVencimentoInicial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeVencimentoInicial.DataPropertyName = "DataDeVencimentoInicial";
            dataGridViewCellStyle9.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle9.Format = "dd/MM/yyyy";
            this.DataDeVencimentoInicial.DefaultCellStyle = dataGridViewCellStyle9;
            this.DataDeVencimentoInicial.HeaderText = "Vencimento_Inicial";
            this.DataDeVencimentoInicial.MinimumWidth = 6;
            this.DataDeVencimentoInicial.Name = "DataDeVencimentoInicial";
            this.DataDeVencimentoInicial.ReadOnly = true;
            this.DataDeVencimentoInicial.Width = 80;
            // 
            // DataDeVencimentoFinal
            // 
            this.DataDeVencimentoFinal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.DataDeVencimentoFinal.DataPropertyName = "DataDeVencimentoFinal";
            dataGridViewCellStyle10.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle10.Format = "dd/MM/yyyy";
            this.DataDeVencimentoFinal.DefaultCellStyle = dataGridViewCellStyle10;
            this.DataDeVencimentoFinal.HeaderText = "Vencimento_Final";
            this.DataDeVencimentoFinal.MinimumWidth = 6;
            this.DataDeVencimentoFinal.Name = "DataDeVencimentoFinal";
            this.DataDeVencimentoFinal.ReadOnly = true;
            this.DataDeVencimentoFinal.Width = 80;
            // 
            // Situacao
            // 
            this.Situacao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Situacao.DataPropertyName = "Situacao";
            this.Situacao.HeaderText = "Situação";
            this.Situacao.MinimumWidth = 6;
            this.Situacao.Name = "Situacao";
            this.Situacao.ReadOnly = true;
            this.Situacao.Width = 73;
            // 
            // NomeDaEmpresa
            // 
            this.NomeDaEmpresa.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle11;
            this.NomeDaEmpresa.HeaderText = "Vendedor";
            this.NomeDaEmpresa.MinimumWidth = 6;
            this.NomeDaEmpresa.Name = "NomeDaEmpresa";
            this.NomeDaEmpresa.ReadOnly = true;
            this.NomeDaEmpresa.Width = 78;
            // 
            // NomeDoCliente
            // 
            this.NomeDoCliente.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle12;
            this.NomeDoCliente.HeaderText = "Cliente";
            this.NomeDoCliente.MinimumWidth = 6;
            this.NomeDoCliente.Name = "NomeDoCliente";
            this.NomeDoCliente.ReadOnly = true;
            this.NomeDoCliente.Width = 65;
            // 
            // NomeDoCorretor
            // 
            this.NomeDoCorretor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoCorretor.DataPropertyName = "NomeDoCorretor";
            dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoCorretor.DefaultCellStyle = dataGridViewCellStyle13;
            this.NomeDoCorretor.HeaderText = "Corretor";
            this.NomeDoCorretor.MinimumWidth = 6;
            this.NomeDoCorretor.Name = "NomeDoCorretor";
            this.NomeDoCorretor.ReadOnly = true;
            this.NomeDoCorretor.Width = 73;
            // 
            // NomeDoItemDeEstoque
            // 
            this.NomeDoItemDeEstoque.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.NomeDoItemDeEstoque.DataPropertyName = "NomeDoItemDeEstoque";
            dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.NomeDoItemDeEstoque.DefaultCellStyle = dataGridViewCellStyle14;
            this.NomeDoItemDeEstoque.HeaderText = "Produto";
            this.NomeDoItemDeEstoque.MinimumWidth = 6;
            this.NomeDoItemDeEstoque.Name = "NomeDoItemDeEstoque";
            this.NomeDoItemDeEstoque.ReadOnly = true;
            this.NomeDoItemDeEstoque.Width = 70;
            // 
            // Tipo
            // 
            this.Tipo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Tipo.DataPropertyName = "Tipo";
            this.Tipo.HeaderText = "Tipo";
            this.Tipo.MinimumWidth = 6;
            this.Tipo.Name = "Tipo";
            this.Tipo.ReadOnly = true;
            this.Tipo.Width = 52;
            // 
            // LocalDeEntrega
            // 
            this.LocalDeEntrega.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.LocalDeEntrega.DataPropertyName = "LocalDeEntrega";
            dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle15.NullValue = null;
            this.LocalDeEntrega.DefaultCellStyle = dataGridViewCellStyle15;
            this.LocalDeEntrega.HeaderText = "Local de Entrega";
            this.LocalDeEntrega.MinimumWidth = 6;
            this.LocalDeEntrega.Name = "LocalDeEntrega";
            this.LocalDeEntrega.ReadOnly = true;
            this.LocalDeEntrega.Width = 103;
            // 
            // TextoPreco
            // 
            this.TextoPreco.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.TextoPreco.DataPropertyName = "TextoPreco";
            dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.TextoPreco.DefaultCellStyle = dataGridViewCellStyle16;
            this.TextoPreco.HeaderText = "Preço_(R$/sc)";
            this.TextoPreco.MinimumWidth = 6;
            this.TextoPreco.Name = "TextoPreco";
            this.TextoPreco.ReadOnly = true;
            this.TextoPreco.Width = 125;
            // 
            // VolumeNegociado
            // 
            this.VolumeNegociado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.VolumeNegociado.DataPropertyName = "VolumeNegociado";
            dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle17.Format = "N0";
            dataGridViewCellStyle17.NullValue = null;
            this.VolumeNegociado.DefaultCellStyle = dataGridViewCellStyle17;
            this.VolumeNegociado.HeaderText = "Quantidade_Negociada_(Kg)";
            this.VolumeNegociado.MinimumWidth = 90;
            this.VolumeNegociado.Name = "VolumeNegociado";
            this.VolumeNegociado.ReadOnly = true;
            this.VolumeNegociado.Width = 90;
            // 
            // VolumeEntregue
            // 
            this.VolumeEntregue.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.VolumeEntregue.DataPropertyName = "VolumeEntregue";
            dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle18.Format = "N0";
            dataGridViewCellStyle18.NullValue = null;
            this.VolumeEntregue.DefaultCellStyle = dataGridViewCellStyle18;
            this.VolumeEntregue.HeaderText = "Quantidade_Entregue_(Kg)";
            this.VolumeEntregue.MinimumWidth = 90;
            this.VolumeEntregue.Name = "VolumeEntregue";
            this.VolumeEntregue.ReadOnly = true;
            this.VolumeEntregue.Width = 90;
            // 
            // VolumeEmTransito
            // 
            this.VolumeEmTransito.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.VolumeEmTransito.DataPropertyName = "VolumeEmTransito";
            dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle19.Format = "N0";
            dataGridViewCellStyle19.NullValue = null;
            this.VolumeEmTransito.DefaultCellStyle = dataGridViewCellStyle19;
            this.VolumeEmTransito.HeaderText = "Quantidade_em Trânsito_(Kg)";
            this.VolumeEmTransito.MinimumWidth = 90;
            this.VolumeEmTransito.Name = "VolumeEmTransito";
            this.VolumeEmTransito.ReadOnly = true;
            this.VolumeEmTransito.Width = 90;
            // 
            // SaldoAEntregar
            // 
            this.SaldoAEntregar.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.SaldoAEntregar.DataPropertyName = "SaldoAEntregar";
            dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle20.Format = "N0";
            dataGridViewCellStyle20.NullValue = null;
            this.SaldoAEntregar.DefaultCellStyle = dataGridViewCellStyle20;
            this.SaldoAEntregar.HeaderText = "Saldo_a Entregar_(Kg)";
            this.SaldoAEntregar.MinimumWidth = 90;
            this.SaldoAEntregar.Name = "SaldoAEntregar";
            this.SaldoAEntregar.ReadOnly = true;
            this.SaldoAEntregar.Width = 90;
            // 
            // VolumeFaturado
            // 
            this.VolumeFaturado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.VolumeFaturado.DataPropertyName = "VolumeFaturado";
            dataGridViewCellStyle21.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopRight;
            dataGridViewCellStyle21.Format = "N0";
            this.VolumeFaturado.DefaultCellStyle = dataGridViewCellStyle21;
            this.VolumeFaturado.HeaderText = "Quantidade_Faturada_(Kg)";
            this.VolumeFaturado.MinimumWidth = 6;
            this.VolumeFaturado.Name = "VolumeFaturado";
            this.VolumeFaturado.ReadOnly = true;
            this.VolumeFaturado.Width = 90;
            // 
            // ValorNegociado
            // 
            this.ValorNegociado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorNegociado.DataPropertyName = "ValorNegociado";
            dataGridViewCellStyle22.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle22.Format = "#,##0.00";
            this.ValorNegociado.DefaultCellStyle = dataGridViewCellStyle22;
            this.ValorNegociado.HeaderText = "Valor_Negociado_(R$)";
            this.ValorNegociado.MinimumWidth = 6;
            this.ValorNegociado.Name = "ValorNegociado";
            this.ValorNegociado.ReadOnly = true;
            this.ValorNegociado.Width = 125;
            // 
            // ValorAdiantamentos
            // 
            this.ValorAdiantamentos.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorAdiantamentos.DataPropertyName = "ValorAdiantamentos";
            dataGridViewCellStyle23.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "N2";
            dataGridViewCellStyle23.NullValue = null;
            this.ValorAdiantamentos.DefaultCellStyle = dataGridViewCellStyle23;
            this.ValorAdiantamentos.HeaderText = "Valor_Adiantamentos_(R$)";
            this.ValorAdiantamentos.MinimumWidth = 6;
            this.ValorAdiantamentos.Name = "ValorAdiantamentos";
            this.ValorAdiantamentos.ReadOnly = true;
            this.ValorAdiantamentos.Width = 125;
            // 
            // ValorLiquidoFaturado
            // 
            this.ValorLiquidoFaturado.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorLiquidoFaturado.DataPropertyName = "ValorLiquidoFaturado";
            dataGridViewCellStyle24.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "N2";
            dataGridViewCellStyle24.NullValue = null;
            this.ValorLiquidoFaturado.DefaultCellStyle = dataGridViewCellStyle24;
            this.ValorLiquidoFaturado.HeaderText = "Valor_Faturado_(R$)";
            this.ValorLiquidoFaturado.MinimumWidth = 6;
            this.ValorLiquidoFaturado.Name = "ValorLiquidoFaturado";
            this.ValorLiquidoFaturado.ReadOnly = true;
            this.ValorLiquidoFaturado.Width = 125;
            // 
            // ValorLiquidoRecebido
            // 
            this.ValorLiquidoRecebido.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ValorLiquidoRecebido.DataPropertyName = "ValorLiquidoRecebido";
            dataGridViewCellStyle25.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle25.Format = "N2";
            dataGridViewCellStyle25.NullValue = null;
            this.ValorLiquidoRecebido.DefaultCellStyle = dataGridViewCellStyle25;
            this.ValorLiquidoRecebido.HeaderText = "Valor_Recebido_(R$)";
            this.ValorLiquidoRecebido.MinimumWidth = 6;
            this.ValorLiquidoRecebido.Name = "ValorLiquidoRecebido";
            this.ValorLiquidoRecebido.ReadOnly = true;
            this.ValorLiquidoRecebido.Width = 125;
            // 
            // contratoBindingSource
            // 
            this.contratoBindingSource.DataSource = typeof(DataTransfer.DTO.ContratosDeVendaDeGraosDTO.Contrato);
            // 
            // tsDireitaSuperior
            // 
            this.tsDireitaSuperior.BackColor = System.Drawing.Color.LightSteelBlue;
            this.tsDireitaSuperior.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsDireitaSuperior.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.tsDireitaSuperior.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btIncluir,
            this.btAlterar,
            this.btExcluir,
            this.btListarFixacoes,
            this.toolStripSeparator3,
            this.btConsultarBalanco,
            this.toolStripSeparator2,
            this.btFiltrar,
            this.btAtualizar,
            this.toolStripSeparator1,
            this.toolStripDropDownButton1,
            this.toolStripSeparator5,
            this.btMaisAcoes});
            this.tsDireitaSuperior.Location = new System.Drawing.Point(0, 0);
            this.tsDireitaSuperior.MinimumSize = new System.Drawing.Size(0, 50);
            this.tsDireitaSuperior.Name = "tsDireitaSuperior";
            this.tsDireitaSuperior.Padding = new System.Windows.Forms.Padding(4);
            this.tsDireitaSuperior.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsDireitaSuperior.Size = new System.Drawing.Size(1144, 50);
            this.tsDireitaSuperior.TabIndex = 1;
            // 
            // btIncluir
            // 
            this.btIncluir.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btIncluir.Image = ((System.Drawing.Image)(resources.GetObject("btIncluir.Image")));
            this.btIncluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btIncluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btIncluir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btIncluir.Name = "btIncluir";
            this.btIncluir.Size = new System.Drawing.Size(43, 41);
            this.btIncluir.Text = "Incluir";
            this.btIncluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btIncluir.ToolTipText = "Incluir (Ins)";
            this.btIncluir.Click += new System.EventHandler(this.btIncluir_Click);
            // 
            // btAlterar
            // 
            this.btAlterar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btAlterar.Image = ((System.Drawing.Image)(resources.GetObject("btAlterar.Image")));
            this.btAlterar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAlterar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAlterar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAlterar.Name = "btAlterar";
            this.btAlterar.Size = new System.Drawing.Size(45, 41);
            this.btAlterar.Text = "Alterar";
            this.btAlterar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAlterar.ToolTipText = "Alterar (F2)";
            this.btAlterar.Click += new System.EventHandler(this.btAlterar_Click);
            // 
            // btExcluir
            // 
            this.btExcluir.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btExcluir.Image = ((System.Drawing.Image)(resources.GetObject("btExcluir.Image")));
            this.btExcluir.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btExcluir.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btExcluir.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btExcluir.Name = "btExcluir";
            this.btExcluir.Size = new System.Drawing.Size(44, 41);
            this.btExcluir.Text = "Excluir";
            this.btExcluir.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btExcluir.ToolTipText = "Excluir (Del)";
            this.btExcluir.Click += new System.EventHandler(this.btExcluir_Click);
            // 
            // btListarFixacoes
            // 
            this.btListarFixacoes.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btListarFixacoes.Image = ((System.Drawing.Image)(resources.GetObject("btListarFixacoes.Image")));
            this.btListarFixacoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btListarFixacoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btListarFixacoes.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btListarFixacoes.Name = "btListarFixacoes";
            this.btListarFixacoes.Size = new System.Drawing.Size(54, 41);
            this.btListarFixacoes.Text = "Fixações";
            this.btListarFixacoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btListarFixacoes.ToolTipText = "Listar fixações";
            this.btListarFixacoes.Click += new System.EventHandler(this.btListarFixacoes_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 42);
            // 
            // btConsultarBalanco
            // 
            this.btConsultarBalanco.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btConsultarBalanco.Image = ((System.Drawing.Image)(resources.GetObject("btConsultarBalanco.Image")));
            this.btConsultarBalanco.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btConsultarBalanco.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btConsultarBalanco.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btConsultarBalanco.Name = "btConsultarBalanco";
            this.btConsultarBalanco.Size = new System.Drawing.Size(51, 41);
            this.btConsultarBalanco.Text = "Balanço";
            this.btConsultarBalanco.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btConsultarBalanco.ToolTipText = "Consultar balanço";
            this.btConsultarBalanco.Click += new System.EventHandler(this.btConsultarBalanco_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 42);
            // 
            // btFiltrar
            // 
            this.btFiltrar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btFiltrar.Image = ((System.Drawing.Image)(resources.GetObject("btFiltrar.Image")));
            this.btFiltrar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btFiltrar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFiltrar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btFiltrar.Name = "btFiltrar";
            this.btFiltrar.Size = new System.Drawing.Size(50, 41);
            this.btFiltrar.Text = "Filtrar";
            this.btFiltrar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btFiltrar.DropDownOpening += new System.EventHandler(this.btFiltrar_DropDownOpening);
            this.btFiltrar.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.btFiltrar_DropDownItemClicked);
            // 
            // btAtualizar
            // 
            this.btAtualizar.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btAtualizar.Image = global::GarraNo.Properties.Resources.refresh;
            this.btAtualizar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btAtualizar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btAtualizar.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btAtualizar.Name = "btAtualizar";
            this.btAtualizar.Size = new System.Drawing.Size(56, 41);
            this.btAtualizar.Text = "Atualizar";
            this.btAtualizar.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btAtualizar.ToolTipText = "Atualizar (F5)";
            this.btAtualizar.Click += new System.EventHandler(this.btAtualizar_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 42);
            // 
            // toolStripDropDownButton1
            // 
            this.toolStripDropDownButton1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnExportarParaExcel,
            this.mnExportarParaPdf});
            this.toolStripDropDownButton1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.toolStripDropDownButton1.Image = global::GarraNo.Properties.Resources.baseline_get_app_black_18dp;
            this.toolStripDropDownButton1.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripDropDownButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripDropDownButton1.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.toolStripDropDownButton1.Name = "toolStripDropDownButton1";
            this.toolStripDropDownButton1.Size = new System.Drawing.Size(63, 41);
            this.toolStripDropDownButton1.Text = "Exportar";
            this.toolStripDropDownButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnExportarParaExcel
            // 
            this.mnExportarParaExcel.Image = global::GarraNo.Properties.Resources.page_white_excel;
            this.mnExportarParaExcel.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaExcel.Name = "mnExportarParaExcel";
            this.mnExportarParaExcel.ShortcutKeys = System.Windows.Forms.Keys.F6;
            this.mnExportarParaExcel.Size = new System.Drawing.Size(118, 22);
            this.mnExportarParaExcel.Text = "Excel";
            this.mnExportarParaExcel.Click += new System.EventHandler(this.mnExportarParaExcel_Click);
            // 
            // mnExportarParaPdf
            // 
            this.mnExportarParaPdf.Image = global::GarraNo.Properties.Resources.page_white_acrobat;
            this.mnExportarParaPdf.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnExportarParaPdf.Name = "mnExportarParaPdf";
            this.mnExportarParaPdf.ShortcutKeys = System.Windows.Forms.Keys.F7;
            this.mnExportarParaPdf.Size = new System.Drawing.Size(118, 22);
            this.mnExportarParaPdf.Text = "Pdf";
            this.mnExportarParaPdf.Click += new System.EventHandler(this.mnExportarParaPdf_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 42);
            // 
            // btMaisAcoes
            // 
            this.btMaisAcoes.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnGerarPrevisoes,
            this.mnConsultarPrevisoes,
            this.toolStripSeparator6,
            this.mnConsultar,
            this.toolStripSeparator7,
            this.mnSelecionarColunas,
            this.toolStripSeparator8,
            this.mnAnexarDocumento,
            this.mnConsultarAnexo});
            this.btMaisAcoes.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.btMaisAcoes.Image = global::GarraNo.Properties.Resources.baseline_menu_black_18dp;
            this.btMaisAcoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.btMaisAcoes.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btMaisAcoes.Margin = new System.Windows.Forms.Padding(0, 1, 4, 0);
            this.btMaisAcoes.Name = "btMaisAcoes";
            this.btMaisAcoes.Size = new System.Drawing.Size(77, 41);
            this.btMaisAcoes.Text = "Mais Ações";
            this.btMaisAcoes.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            // 
            // mnGerarPrevisoes
            // 
            this.mnGerarPrevisoes.Image = global::GarraNo.Properties.Resources.calendar_add;
            this.mnGerarPrevisoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnGerarPrevisoes.Name = "mnGerarPrevisoes";
            this.mnGerarPrevisoes.Size = new System.Drawing.Size(191, 22);
            this.mnGerarPrevisoes.Text = "Gerar previsões...";
            this.mnGerarPrevisoes.Click += new System.EventHandler(this.mnGerarPrevisoes_Click);
            // 
            // mnConsultarPrevisoes
            // 
            this.mnConsultarPrevisoes.Image = global::GarraNo.Properties.Resources.calendar;
            this.mnConsultarPrevisoes.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarPrevisoes.Name = "mnConsultarPrevisoes";
            this.mnConsultarPrevisoes.Size = new System.Drawing.Size(191, 22);
            this.mnConsultarPrevisoes.Text = "Consultar previsões...";
            this.mnConsultarPrevisoes.Click += new System.EventHandler(this.mnConsultarPrevisoes_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(188, 6);
            // 
            // mnConsultar
            // 
            this.mnConsultar.Image = global::GarraNo.Properties.Resources.page_white_find;
            this.mnConsultar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultar.Name = "mnConsultar";
            this.mnConsultar.Size = new System.Drawing.Size(191, 22);
            this.mnConsultar.Text = "Consultar...";
            this.mnConsultar.Click += new System.EventHandler(this.mnConsultar_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(188, 6);
            // 
            // mnSelecionarColunas
            // 
            this.mnSelecionarColunas.Image = global::GarraNo.Properties.Resources.text_columns;
            this.mnSelecionarColunas.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnSelecionarColunas.Name = "mnSelecionarColunas";
            this.mnSelecionarColunas.Size = new System.Drawing.Size(191, 22);
            this.mnSelecionarColunas.Text = "Selecionar colunas...";
            this.mnSelecionarColunas.Click += new System.EventHandler(this.mnSelecionarColunas_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(188, 6);
            // 
            // mnAnexarDocumento
            // 
            this.mnAnexarDocumento.Image = global::GarraNo.Properties.Resources.attach;
            this.mnAnexarDocumento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnAnexarDocumento.Name = "mnAnexarDocumento";
            this.mnAnexarDocumento.Size = new System.Drawing.Size(191, 22);
            this.mnAnexarDocumento.Text = "Anexar documento(s)...";
            this.mnAnexarDocumento.Click += new System.EventHandler(this.mnAnexarDocumento_Click);
            // 
            // mnConsultarAnexo
            // 
            this.mnConsultarAnexo.Image = global::GarraNo.Properties.Resources.page_attach;
            this.mnConsultarAnexo.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnConsultarAnexo.Name = "mnConsultarAnexo";
            this.mnConsultarAnexo.Size = new System.Drawing.Size(191, 22);
            this.mnConsultarAnexo.Text = "Consultar anexos...";
            this.mnConsultarAnexo.Click += new System.EventHandler(this.mnConsultarAnexo_Click);
            // 
            // FContratosDeVendaDeGraos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1144, 448);
            this.Controls.Add(this.cbAnosAgricolas);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.tsDireitaSuperior);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "FContratosDeVendaDeGraos";
            this.ShowInTaskbar = false;
            this.Text = "044 - Contratos de venda de grãos";
            this.Load += new System.EventHandler(this.view_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contratoBindingSource)).EndInit();
            this.tsDireitaSuperior.ResumeLayout(false);
            this.tsDireitaSuperior.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip tsDireitaSuperior;
        private System.Windows.Forms.ToolStripButton btIncluir;
        private System.Windows.Forms.ToolStripButton btAlterar;
        private System.Windows.Forms.ToolStripButton btExcluir;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.BindingSource contratoBindingSource;
        private System.Windows.Forms.ComboBox cbAnosAgricolas;
        private System.Windows.Forms.ToolStripDropDownButton btFiltrar;
        public System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btListarFixacoes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton btConsultarBalanco;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.DataGridViewImageColumn Imagem;
        private System.Windows.Forms.DataGridViewTextBoxColumn Id;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDoContrato;
        private System.Windows.Forms.DataGridViewTextBoxColumn Numero;
        private System.Windows.Forms.DataGridViewTextBoxColumn NumeroDoContratoDoCliente;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEntregaInicial;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeEntregaFinal;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeVencimentoInicial;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataDeVencimentoFinal;
        private System.Windows.Forms.DataGridViewTextBoxColumn Situacao;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDaEmpresa;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCliente;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoCorretor;
        private System.Windows.Forms.DataGridViewTextBoxColumn NomeDoItemDeEstoque;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tipo;
        private System.Windows.Forms.DataGridViewTextBoxColumn LocalDeEntrega;
        private System.Windows.Forms.DataGridViewTextBoxColumn TextoPreco;
        private System.Windows.Forms.DataGridViewTextBoxColumn VolumeNegociado;
        private System.Windows.Forms.DataGridViewTextBoxColumn VolumeEntregue;
        private System.Windows.Forms.DataGridViewTextBoxColumn VolumeEmTransito;
        private System.Windows.Forms.DataGridViewTextBoxColumn SaldoAEntregar;
        private System.Windows.Forms.DataGridViewTextBoxColumn VolumeFaturado;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorNegociado;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorAdiantamentos;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorLiquidoFaturado;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValorLiquidoRecebido;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButton1;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaExcel;
        private System.Windows.Forms.ToolStripMenuItem mnExportarParaPdf;
        private System.Windows.Forms.ToolStripDropDownButton btMaisAcoes;
        private System.Windows.Forms.ToolStripMenuItem mnGerarPrevisoes;
        private System.Windows.Forms.ToolStripMenuItem mnConsultarPrevisoes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem mnConsultar;
        private System.Windows.Forms.ToolStripMenuItem mnSelecionarColunas;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem mnAnexarDocumento;
        private System.Windows.Forms.ToolStripMenuItem mnConsultarAnexo;
        private System.Windows.Forms.ToolStripButton btAtualizar;
    }
}
