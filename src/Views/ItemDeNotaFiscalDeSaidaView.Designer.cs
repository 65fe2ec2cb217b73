namespace GarraNo.Views
{
    partial class ItemDeNotaFiscalDeSaidaView
    {
        #region Componentes

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btSelecionarContaCredito = new System.Windows.Forms.Button();
            this.btSelecionarCentroDeCustoCredito = new System.Windows.Forms.Button();
            this.btSelecionarUnidadeDeNegocioCredito = new System.Windows.Forms.Button();
            this.btSelecionarImovelRural = new System.Windows.Forms.Button();
            this.btDesvincularContratoDeServicos = new System.Windows.Forms.PictureBox();
            this.btDesvncularLocalDeArmazenagem = new System.Windows.Forms.PictureBox();
            this.btIncluirItemDeEstoque = new System.Windows.Forms.Button();
            this.btIncluirUnidadeDeMedida = new System.Windows.Forms.Button();
            this.btDesvincularContratoDeVendaDeGraos = new System.Windows.Forms.PictureBox();
            this.btSelecionarContaDebito = new System.Windows.Forms.Button();
            this.btSelecionarCentroDeCustoDebito = new System.Windows.Forms.Button();
            this.btSelecionarUnidadeDeNegocioDebito = new System.Windows.Forms.Button();
            this.btAtualizarItensDeEstoque = new System.Windows.Forms.Button();
            this.btSelecionarLote = new System.Windows.Forms.Button();
            this.lkLancarIS = new System.Windows.Forms.LinkLabel();
            this.btAlterarIbsCbs = new System.Windows.Forms.Button();
            this.btAlterarIpi = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.btCancelar = new System.Windows.Forms.Button();
            this.lbContabilizacao = new System.Windows.Forms.Label();
            this.lbContaCredito = new System.Windows.Forms.Label();
            this.lbUnidadeDeNegocioCredito = new System.Windows.Forms.Label();
            this.tbEspecificacoes = new System.Windows.Forms.TextBox();
            this.tbQuantidade = new GRBase.components.NumericTextBox();
            this.panelDadosFiscais = new System.Windows.Forms.Panel();
            this.panelNovosTributos = new System.Windows.Forms.FlowLayoutPanel();
            this.label27 = new System.Windows.Forms.Label();
            this.tbAliquotaIcmsInterestadual = new GRBase.components.NumericTextBox();
            this.tbValorIcmsUfDestino = new GRBase.components.NumericTextBox();
            this.tbAliquotaIcmsUFDestino = new GRBase.components.NumericTextBox();
            this.tbValorBcIcmsUfDestino = new GRBase.components.NumericTextBox();
            this.label26 = new System.Windows.Forms.Label();
            this.lbPercDiferimentoIcms = new System.Windows.Forms.Label();
            this.tbPercDiferimentoIcms = new GRBase.components.NumericTextBox();
            this.label11 = new System.Windows.Forms.Label();
            this.tbPercReducaoBcIcms = new GRBase.components.NumericTextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.lbCstIcms = new System.Windows.Forms.Label();
            this.lbCsosn = new System.Windows.Forms.Label();
            this.panelCstCson = new System.Windows.Forms.FlowLayoutPanel();
            this.tbCsosn = new System.Windows.Forms.TextBox();
            this.tbCstIcms = new System.Windows.Forms.TextBox();
            this.tbCodigoBeneficioFiscalUF = new System.Windows.Forms.TextBox();
            this.lbCodigoBeneficioFiscalUF = new System.Windows.Forms.Label();
            this.tbAliquotaIcmsDesonerado = new GRBase.components.NumericTextBox();
            this.tbValorBcIcmsDesonerado = new GRBase.components.NumericTextBox();
            this.btSelecionarCfopSaida = new System.Windows.Forms.Button();
            this.btSelecionarModalidadeBcIcmsSt = new System.Windows.Forms.Button();
            this.tbModalidadeBcIcmsSt = new System.Windows.Forms.TextBox();
            this.btSelecionarMotivoDesoneracaoIcms = new System.Windows.Forms.Button();
            this.tbMotivoDesoneracaoIcms = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.tbValorIcmsDesonerado = new GRBase.components.NumericTextBox();
            this.tbAliquotaCofinsSt = new GRBase.components.NumericTextBox();
            this.tbValorBcCofinsSt = new GRBase.components.NumericTextBox();
            this.tbAliquotaCofins = new GRBase.components.NumericTextBox();
            this.tbValorBcCofins = new GRBase.components.NumericTextBox();
            this.btSelecionarCstCofins = new System.Windows.Forms.Button();
            this.tbCstCofins = new System.Windows.Forms.TextBox();
            this.tbAliquotaPisSt = new GRBase.components.NumericTextBox();
            this.tbValorBcPisSt = new GRBase.components.NumericTextBox();
            this.tbAliquotaPis = new GRBase.components.NumericTextBox();
            this.tbValorBcPis = new GRBase.components.NumericTextBox();
            this.btSelecionarCstPis = new System.Windows.Forms.Button();
            this.tbCstPis = new System.Windows.Forms.TextBox();
            this.btSelecionarModalidadeBcIcms = new System.Windows.Forms.Button();
            this.tbModalidadeBcIcms = new System.Windows.Forms.TextBox();
            this.btSelecionarCstCsosn = new System.Windows.Forms.Button();
            this.tbAliquotaIcmsSt = new GRBase.components.NumericTextBox();
            this.tbValorBcIcmsSt = new GRBase.components.NumericTextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.tbAliquotaIcms = new GRBase.components.NumericTextBox();
            this.tbValorBcIcms = new GRBase.components.NumericTextBox();
            this.label13 = new System.Windows.Forms.Label();
            this.lbDadosFiscais = new System.Windows.Forms.Label();
            this.tbValorIcms = new GRBase.components.NumericTextBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.tbValorIcmsSt = new GRBase.components.NumericTextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.tbValorCofinsSt = new GRBase.components.NumericTextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.tbValorPis = new GRBase.components.NumericTextBox();
            this.tbValorPisSt = new GRBase.components.NumericTextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tbValorCofins = new GRBase.components.NumericTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbCfopSaida = new GRBase.components.NumericTextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.tbValorIbsCbs = new GRBase.components.NumericTextBox();
            this.lbValorIbsCbs = new System.Windows.Forms.Label();
            this.lbTituloOrigem = new System.Windows.Forms.Label();
            this.lbCalculoDoValorLiquido = new System.Windows.Forms.Label();
            this.lbLocalDeArmazenagem = new System.Windows.Forms.Label();
            this.tbValorIpi = new GRBase.components.NumericTextBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label19 = new System.Windows.Forms.Label();
            this.tbValorOutrasDespesas = new GRBase.components.NumericTextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.tbValorSeguro = new GRBase.components.NumericTextBox();
            this.tbValorFrete = new GRBase.components.NumericTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.tbValorLiquido = new GRBase.components.NumericTextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.tbValorDesconto = new GRBase.components.NumericTextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tbValorTotal = new GRBase.components.NumericTextBox();
            this.tbValorUnitario = new GRBase.components.NumericTextBox();
            this.layoutExterno = new System.Windows.Forms.TableLayoutPanel();
            this.panelDados = new System.Windows.Forms.Panel();
            this.layoutInterno = new System.Windows.Forms.TableLayoutPanel();
            this.tbInformacoesAdicionais = new System.Windows.Forms.TextBox();
            this.lbInformacoesAdicionais = new System.Windows.Forms.Label();
            this.panelLavouras = new System.Windows.Forms.TableLayoutPanel();
            this.gridLavourasDeOrigem = new System.Windows.Forms.DataGridView();
            this.BtRemover = new System.Windows.Forms.DataGridViewImageColumn();
            this.descricaoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.quantidadeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.btAdicionarLavoura = new System.Windows.Forms.Label();
            this.lbLavouras = new System.Windows.Forms.Label();
            this.panelUnidadeDeNegocioDebito = new System.Windows.Forms.Panel();
            this.tbUnidadeDeNegocioDebito = new System.Windows.Forms.TextBox();
            this.panelCentroDeCustoDebito = new System.Windows.Forms.Panel();
            this.tbCentroDeCustoDebito = new System.Windows.Forms.TextBox();
            this.panelContaDebito = new System.Windows.Forms.Panel();
            this.tbContaDebito = new System.Windows.Forms.TextBox();
            this.lbUnidadeDeNegocioDebito = new System.Windows.Forms.Label();
            this.lbCentroDeCustoDebito = new System.Windows.Forms.Label();
            this.lbContaDebito = new System.Windows.Forms.Label();
            this.panelImovelRural = new System.Windows.Forms.Panel();
            this.btDesvincularImovelRural = new System.Windows.Forms.PictureBox();
            this.tbImovelRural = new System.Windows.Forms.TextBox();
            this.lbImovelRural = new System.Windows.Forms.Label();
            this.panelUnidadeDeNegocioCredito = new System.Windows.Forms.Panel();
            this.tbUnidadeDeNegocioCredito = new System.Windows.Forms.TextBox();
            this.panelCentroDeCustoCredito = new System.Windows.Forms.Panel();
            this.tbCentroDeCustoCredito = new System.Windows.Forms.TextBox();
            this.lbCentroDeCustoCredito = new System.Windows.Forms.Label();
            this.panelContaCredito = new System.Windows.Forms.Panel();
            this.tbContaCredito = new System.Windows.Forms.TextBox();
            this.panelValores = new System.Windows.Forms.Panel();
            this.panelCalculoValores = new System.Windows.Forms.Panel();
            this.panelContratoDeServicos = new System.Windows.Forms.FlowLayoutPanel();
            this.lookupContratoDeServicos = new GRBase.components.LookupTextBox();
            this.panelLocalDeArmazenagem = new System.Windows.Forms.FlowLayoutPanel();
            this.cbLocalDeArmazenagem = new System.Windows.Forms.ComboBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lookupItemDeEstoque = new GRBase.components.LookupTextBox();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panelLote = new System.Windows.Forms.Panel();
            this.tbDescricaoDoLote = new System.Windows.Forms.TextBox();
            this.panelRomaneio = new System.Windows.Forms.FlowLayoutPanel();
            this.lbRomaneio = new System.Windows.Forms.Label();
            this.tbNumeroDoRomaneio = new System.Windows.Forms.TextBox();
            this.btAcoesRomaneio = new System.Windows.Forms.Button();
            this.lbLote = new System.Windows.Forms.Label();
            this.lookupUnidadeDeMedida = new GRBase.components.LookupTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lbContratoDeVendaDeGraos = new System.Windows.Forms.Label();
            this.panelContratoDeVendaDeGraos = new System.Windows.Forms.Panel();
            this.lookupContratoDeVendaDeGraos = new GRBase.components.LookupTextBox();
            this.lbContratoDeServicos = new System.Windows.Forms.Label();
            this.panelBotoes = new System.Windows.Forms.Panel();
            this.ckIsIsentoDeRetencoes = new System.Windows.Forms.CheckBox();
            this.mnRomaneio = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miIncluirRomaneio = new System.Windows.Forms.ToolStripMenuItem();
            this.miAlterarRomaneio = new System.Windows.Forms.ToolStripMenuItem();
            this.miVincularRomaneio = new System.Windows.Forms.ToolStripMenuItem();
            this.miDesvincularRomaneio = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularContratoDeServicos)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvncularLocalDeArmazenagem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularContratoDeVendaDeGraos)).BeginInit();
            this.panelDadosFiscais.SuspendLayout();
            this.panelNovosTributos.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelCstCson.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.layoutExterno.SuspendLayout();
            this.panelDados.SuspendLayout();
            this.layoutInterno.SuspendLayout();
            this.panelLavouras.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLavourasDeOrigem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelUnidadeDeNegocioDebito.SuspendLayout();
            this.panelCentroDeCustoDebito.SuspendLayout();
            this.panelContaDebito.SuspendLayout();
            this.panelImovelRural.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularImovelRural)).BeginInit();
            this.panelUnidadeDeNegocioCredito.SuspendLayout();
            this.panelCentroDeCustoCredito.SuspendLayout();
            this.panelContaCredito.SuspendLayout();
            this.panelValores.SuspendLayout();
            this.panelCalculoValores.SuspendLayout();
            this.panelContratoDeServicos.SuspendLayout();
            this.panelLocalDeArmazenagem.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panelLote.SuspendLayout();
            this.panelRomaneio.SuspendLayout();
            this.panelContratoDeVendaDeGraos.SuspendLayout();
            this.panelBotoes.SuspendLayout();
            this.mnRomaneio.SuspendLayout();
            this.SuspendLayout();
            // 
            // btSelecionarContaCredito
            // 
            this.btSelecionarContaCredito.AutoSize = true;
            this.btSelecionarContaCredito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarContaCredito.FlatAppearance.BorderSize = 0;
            this.btSelecionarContaCredito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarContaCredito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarContaCredito.Name = "btSelecionarContaCredito";
            this.btSelecionarContaCredito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarContaCredito.TabIndex = 1;
            this.btSelecionarContaCredito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarContaCredito, "Procurar conta (F5)");
            this.btSelecionarContaCredito.UseVisualStyleBackColor = true;
            this.btSelecionarContaCredito.Click += new System.EventHandler(this.btSelecionarContaContabilCredito_Click);
            // 
            // btSelecionarCentroDeCustoCredito
            // 
            this.btSelecionarCentroDeCustoCredito.AutoSize = true;
            this.btSelecionarCentroDeCustoCredito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCentroDeCustoCredito.FlatAppearance.BorderSize = 0;
            this.btSelecionarCentroDeCustoCredito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarCentroDeCustoCredito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarCentroDeCustoCredito.Name = "btSelecionarCentroDeCustoCredito";
            this.btSelecionarCentroDeCustoCredito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCentroDeCustoCredito.TabIndex = 1;
            this.btSelecionarCentroDeCustoCredito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarCentroDeCustoCredito, "Procurar conta (F5)");
            this.btSelecionarCentroDeCustoCredito.UseVisualStyleBackColor = true;
            this.btSelecionarCentroDeCustoCredito.Click += new System.EventHandler(this.btSelecionarCentroDeCustosCredito_Click);
            // 
            // btSelecionarUnidadeDeNegocioCredito
            // 
            this.btSelecionarUnidadeDeNegocioCredito.AutoSize = true;
            this.btSelecionarUnidadeDeNegocioCredito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarUnidadeDeNegocioCredito.FlatAppearance.BorderSize = 0;
            this.btSelecionarUnidadeDeNegocioCredito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarUnidadeDeNegocioCredito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarUnidadeDeNegocioCredito.Name = "btSelecionarUnidadeDeNegocioCredito";
            this.btSelecionarUnidadeDeNegocioCredito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarUnidadeDeNegocioCredito.TabIndex = 1;
            this.btSelecionarUnidadeDeNegocioCredito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarUnidadeDeNegocioCredito, "Procurar conta (F5)");
            this.btSelecionarUnidadeDeNegocioCredito.UseVisualStyleBackColor = true;
            this.btSelecionarUnidadeDeNegocioCredito.Click += new System.EventHandler(this.btSelecionarUnidadeDeNegocioCredito_Click);
            // 
            // btSelecionarImovelRural
            // 
            this.btSelecionarImovelRural.AutoSize = true;
            this.btSelecionarImovelRural.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarImovelRural.FlatAppearance.BorderSize = 0;
            this.btSelecionarImovelRural.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarImovelRural.Margin = new System.Windows.Forms.Padding(1, 3, 3, 3);
            this.btSelecionarImovelRural.Name = "btSelecionarImovelRural";
            this.btSelecionarImovelRural.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarImovelRural.TabIndex = 1;
            this.btSelecionarImovelRural.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarImovelRural, "Selecionar");
            this.btSelecionarImovelRural.UseVisualStyleBackColor = true;
            this.btSelecionarImovelRural.Click += new System.EventHandler(this.btSelecionarImovelRural_Click);
            // 
            // btDesvincularContratoDeServicos
            // 
            this.btDesvincularContratoDeServicos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btDesvincularContratoDeServicos.BackColor = System.Drawing.Color.White;
            this.btDesvincularContratoDeServicos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btDesvincularContratoDeServicos.Image = global::GarraNo.Properties.Resources.edit_clear;
            this.btDesvincularContratoDeServicos.Location = new System.Drawing.Point(640, 5);
            this.btDesvincularContratoDeServicos.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.btDesvincularContratoDeServicos.Name = "btDesvincularContratoDeServicos";
            this.btDesvincularContratoDeServicos.Size = new System.Drawing.Size(17, 17);
            this.btDesvincularContratoDeServicos.TabIndex = 85;
            this.btDesvincularContratoDeServicos.TabStop = false;
            this.toolTip.SetToolTip(this.btDesvincularContratoDeServicos, "Desvincular");
            // 
            // btDesvncularLocalDeArmazenagem
            // 
            this.btDesvncularLocalDeArmazenagem.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btDesvncularLocalDeArmazenagem.BackColor = System.Drawing.Color.White;
            this.btDesvncularLocalDeArmazenagem.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btDesvncularLocalDeArmazenagem.Image = global::GarraNo.Properties.Resources.edit_clear;
            this.btDesvncularLocalDeArmazenagem.Location = new System.Drawing.Point(643, 5);
            this.btDesvncularLocalDeArmazenagem.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.btDesvncularLocalDeArmazenagem.Name = "btDesvncularLocalDeArmazenagem";
            this.btDesvncularLocalDeArmazenagem.Size = new System.Drawing.Size(17, 17);
            this.btDesvncularLocalDeArmazenagem.TabIndex = 84;
            this.btDesvncularLocalDeArmazenagem.TabStop = false;
            this.toolTip.SetToolTip(this.btDesvncularLocalDeArmazenagem, "Desvincular");
            this.btDesvncularLocalDeArmazenagem.Click += new System.EventHandler(this.btDesvincularLocalDeArmazenagem_Click);
            // 
            // btIncluirItemDeEstoque
            // 
            this.btIncluirItemDeEstoque.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btIncluirItemDeEstoque.FlatAppearance.BorderSize = 0;
            this.btIncluirItemDeEstoque.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btIncluirItemDeEstoque.Image = global::GarraNo.Properties.Resources.add_16;
            this.btIncluirItemDeEstoque.Location = new System.Drawing.Point(643, 4);
            this.btIncluirItemDeEstoque.Margin = new System.Windows.Forms.Padding(0);
            this.btIncluirItemDeEstoque.Name = "btIncluirItemDeEstoque";
            this.btIncluirItemDeEstoque.Size = new System.Drawing.Size(18, 18);
            this.btIncluirItemDeEstoque.TabIndex = 1;
            this.btIncluirItemDeEstoque.TabStop = false;
            this.toolTip.SetToolTip(this.btIncluirItemDeEstoque, "Incluir item de estoque");
            this.btIncluirItemDeEstoque.UseVisualStyleBackColor = true;
            this.btIncluirItemDeEstoque.Click += new System.EventHandler(this.btIncluirItemDeEstoque_Click);
            // 
            // btIncluirUnidadeDeMedida
            // 
            this.btIncluirUnidadeDeMedida.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btIncluirUnidadeDeMedida.FlatAppearance.BorderSize = 0;
            this.btIncluirUnidadeDeMedida.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btIncluirUnidadeDeMedida.Image = global::GarraNo.Properties.Resources.add_16;
            this.btIncluirUnidadeDeMedida.Location = new System.Drawing.Point(136, 5);
            this.btIncluirUnidadeDeMedida.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.btIncluirUnidadeDeMedida.Name = "btIncluirUnidadeDeMedida";
            this.btIncluirUnidadeDeMedida.Size = new System.Drawing.Size(18, 18);
            this.btIncluirUnidadeDeMedida.TabIndex = 1;
            this.btIncluirUnidadeDeMedida.TabStop = false;
            this.toolTip.SetToolTip(this.btIncluirUnidadeDeMedida, "Incluir unidade");
            this.btIncluirUnidadeDeMedida.UseVisualStyleBackColor = true;
            this.btIncluirUnidadeDeMedida.Click += new System.EventHandler(this.btIncluirUnidadeDeMedida_Click);
            // 
            // btDesvincularContratoDeVendaDeGraos
            // 
            this.btDesvincularContratoDeVendaDeGraos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btDesvincularContratoDeVendaDeGraos.BackColor = System.Drawing.Color.White;
            this.btDesvincularContratoDeVendaDeGraos.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btDesvincularContratoDeVendaDeGraos.Image = global::GarraNo.Properties.Resources.edit_clear;
            this.btDesvincularContratoDeVendaDeGraos.Location = new System.Drawing.Point(640, 5);
            this.btDesvincularContratoDeVendaDeGraos.Margin = new System.Windows.Forms.Padding(1, 3, 1, 3);
            this.btDesvincularContratoDeVendaDeGraos.Name = "btDesvincularContratoDeVendaDeGraos";
            this.btDesvincularContratoDeVendaDeGraos.Size = new System.Drawing.Size(17, 17);
            this.btDesvincularContratoDeVendaDeGraos.TabIndex = 85;
            this.btDesvincularContratoDeVendaDeGraos.TabStop = false;
            this.toolTip.SetToolTip(this.btDesvincularContratoDeVendaDeGraos, "Desvincular contrato");
            this.btDesvincularContratoDeVendaDeGraos.Click += new System.EventHandler(this.btDesvincularContratoDeVendaDeGraos_Click);
            // 
            // btSelecionarContaDebito
            // 
            this.btSelecionarContaDebito.AutoSize = true;
            this.btSelecionarContaDebito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarContaDebito.FlatAppearance.BorderSize = 0;
            this.btSelecionarContaDebito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarContaDebito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarContaDebito.Name = "btSelecionarContaDebito";
            this.btSelecionarContaDebito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarContaDebito.TabIndex = 1;
            this.btSelecionarContaDebito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarContaDebito, "Procurar conta (F5)");
            this.btSelecionarContaDebito.UseVisualStyleBackColor = true;
            this.btSelecionarContaDebito.Click += new System.EventHandler(this.btSelecionarContaContabilDebito_Click);
            // 
            // btSelecionarCentroDeCustoDebito
            // 
            this.btSelecionarCentroDeCustoDebito.AutoSize = true;
            this.btSelecionarCentroDeCustoDebito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCentroDeCustoDebito.FlatAppearance.BorderSize = 0;
            this.btSelecionarCentroDeCustoDebito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarCentroDeCustoDebito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarCentroDeCustoDebito.Name = "btSelecionarCentroDeCustoDebito";
            this.btSelecionarCentroDeCustoDebito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCentroDeCustoDebito.TabIndex = 1;
            this.btSelecionarCentroDeCustoDebito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarCentroDeCustoDebito, "Procurar conta (F5)");
            this.btSelecionarCentroDeCustoDebito.UseVisualStyleBackColor = true;
            this.btSelecionarCentroDeCustoDebito.Click += new System.EventHandler(this.btSelecionarCentroDeCustosDebito_Click);
            // 
            // btSelecionarUnidadeDeNegocioDebito
            // 
            this.btSelecionarUnidadeDeNegocioDebito.AutoSize = true;
            this.btSelecionarUnidadeDeNegocioDebito.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarUnidadeDeNegocioDebito.FlatAppearance.BorderSize = 0;
            this.btSelecionarUnidadeDeNegocioDebito.Location = new System.Drawing.Point(636, 2);
            this.btSelecionarUnidadeDeNegocioDebito.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.btSelecionarUnidadeDeNegocioDebito.Name = "btSelecionarUnidadeDeNegocioDebito";
            this.btSelecionarUnidadeDeNegocioDebito.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarUnidadeDeNegocioDebito.TabIndex = 1;
            this.btSelecionarUnidadeDeNegocioDebito.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarUnidadeDeNegocioDebito, "Procurar conta (F5)");
            this.btSelecionarUnidadeDeNegocioDebito.UseVisualStyleBackColor = true;
            this.btSelecionarUnidadeDeNegocioDebito.Click += new System.EventHandler(this.btSelecionarUnidadeDeNegocioDebito_Click);
            // 
            // btAtualizarItensDeEstoque
            // 
            this.btAtualizarItensDeEstoque.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAtualizarItensDeEstoque.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAtualizarItensDeEstoque.FlatAppearance.BorderSize = 0;
            this.btAtualizarItensDeEstoque.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btAtualizarItensDeEstoque.Image = global::GarraNo.Properties.Resources.baseline_refresh_black_18dp;
            this.btAtualizarItensDeEstoque.Location = new System.Drawing.Point(621, 4);
            this.btAtualizarItensDeEstoque.Margin = new System.Windows.Forms.Padding(0);
            this.btAtualizarItensDeEstoque.Name = "btAtualizarItensDeEstoque";
            this.btAtualizarItensDeEstoque.Size = new System.Drawing.Size(18, 18);
            this.btAtualizarItensDeEstoque.TabIndex = 40;
            this.btAtualizarItensDeEstoque.TabStop = false;
            this.toolTip.SetToolTip(this.btAtualizarItensDeEstoque, "Atualizar");
            this.btAtualizarItensDeEstoque.UseVisualStyleBackColor = true;
            this.btAtualizarItensDeEstoque.Click += new System.EventHandler(this.btAtualizarItensDeEstoque_Click);
            // 
            // btSelecionarLote
            // 
            this.btSelecionarLote.AutoSize = true;
            this.btSelecionarLote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarLote.Location = new System.Drawing.Point(245, 2);
            this.btSelecionarLote.Margin = new System.Windows.Forms.Padding(0, 2, 2, 2);
            this.btSelecionarLote.Name = "btSelecionarLote";
            this.btSelecionarLote.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarLote.TabIndex = 39;
            this.btSelecionarLote.Text = "...";
            this.toolTip.SetToolTip(this.btSelecionarLote, "Selecionar");
            this.btSelecionarLote.UseVisualStyleBackColor = true;
            this.btSelecionarLote.Click += new System.EventHandler(this.btSelecionarLote_Click);
            // 
            // lkLancarIS
            // 
            this.lkLancarIS.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lkLancarIS.AutoSize = true;
            this.lkLancarIS.BackColor = System.Drawing.SystemColors.Control;
            this.lkLancarIS.Location = new System.Drawing.Point(8, 0);
            this.lkLancarIS.Margin = new System.Windows.Forms.Padding(8, 0, 0, 0);
            this.lkLancarIS.Name = "lkLancarIS";
            this.lkLancarIS.Size = new System.Drawing.Size(52, 13);
            this.lkLancarIS.TabIndex = 58;
            this.lkLancarIS.TabStop = true;
            this.lkLancarIS.Text = "Lançar IS";
            this.toolTip.SetToolTip(this.lkLancarIS, "Incluir item (Ins)");
            this.lkLancarIS.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkLancarIS_LinkClicked);
            // 
            // btAlterarIbsCbs
            // 
            this.btAlterarIbsCbs.AutoSize = true;
            this.btAlterarIbsCbs.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAlterarIbsCbs.Location = new System.Drawing.Point(425, 305);
            this.btAlterarIbsCbs.Name = "btAlterarIbsCbs";
            this.btAlterarIbsCbs.Size = new System.Drawing.Size(29, 23);
            this.btAlterarIbsCbs.TabIndex = 63;
            this.btAlterarIbsCbs.TabStop = false;
            this.btAlterarIbsCbs.Text = "...";
            this.toolTip.SetToolTip(this.btAlterarIbsCbs, "Consultar/alterar");
            this.btAlterarIbsCbs.UseVisualStyleBackColor = true;
            this.btAlterarIbsCbs.Click += new System.EventHandler(this.btAlterarIbsCbs_Click);
            // 
            // btAlterarIpi
            // 
            this.btAlterarIpi.AutoSize = true;
            this.btAlterarIpi.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAlterarIpi.Location = new System.Drawing.Point(87, 238);
            this.btAlterarIpi.Name = "btAlterarIpi";
            this.btAlterarIpi.Size = new System.Drawing.Size(29, 23);
            this.btAlterarIpi.TabIndex = 64;
            this.btAlterarIpi.TabStop = false;
            this.btAlterarIpi.Text = "...";
            this.toolTip.SetToolTip(this.btAlterarIpi, "Consultar/alterar");
            this.btAlterarIpi.UseVisualStyleBackColor = true;
            this.btAlterarIpi.Click += new System.EventHandler(this.btAlterarIpi_Click);
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.Location = new System.Drawing.Point(655, 7);
            this.btOk.Margin = new System.Windows.Forms.Padding(0);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "&Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.btOk_Click);
            // 
            // btCancelar
            // 
            this.btCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancelar.Location = new System.Drawing.Point(732, 7);
            this.btCancelar.Margin = new System.Windows.Forms.Padding(0);
            this.btCancelar.Name = "btCancelar";
            this.btCancelar.Size = new System.Drawing.Size(75, 23);
            this.btCancelar.TabIndex = 1;
            this.btCancelar.Text = "&Cancelar";
            this.btCancelar.UseVisualStyleBackColor = true;
            // 
            // lbContabilizacao
            // 
            this.lbContabilizacao.BackColor = System.Drawing.SystemColors.Control;
            this.layoutInterno.SetColumnSpan(this.lbContabilizacao, 2);
            this.lbContabilizacao.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbContabilizacao.Location = new System.Drawing.Point(3, 615);
            this.lbContabilizacao.Margin = new System.Windows.Forms.Padding(3, 15, 3, 0);
            this.lbContabilizacao.Name = "lbContabilizacao";
            this.lbContabilizacao.Size = new System.Drawing.Size(779, 17);
            this.lbContabilizacao.TabIndex = 14;
            this.lbContabilizacao.Text = "Contabilização";
            this.lbContabilizacao.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbContaCredito
            // 
            this.lbContaCredito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbContaCredito.ForeColor = System.Drawing.Color.Black;
            this.lbContaCredito.Location = new System.Drawing.Point(3, 639);
            this.lbContaCredito.Name = "lbContaCredito";
            this.lbContaCredito.Size = new System.Drawing.Size(102, 13);
            this.lbContaCredito.TabIndex = 15;
            this.lbContaCredito.Text = "Conta crédito: *";
            // 
            // lbUnidadeDeNegocioCredito
            // 
            this.lbUnidadeDeNegocioCredito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbUnidadeDeNegocioCredito.ForeColor = System.Drawing.Color.Black;
            this.lbUnidadeDeNegocioCredito.Location = new System.Drawing.Point(3, 693);
            this.lbUnidadeDeNegocioCredito.Name = "lbUnidadeDeNegocioCredito";
            this.lbUnidadeDeNegocioCredito.Size = new System.Drawing.Size(102, 13);
            this.lbUnidadeDeNegocioCredito.TabIndex = 19;
            this.lbUnidadeDeNegocioCredito.Text = "Unidade negócio: *";
            // 
            // tbEspecificacoes
            // 
            this.tbEspecificacoes.AcceptsReturn = true;
            this.tbEspecificacoes.Location = new System.Drawing.Point(120, 30);
            this.tbEspecificacoes.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbEspecificacoes.MaxLength = 120;
            this.tbEspecificacoes.Multiline = true;
            this.tbEspecificacoes.Name = "tbEspecificacoes";
            this.tbEspecificacoes.Size = new System.Drawing.Size(662, 36);
            this.tbEspecificacoes.TabIndex = 3;
            // 
            // tbQuantidade
            // 
            this.tbQuantidade.AllowedDecimalPlaces = 4;
            this.tbQuantidade.AllowGroupSeparator = false;
            this.tbQuantidade.AllowNegative = false;
            this.tbQuantidade.AllowSpace = false;
            this.tbQuantidade.CustomFormat = null;
            this.tbQuantidade.Location = new System.Drawing.Point(120, 51);
            this.tbQuantidade.Name = "tbQuantidade";
            this.tbQuantidade.Size = new System.Drawing.Size(121, 21);
            this.tbQuantidade.TabIndex = 2;
            this.tbQuantidade.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // panelDadosFiscais
            // 
            this.panelDadosFiscais.Controls.Add(this.panelNovosTributos);
            this.panelDadosFiscais.Controls.Add(this.label27);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaIcmsInterestadual);
            this.panelDadosFiscais.Controls.Add(this.tbValorIcmsUfDestino);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaIcmsUFDestino);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcIcmsUfDestino);
            this.panelDadosFiscais.Controls.Add(this.label26);
            this.panelDadosFiscais.Controls.Add(this.lbPercDiferimentoIcms);
            this.panelDadosFiscais.Controls.Add(this.tbPercDiferimentoIcms);
            this.panelDadosFiscais.Controls.Add(this.label11);
            this.panelDadosFiscais.Controls.Add(this.tbPercReducaoBcIcms);
            this.panelDadosFiscais.Controls.Add(this.flowLayoutPanel1);
            this.panelDadosFiscais.Controls.Add(this.panelCstCson);
            this.panelDadosFiscais.Controls.Add(this.tbCodigoBeneficioFiscalUF);
            this.panelDadosFiscais.Controls.Add(this.lbCodigoBeneficioFiscalUF);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaIcmsDesonerado);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcIcmsDesonerado);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarCfopSaida);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarModalidadeBcIcmsSt);
            this.panelDadosFiscais.Controls.Add(this.tbModalidadeBcIcmsSt);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarMotivoDesoneracaoIcms);
            this.panelDadosFiscais.Controls.Add(this.tbMotivoDesoneracaoIcms);
            this.panelDadosFiscais.Controls.Add(this.label25);
            this.panelDadosFiscais.Controls.Add(this.tbValorIcmsDesonerado);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaCofinsSt);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcCofinsSt);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaCofins);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcCofins);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarCstCofins);
            this.panelDadosFiscais.Controls.Add(this.tbCstCofins);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaPisSt);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcPisSt);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaPis);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcPis);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarCstPis);
            this.panelDadosFiscais.Controls.Add(this.tbCstPis);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarModalidadeBcIcms);
            this.panelDadosFiscais.Controls.Add(this.tbModalidadeBcIcms);
            this.panelDadosFiscais.Controls.Add(this.btSelecionarCstCsosn);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaIcmsSt);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcIcmsSt);
            this.panelDadosFiscais.Controls.Add(this.label24);
            this.panelDadosFiscais.Controls.Add(this.label15);
            this.panelDadosFiscais.Controls.Add(this.label14);
            this.panelDadosFiscais.Controls.Add(this.tbAliquotaIcms);
            this.panelDadosFiscais.Controls.Add(this.tbValorBcIcms);
            this.panelDadosFiscais.Controls.Add(this.label13);
            this.panelDadosFiscais.Controls.Add(this.lbDadosFiscais);
            this.panelDadosFiscais.Controls.Add(this.tbValorIcms);
            this.panelDadosFiscais.Controls.Add(this.label23);
            this.panelDadosFiscais.Controls.Add(this.label22);
            this.panelDadosFiscais.Controls.Add(this.label21);
            this.panelDadosFiscais.Controls.Add(this.tbValorIcmsSt);
            this.panelDadosFiscais.Controls.Add(this.label10);
            this.panelDadosFiscais.Controls.Add(this.tbValorCofinsSt);
            this.panelDadosFiscais.Controls.Add(this.label9);
            this.panelDadosFiscais.Controls.Add(this.tbValorPis);
            this.panelDadosFiscais.Controls.Add(this.tbValorPisSt);
            this.panelDadosFiscais.Controls.Add(this.label6);
            this.panelDadosFiscais.Controls.Add(this.tbValorCofins);
            this.panelDadosFiscais.Controls.Add(this.label4);
            this.panelDadosFiscais.Controls.Add(this.tbCfopSaida);
            this.panelDadosFiscais.Location = new System.Drawing.Point(254, 12);
            this.panelDadosFiscais.Margin = new System.Windows.Forms.Padding(3, 10, 0, 3);
            this.panelDadosFiscais.Name = "panelDadosFiscais";
            this.panelDadosFiscais.Size = new System.Drawing.Size(531, 288);
            this.panelDadosFiscais.TabIndex = 1;
            // 
            // panelNovosTributos
            // 
            this.panelNovosTributos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelNovosTributos.AutoSize = true;
            this.panelNovosTributos.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelNovosTributos.BackColor = System.Drawing.SystemColors.Control;
            this.panelNovosTributos.Controls.Add(this.lkLancarIS);
            this.panelNovosTributos.Location = new System.Drawing.Point(468, 11);
            this.panelNovosTributos.Margin = new System.Windows.Forms.Padding(0);
            this.panelNovosTributos.Name = "panelNovosTributos";
            this.panelNovosTributos.Size = new System.Drawing.Size(60, 13);
            this.panelNovosTributos.TabIndex = 59;
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.ForeColor = System.Drawing.Color.Black;
            this.label27.Location = new System.Drawing.Point(168, 144);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(116, 13);
            this.label27.TabIndex = 27;
            this.label27.Text = "Alíquota interestadual:";
            // 
            // tbAliquotaIcmsInterestadual
            // 
            this.tbAliquotaIcmsInterestadual.AllowedDecimalPlaces = 2;
            this.tbAliquotaIcmsInterestadual.AllowGroupSeparator = false;
            this.tbAliquotaIcmsInterestadual.AllowNegative = false;
            this.tbAliquotaIcmsInterestadual.AllowSpace = false;
            this.tbAliquotaIcmsInterestadual.CustomFormat = null;
            this.tbAliquotaIcmsInterestadual.Location = new System.Drawing.Point(287, 139);
            this.tbAliquotaIcmsInterestadual.Name = "tbAliquotaIcmsInterestadual";
            this.tbAliquotaIcmsInterestadual.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaIcmsInterestadual.TabIndex = 28;
            this.tbAliquotaIcmsInterestadual.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbValorIcmsUfDestino
            // 
            this.tbValorIcmsUfDestino.AllowedDecimalPlaces = 2;
            this.tbValorIcmsUfDestino.AllowGroupSeparator = false;
            this.tbValorIcmsUfDestino.AllowNegative = false;
            this.tbValorIcmsUfDestino.AllowSpace = false;
            this.tbValorIcmsUfDestino.CustomFormat = null;
            this.tbValorIcmsUfDestino.Location = new System.Drawing.Point(456, 139);
            this.tbValorIcmsUfDestino.Name = "tbValorIcmsUfDestino";
            this.tbValorIcmsUfDestino.Size = new System.Drawing.Size(72, 21);
            this.tbValorIcmsUfDestino.TabIndex = 31;
            this.tbValorIcmsUfDestino.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // tbAliquotaIcmsUFDestino
            // 
            this.tbAliquotaIcmsUFDestino.AllowedDecimalPlaces = 2;
            this.tbAliquotaIcmsUFDestino.AllowGroupSeparator = false;
            this.tbAliquotaIcmsUFDestino.AllowNegative = false;
            this.tbAliquotaIcmsUFDestino.AllowSpace = false;
            this.tbAliquotaIcmsUFDestino.CustomFormat = null;
            this.tbAliquotaIcmsUFDestino.Location = new System.Drawing.Point(414, 139);
            this.tbAliquotaIcmsUFDestino.Name = "tbAliquotaIcmsUFDestino";
            this.tbAliquotaIcmsUFDestino.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaIcmsUFDestino.TabIndex = 30;
            this.tbAliquotaIcmsUFDestino.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbValorBcIcmsUfDestino
            // 
            this.tbValorBcIcmsUfDestino.AllowedDecimalPlaces = 2;
            this.tbValorBcIcmsUfDestino.AllowGroupSeparator = false;
            this.tbValorBcIcmsUfDestino.AllowNegative = false;
            this.tbValorBcIcmsUfDestino.AllowSpace = false;
            this.tbValorBcIcmsUfDestino.CustomFormat = null;
            this.tbValorBcIcmsUfDestino.Location = new System.Drawing.Point(332, 139);
            this.tbValorBcIcmsUfDestino.Name = "tbValorBcIcmsUfDestino";
            this.tbValorBcIcmsUfDestino.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcIcmsUfDestino.TabIndex = 29;
            this.tbValorBcIcmsUfDestino.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.ForeColor = System.Drawing.Color.Black;
            this.label26.Location = new System.Drawing.Point(10, 144);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(77, 13);
            this.label26.TabIndex = 26;
            this.label26.Text = "ICMS UF Dest:";
            // 
            // lbPercDiferimentoIcms
            // 
            this.lbPercDiferimentoIcms.AutoSize = true;
            this.lbPercDiferimentoIcms.ForeColor = System.Drawing.Color.Black;
            this.lbPercDiferimentoIcms.Location = new System.Drawing.Point(237, 75);
            this.lbPercDiferimentoIcms.Name = "lbPercDiferimentoIcms";
            this.lbPercDiferimentoIcms.Size = new System.Drawing.Size(38, 13);
            this.lbPercDiferimentoIcms.TabIndex = 7;
            this.lbPercDiferimentoIcms.Text = "% Dif.";
            // 
            // tbPercDiferimentoIcms
            // 
            this.tbPercDiferimentoIcms.AllowedDecimalPlaces = 2;
            this.tbPercDiferimentoIcms.AllowGroupSeparator = false;
            this.tbPercDiferimentoIcms.AllowNegative = false;
            this.tbPercDiferimentoIcms.AllowSpace = false;
            this.tbPercDiferimentoIcms.CustomFormat = null;
            this.tbPercDiferimentoIcms.Location = new System.Drawing.Point(239, 91);
            this.tbPercDiferimentoIcms.Name = "tbPercDiferimentoIcms";
            this.tbPercDiferimentoIcms.Size = new System.Drawing.Size(42, 21);
            this.tbPercDiferimentoIcms.TabIndex = 15;
            this.tbPercDiferimentoIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.ForeColor = System.Drawing.Color.Black;
            this.label11.Location = new System.Drawing.Point(285, 75);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(43, 13);
            this.label11.TabIndex = 8;
            this.label11.Text = "Red.BC";
            // 
            // tbPercReducaoBcIcms
            // 
            this.tbPercReducaoBcIcms.AllowedDecimalPlaces = 2;
            this.tbPercReducaoBcIcms.AllowGroupSeparator = false;
            this.tbPercReducaoBcIcms.AllowNegative = false;
            this.tbPercReducaoBcIcms.AllowSpace = false;
            this.tbPercReducaoBcIcms.CustomFormat = null;
            this.tbPercReducaoBcIcms.Location = new System.Drawing.Point(287, 91);
            this.tbPercReducaoBcIcms.Name = "tbPercReducaoBcIcms";
            this.tbPercReducaoBcIcms.Size = new System.Drawing.Size(38, 21);
            this.tbPercReducaoBcIcms.TabIndex = 16;
            this.tbPercReducaoBcIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.lbCstIcms);
            this.flowLayoutPanel1.Controls.Add(this.lbCsosn);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(65, 76);
            this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(73, 13);
            this.flowLayoutPanel1.TabIndex = 52;
            // 
            // lbCstIcms
            // 
            this.lbCstIcms.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCstIcms.AutoSize = true;
            this.lbCstIcms.ForeColor = System.Drawing.Color.Black;
            this.lbCstIcms.Location = new System.Drawing.Point(3, 0);
            this.lbCstIcms.Name = "lbCstIcms";
            this.lbCstIcms.Size = new System.Drawing.Size(26, 13);
            this.lbCstIcms.TabIndex = 0;
            this.lbCstIcms.Text = "CST";
            this.lbCstIcms.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lbCsosn
            // 
            this.lbCsosn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbCsosn.AutoSize = true;
            this.lbCsosn.ForeColor = System.Drawing.Color.Black;
            this.lbCsosn.Location = new System.Drawing.Point(35, 0);
            this.lbCsosn.Name = "lbCsosn";
            this.lbCsosn.Size = new System.Drawing.Size(35, 13);
            this.lbCsosn.TabIndex = 1;
            this.lbCsosn.Text = "CSON";
            this.lbCsosn.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panelCstCson
            // 
            this.panelCstCson.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCstCson.AutoSize = true;
            this.panelCstCson.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelCstCson.Controls.Add(this.tbCsosn);
            this.panelCstCson.Controls.Add(this.tbCstIcms);
            this.panelCstCson.Location = new System.Drawing.Point(63, 89);
            this.panelCstCson.Margin = new System.Windows.Forms.Padding(0);
            this.panelCstCson.Name = "panelCstCson";
            this.panelCstCson.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.panelCstCson.Size = new System.Drawing.Size(66, 27);
            this.panelCstCson.TabIndex = 7;
            // 
            // tbCsosn
            // 
            this.tbCsosn.Location = new System.Drawing.Point(33, 3);
            this.tbCsosn.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbCsosn.MaxLength = 3;
            this.tbCsosn.Name = "tbCsosn";
            this.tbCsosn.Size = new System.Drawing.Size(30, 21);
            this.tbCsosn.TabIndex = 1;
            this.tbCsosn.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbCstIcms
            // 
            this.tbCstIcms.Location = new System.Drawing.Point(0, 3);
            this.tbCstIcms.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbCstIcms.MaxLength = 2;
            this.tbCstIcms.Name = "tbCstIcms";
            this.tbCstIcms.Size = new System.Drawing.Size(30, 21);
            this.tbCstIcms.TabIndex = 0;
            this.tbCstIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbCodigoBeneficioFiscalUF
            // 
            this.tbCodigoBeneficioFiscalUF.Location = new System.Drawing.Point(447, 34);
            this.tbCodigoBeneficioFiscalUF.MaxLength = 10;
            this.tbCodigoBeneficioFiscalUF.Name = "tbCodigoBeneficioFiscalUF";
            this.tbCodigoBeneficioFiscalUF.Size = new System.Drawing.Size(81, 21);
            this.tbCodigoBeneficioFiscalUF.TabIndex = 5;
            // 
            // lbCodigoBeneficioFiscalUF
            // 
            this.lbCodigoBeneficioFiscalUF.AutoSize = true;
            this.lbCodigoBeneficioFiscalUF.ForeColor = System.Drawing.Color.Black;
            this.lbCodigoBeneficioFiscalUF.Location = new System.Drawing.Point(338, 38);
            this.lbCodigoBeneficioFiscalUF.Name = "lbCodigoBeneficioFiscalUF";
            this.lbCodigoBeneficioFiscalUF.Size = new System.Drawing.Size(105, 13);
            this.lbCodigoBeneficioFiscalUF.TabIndex = 4;
            this.lbCodigoBeneficioFiscalUF.Text = "Código do benefício:";
            // 
            // tbAliquotaIcmsDesonerado
            // 
            this.tbAliquotaIcmsDesonerado.AllowedDecimalPlaces = 2;
            this.tbAliquotaIcmsDesonerado.AllowGroupSeparator = false;
            this.tbAliquotaIcmsDesonerado.AllowNegative = false;
            this.tbAliquotaIcmsDesonerado.AllowSpace = false;
            this.tbAliquotaIcmsDesonerado.CustomFormat = null;
            this.tbAliquotaIcmsDesonerado.Location = new System.Drawing.Point(414, 164);
            this.tbAliquotaIcmsDesonerado.Name = "tbAliquotaIcmsDesonerado";
            this.tbAliquotaIcmsDesonerado.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaIcmsDesonerado.TabIndex = 36;
            this.tbAliquotaIcmsDesonerado.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaIcmsDesonerado.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcIcmsDesonerado
            // 
            this.tbValorBcIcmsDesonerado.AllowedDecimalPlaces = 2;
            this.tbValorBcIcmsDesonerado.AllowGroupSeparator = false;
            this.tbValorBcIcmsDesonerado.AllowNegative = false;
            this.tbValorBcIcmsDesonerado.AllowSpace = false;
            this.tbValorBcIcmsDesonerado.CustomFormat = null;
            this.tbValorBcIcmsDesonerado.Location = new System.Drawing.Point(332, 164);
            this.tbValorBcIcmsDesonerado.Name = "tbValorBcIcmsDesonerado";
            this.tbValorBcIcmsDesonerado.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcIcmsDesonerado.TabIndex = 35;
            this.tbValorBcIcmsDesonerado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcIcmsDesonerado.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // btSelecionarCfopSaida
            // 
            this.btSelecionarCfopSaida.AutoSize = true;
            this.btSelecionarCfopSaida.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCfopSaida.Location = new System.Drawing.Point(149, 32);
            this.btSelecionarCfopSaida.Name = "btSelecionarCfopSaida";
            this.btSelecionarCfopSaida.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCfopSaida.TabIndex = 3;
            this.btSelecionarCfopSaida.Text = "...";
            this.btSelecionarCfopSaida.UseVisualStyleBackColor = true;
            this.btSelecionarCfopSaida.Click += new System.EventHandler(this.btSelecionarCfopSaida_Click);
            // 
            // btSelecionarModalidadeBcIcmsSt
            // 
            this.btSelecionarModalidadeBcIcmsSt.AutoSize = true;
            this.btSelecionarModalidadeBcIcmsSt.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarModalidadeBcIcmsSt.Location = new System.Drawing.Point(205, 114);
            this.btSelecionarModalidadeBcIcmsSt.Name = "btSelecionarModalidadeBcIcmsSt";
            this.btSelecionarModalidadeBcIcmsSt.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarModalidadeBcIcmsSt.TabIndex = 22;
            this.btSelecionarModalidadeBcIcmsSt.Text = "...";
            this.btSelecionarModalidadeBcIcmsSt.UseVisualStyleBackColor = true;
            this.btSelecionarModalidadeBcIcmsSt.Click += new System.EventHandler(this.btSelecionarModalidadeBcIcmsSt_Click);
            // 
            // tbModalidadeBcIcmsSt
            // 
            this.tbModalidadeBcIcmsSt.Location = new System.Drawing.Point(169, 115);
            this.tbModalidadeBcIcmsSt.MaxLength = 1;
            this.tbModalidadeBcIcmsSt.Name = "tbModalidadeBcIcmsSt";
            this.tbModalidadeBcIcmsSt.Size = new System.Drawing.Size(35, 21);
            this.tbModalidadeBcIcmsSt.TabIndex = 21;
            this.tbModalidadeBcIcmsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btSelecionarMotivoDesoneracaoIcms
            // 
            this.btSelecionarMotivoDesoneracaoIcms.AutoSize = true;
            this.btSelecionarMotivoDesoneracaoIcms.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarMotivoDesoneracaoIcms.Location = new System.Drawing.Point(133, 162);
            this.btSelecionarMotivoDesoneracaoIcms.Name = "btSelecionarMotivoDesoneracaoIcms";
            this.btSelecionarMotivoDesoneracaoIcms.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarMotivoDesoneracaoIcms.TabIndex = 34;
            this.btSelecionarMotivoDesoneracaoIcms.Text = "...";
            this.btSelecionarMotivoDesoneracaoIcms.UseVisualStyleBackColor = true;
            this.btSelecionarMotivoDesoneracaoIcms.Click += new System.EventHandler(this.btSelecionarMotivoDesoneracaoIcms_Click);
            // 
            // tbMotivoDesoneracaoIcms
            // 
            this.tbMotivoDesoneracaoIcms.Location = new System.Drawing.Point(98, 163);
            this.tbMotivoDesoneracaoIcms.MaxLength = 2;
            this.tbMotivoDesoneracaoIcms.Name = "tbMotivoDesoneracaoIcms";
            this.tbMotivoDesoneracaoIcms.Size = new System.Drawing.Size(30, 21);
            this.tbMotivoDesoneracaoIcms.TabIndex = 33;
            this.tbMotivoDesoneracaoIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.ForeColor = System.Drawing.Color.Black;
            this.label25.Location = new System.Drawing.Point(10, 168);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(70, 13);
            this.label25.TabIndex = 32;
            this.label25.Text = "Deson.ICMS:";
            // 
            // tbValorIcmsDesonerado
            // 
            this.tbValorIcmsDesonerado.AllowedDecimalPlaces = 2;
            this.tbValorIcmsDesonerado.AllowGroupSeparator = false;
            this.tbValorIcmsDesonerado.AllowNegative = false;
            this.tbValorIcmsDesonerado.AllowSpace = false;
            this.tbValorIcmsDesonerado.CustomFormat = null;
            this.tbValorIcmsDesonerado.Location = new System.Drawing.Point(456, 164);
            this.tbValorIcmsDesonerado.Name = "tbValorIcmsDesonerado";
            this.tbValorIcmsDesonerado.Size = new System.Drawing.Size(72, 21);
            this.tbValorIcmsDesonerado.TabIndex = 37;
            this.tbValorIcmsDesonerado.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorIcmsDesonerado.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbAliquotaCofinsSt
            // 
            this.tbAliquotaCofinsSt.AllowedDecimalPlaces = 2;
            this.tbAliquotaCofinsSt.AllowGroupSeparator = false;
            this.tbAliquotaCofinsSt.AllowNegative = false;
            this.tbAliquotaCofinsSt.AllowSpace = false;
            this.tbAliquotaCofinsSt.CustomFormat = null;
            this.tbAliquotaCofinsSt.Location = new System.Drawing.Point(414, 260);
            this.tbAliquotaCofinsSt.Name = "tbAliquotaCofinsSt";
            this.tbAliquotaCofinsSt.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaCofinsSt.TabIndex = 56;
            this.tbAliquotaCofinsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaCofinsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcCofinsSt
            // 
            this.tbValorBcCofinsSt.AllowedDecimalPlaces = 2;
            this.tbValorBcCofinsSt.AllowGroupSeparator = false;
            this.tbValorBcCofinsSt.AllowNegative = false;
            this.tbValorBcCofinsSt.AllowSpace = false;
            this.tbValorBcCofinsSt.CustomFormat = null;
            this.tbValorBcCofinsSt.Location = new System.Drawing.Point(332, 260);
            this.tbValorBcCofinsSt.Name = "tbValorBcCofinsSt";
            this.tbValorBcCofinsSt.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcCofinsSt.TabIndex = 55;
            this.tbValorBcCofinsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcCofinsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbAliquotaCofins
            // 
            this.tbAliquotaCofins.AllowedDecimalPlaces = 2;
            this.tbAliquotaCofins.AllowGroupSeparator = false;
            this.tbAliquotaCofins.AllowNegative = false;
            this.tbAliquotaCofins.AllowSpace = false;
            this.tbAliquotaCofins.CustomFormat = null;
            this.tbAliquotaCofins.Location = new System.Drawing.Point(414, 236);
            this.tbAliquotaCofins.Name = "tbAliquotaCofins";
            this.tbAliquotaCofins.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaCofins.TabIndex = 52;
            this.tbAliquotaCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaCofins.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcCofins
            // 
            this.tbValorBcCofins.AllowedDecimalPlaces = 2;
            this.tbValorBcCofins.AllowGroupSeparator = false;
            this.tbValorBcCofins.AllowNegative = false;
            this.tbValorBcCofins.AllowSpace = false;
            this.tbValorBcCofins.CustomFormat = null;
            this.tbValorBcCofins.Location = new System.Drawing.Point(332, 236);
            this.tbValorBcCofins.Name = "tbValorBcCofins";
            this.tbValorBcCofins.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcCofins.TabIndex = 51;
            this.tbValorBcCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcCofins.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // btSelecionarCstCofins
            // 
            this.btSelecionarCstCofins.AutoSize = true;
            this.btSelecionarCstCofins.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCstCofins.Location = new System.Drawing.Point(133, 234);
            this.btSelecionarCstCofins.Name = "btSelecionarCstCofins";
            this.btSelecionarCstCofins.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCstCofins.TabIndex = 50;
            this.btSelecionarCstCofins.Text = "...";
            this.btSelecionarCstCofins.UseVisualStyleBackColor = true;
            this.btSelecionarCstCofins.Click += new System.EventHandler(this.btSelecionarCstCofins_Click);
            // 
            // tbCstCofins
            // 
            this.tbCstCofins.Location = new System.Drawing.Point(98, 235);
            this.tbCstCofins.MaxLength = 2;
            this.tbCstCofins.Name = "tbCstCofins";
            this.tbCstCofins.Size = new System.Drawing.Size(30, 21);
            this.tbCstCofins.TabIndex = 49;
            this.tbCstCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbAliquotaPisSt
            // 
            this.tbAliquotaPisSt.AllowedDecimalPlaces = 2;
            this.tbAliquotaPisSt.AllowGroupSeparator = false;
            this.tbAliquotaPisSt.AllowNegative = false;
            this.tbAliquotaPisSt.AllowSpace = false;
            this.tbAliquotaPisSt.CustomFormat = null;
            this.tbAliquotaPisSt.Location = new System.Drawing.Point(414, 212);
            this.tbAliquotaPisSt.Name = "tbAliquotaPisSt";
            this.tbAliquotaPisSt.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaPisSt.TabIndex = 46;
            this.tbAliquotaPisSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaPisSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcPisSt
            // 
            this.tbValorBcPisSt.AllowedDecimalPlaces = 2;
            this.tbValorBcPisSt.AllowGroupSeparator = false;
            this.tbValorBcPisSt.AllowNegative = false;
            this.tbValorBcPisSt.AllowSpace = false;
            this.tbValorBcPisSt.CustomFormat = null;
            this.tbValorBcPisSt.Location = new System.Drawing.Point(332, 212);
            this.tbValorBcPisSt.Name = "tbValorBcPisSt";
            this.tbValorBcPisSt.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcPisSt.TabIndex = 45;
            this.tbValorBcPisSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcPisSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbAliquotaPis
            // 
            this.tbAliquotaPis.AllowedDecimalPlaces = 2;
            this.tbAliquotaPis.AllowGroupSeparator = false;
            this.tbAliquotaPis.AllowNegative = false;
            this.tbAliquotaPis.AllowSpace = false;
            this.tbAliquotaPis.CustomFormat = null;
            this.tbAliquotaPis.Location = new System.Drawing.Point(414, 188);
            this.tbAliquotaPis.Name = "tbAliquotaPis";
            this.tbAliquotaPis.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaPis.TabIndex = 42;
            this.tbAliquotaPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaPis.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcPis
            // 
            this.tbValorBcPis.AllowedDecimalPlaces = 2;
            this.tbValorBcPis.AllowGroupSeparator = false;
            this.tbValorBcPis.AllowNegative = false;
            this.tbValorBcPis.AllowSpace = false;
            this.tbValorBcPis.CustomFormat = null;
            this.tbValorBcPis.Location = new System.Drawing.Point(332, 188);
            this.tbValorBcPis.Name = "tbValorBcPis";
            this.tbValorBcPis.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcPis.TabIndex = 41;
            this.tbValorBcPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcPis.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // btSelecionarCstPis
            // 
            this.btSelecionarCstPis.AutoSize = true;
            this.btSelecionarCstPis.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCstPis.Location = new System.Drawing.Point(133, 186);
            this.btSelecionarCstPis.Name = "btSelecionarCstPis";
            this.btSelecionarCstPis.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCstPis.TabIndex = 40;
            this.btSelecionarCstPis.Text = "...";
            this.btSelecionarCstPis.UseVisualStyleBackColor = true;
            this.btSelecionarCstPis.Click += new System.EventHandler(this.btSelecionarCstPis_Click);
            // 
            // tbCstPis
            // 
            this.tbCstPis.Location = new System.Drawing.Point(98, 187);
            this.tbCstPis.MaxLength = 2;
            this.tbCstPis.Name = "tbCstPis";
            this.tbCstPis.Size = new System.Drawing.Size(30, 21);
            this.tbCstPis.TabIndex = 39;
            this.tbCstPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btSelecionarModalidadeBcIcms
            // 
            this.btSelecionarModalidadeBcIcms.AutoSize = true;
            this.btSelecionarModalidadeBcIcms.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarModalidadeBcIcms.Location = new System.Drawing.Point(205, 91);
            this.btSelecionarModalidadeBcIcms.Name = "btSelecionarModalidadeBcIcms";
            this.btSelecionarModalidadeBcIcms.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarModalidadeBcIcms.TabIndex = 14;
            this.btSelecionarModalidadeBcIcms.Text = "...";
            this.btSelecionarModalidadeBcIcms.UseVisualStyleBackColor = true;
            this.btSelecionarModalidadeBcIcms.Click += new System.EventHandler(this.btSelecionarModalidadeBcIcms_Click);
            // 
            // tbModalidadeBcIcms
            // 
            this.tbModalidadeBcIcms.Location = new System.Drawing.Point(169, 92);
            this.tbModalidadeBcIcms.MaxLength = 1;
            this.tbModalidadeBcIcms.Name = "tbModalidadeBcIcms";
            this.tbModalidadeBcIcms.Size = new System.Drawing.Size(35, 21);
            this.tbModalidadeBcIcms.TabIndex = 13;
            this.tbModalidadeBcIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btSelecionarCstCsosn
            // 
            this.btSelecionarCstCsosn.AutoSize = true;
            this.btSelecionarCstCsosn.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btSelecionarCstCsosn.Location = new System.Drawing.Point(133, 91);
            this.btSelecionarCstCsosn.Name = "btSelecionarCstCsosn";
            this.btSelecionarCstCsosn.Size = new System.Drawing.Size(29, 23);
            this.btSelecionarCstCsosn.TabIndex = 8;
            this.btSelecionarCstCsosn.Text = "...";
            this.btSelecionarCstCsosn.UseVisualStyleBackColor = true;
            this.btSelecionarCstCsosn.Click += new System.EventHandler(this.btSelecionarCstCsosn_Click);
            // 
            // tbAliquotaIcmsSt
            // 
            this.tbAliquotaIcmsSt.AllowedDecimalPlaces = 2;
            this.tbAliquotaIcmsSt.AllowGroupSeparator = false;
            this.tbAliquotaIcmsSt.AllowNegative = false;
            this.tbAliquotaIcmsSt.AllowSpace = false;
            this.tbAliquotaIcmsSt.CustomFormat = null;
            this.tbAliquotaIcmsSt.Location = new System.Drawing.Point(414, 115);
            this.tbAliquotaIcmsSt.Name = "tbAliquotaIcmsSt";
            this.tbAliquotaIcmsSt.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaIcmsSt.TabIndex = 24;
            this.tbAliquotaIcmsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaIcmsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcIcmsSt
            // 
            this.tbValorBcIcmsSt.AllowedDecimalPlaces = 2;
            this.tbValorBcIcmsSt.AllowGroupSeparator = false;
            this.tbValorBcIcmsSt.AllowNegative = false;
            this.tbValorBcIcmsSt.AllowSpace = false;
            this.tbValorBcIcmsSt.CustomFormat = null;
            this.tbValorBcIcmsSt.Location = new System.Drawing.Point(332, 115);
            this.tbValorBcIcmsSt.Name = "tbValorBcIcmsSt";
            this.tbValorBcIcmsSt.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcIcmsSt.TabIndex = 23;
            this.tbValorBcIcmsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcIcmsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.ForeColor = System.Drawing.Color.Black;
            this.label24.Location = new System.Drawing.Point(460, 75);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(68, 13);
            this.label24.TabIndex = 11;
            this.label24.Text = "Valor Tributo";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.ForeColor = System.Drawing.Color.Black;
            this.label15.Location = new System.Drawing.Point(422, 75);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(28, 13);
            this.label15.TabIndex = 10;
            this.label15.Text = "Aliq.";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(338, 75);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(67, 13);
            this.label14.TabIndex = 9;
            this.label14.Text = "Base Cálculo";
            // 
            // tbAliquotaIcms
            // 
            this.tbAliquotaIcms.AllowedDecimalPlaces = 2;
            this.tbAliquotaIcms.AllowGroupSeparator = false;
            this.tbAliquotaIcms.AllowNegative = false;
            this.tbAliquotaIcms.AllowSpace = false;
            this.tbAliquotaIcms.CustomFormat = null;
            this.tbAliquotaIcms.Location = new System.Drawing.Point(414, 91);
            this.tbAliquotaIcms.Name = "tbAliquotaIcms";
            this.tbAliquotaIcms.Size = new System.Drawing.Size(38, 21);
            this.tbAliquotaIcms.TabIndex = 18;
            this.tbAliquotaIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbAliquotaIcms.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorBcIcms
            // 
            this.tbValorBcIcms.AllowedDecimalPlaces = 2;
            this.tbValorBcIcms.AllowGroupSeparator = false;
            this.tbValorBcIcms.AllowNegative = false;
            this.tbValorBcIcms.AllowSpace = false;
            this.tbValorBcIcms.CustomFormat = null;
            this.tbValorBcIcms.Location = new System.Drawing.Point(332, 92);
            this.tbValorBcIcms.Name = "tbValorBcIcms";
            this.tbValorBcIcms.Size = new System.Drawing.Size(78, 21);
            this.tbValorBcIcms.TabIndex = 17;
            this.tbValorBcIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorBcIcms.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(176, 76);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(20, 13);
            this.label13.TabIndex = 6;
            this.label13.Text = "BC";
            // 
            // lbDadosFiscais
            // 
            this.lbDadosFiscais.BackColor = System.Drawing.SystemColors.Control;
            this.lbDadosFiscais.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbDadosFiscais.Location = new System.Drawing.Point(9, 10);
            this.lbDadosFiscais.Name = "lbDadosFiscais";
            this.lbDadosFiscais.Size = new System.Drawing.Size(519, 17);
            this.lbDadosFiscais.TabIndex = 0;
            this.lbDadosFiscais.Text = "Informações fiscais";
            this.lbDadosFiscais.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbValorIcms
            // 
            this.tbValorIcms.AllowedDecimalPlaces = 2;
            this.tbValorIcms.AllowGroupSeparator = false;
            this.tbValorIcms.AllowNegative = false;
            this.tbValorIcms.AllowSpace = false;
            this.tbValorIcms.CustomFormat = null;
            this.tbValorIcms.Location = new System.Drawing.Point(456, 91);
            this.tbValorIcms.Name = "tbValorIcms";
            this.tbValorIcms.Size = new System.Drawing.Size(72, 21);
            this.tbValorIcms.TabIndex = 19;
            this.tbValorIcms.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorIcms.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.ForeColor = System.Drawing.Color.Black;
            this.label23.Location = new System.Drawing.Point(10, 38);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(38, 13);
            this.label23.TabIndex = 1;
            this.label23.Text = "CFOP:";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.ForeColor = System.Drawing.Color.Black;
            this.label22.Location = new System.Drawing.Point(10, 95);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(36, 13);
            this.label22.TabIndex = 12;
            this.label22.Text = "ICMS:";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.ForeColor = System.Drawing.Color.Black;
            this.label21.Location = new System.Drawing.Point(10, 119);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(51, 13);
            this.label21.TabIndex = 20;
            this.label21.Text = "ICMS ST:";
            // 
            // tbValorIcmsSt
            // 
            this.tbValorIcmsSt.AllowedDecimalPlaces = 2;
            this.tbValorIcmsSt.AllowGroupSeparator = false;
            this.tbValorIcmsSt.AllowNegative = false;
            this.tbValorIcmsSt.AllowSpace = false;
            this.tbValorIcmsSt.CustomFormat = null;
            this.tbValorIcmsSt.Location = new System.Drawing.Point(456, 115);
            this.tbValorIcmsSt.Name = "tbValorIcmsSt";
            this.tbValorIcmsSt.Size = new System.Drawing.Size(72, 21);
            this.tbValorIcmsSt.TabIndex = 25;
            this.tbValorIcmsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorIcmsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Location = new System.Drawing.Point(10, 264);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 13);
            this.label10.TabIndex = 54;
            this.label10.Text = "COFINS ST:";
            // 
            // tbValorCofinsSt
            // 
            this.tbValorCofinsSt.AllowedDecimalPlaces = 2;
            this.tbValorCofinsSt.AllowGroupSeparator = false;
            this.tbValorCofinsSt.AllowNegative = false;
            this.tbValorCofinsSt.AllowSpace = false;
            this.tbValorCofinsSt.CustomFormat = null;
            this.tbValorCofinsSt.Location = new System.Drawing.Point(456, 260);
            this.tbValorCofinsSt.Name = "tbValorCofinsSt";
            this.tbValorCofinsSt.Size = new System.Drawing.Size(72, 21);
            this.tbValorCofinsSt.TabIndex = 57;
            this.tbValorCofinsSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorCofinsSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.ForeColor = System.Drawing.Color.Black;
            this.label9.Location = new System.Drawing.Point(10, 192);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(27, 13);
            this.label9.TabIndex = 38;
            this.label9.Text = "PIS:";
            // 
            // tbValorPis
            // 
            this.tbValorPis.AllowedDecimalPlaces = 2;
            this.tbValorPis.AllowGroupSeparator = false;
            this.tbValorPis.AllowNegative = false;
            this.tbValorPis.AllowSpace = false;
            this.tbValorPis.CustomFormat = null;
            this.tbValorPis.Location = new System.Drawing.Point(456, 188);
            this.tbValorPis.Name = "tbValorPis";
            this.tbValorPis.Size = new System.Drawing.Size(72, 21);
            this.tbValorPis.TabIndex = 43;
            this.tbValorPis.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorPis.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorPisSt
            // 
            this.tbValorPisSt.AllowedDecimalPlaces = 2;
            this.tbValorPisSt.AllowGroupSeparator = false;
            this.tbValorPisSt.AllowNegative = false;
            this.tbValorPisSt.AllowSpace = false;
            this.tbValorPisSt.CustomFormat = null;
            this.tbValorPisSt.Location = new System.Drawing.Point(456, 212);
            this.tbValorPisSt.Name = "tbValorPisSt";
            this.tbValorPisSt.Size = new System.Drawing.Size(72, 21);
            this.tbValorPisSt.TabIndex = 47;
            this.tbValorPisSt.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorPisSt.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Location = new System.Drawing.Point(10, 216);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(42, 13);
            this.label6.TabIndex = 44;
            this.label6.Text = "PIS ST:";
            // 
            // tbValorCofins
            // 
            this.tbValorCofins.AllowedDecimalPlaces = 2;
            this.tbValorCofins.AllowGroupSeparator = false;
            this.tbValorCofins.AllowNegative = false;
            this.tbValorCofins.AllowSpace = false;
            this.tbValorCofins.CustomFormat = null;
            this.tbValorCofins.Location = new System.Drawing.Point(456, 236);
            this.tbValorCofins.Name = "tbValorCofins";
            this.tbValorCofins.Size = new System.Drawing.Size(72, 21);
            this.tbValorCofins.TabIndex = 53;
            this.tbValorCofins.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tbValorCofins.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(10, 240);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(49, 13);
            this.label4.TabIndex = 48;
            this.label4.Text = "COFINS:";
            // 
            // tbCfopSaida
            // 
            this.tbCfopSaida.AllowedDecimalPlaces = 0;
            this.tbCfopSaida.AllowGroupSeparator = false;
            this.tbCfopSaida.AllowNegative = false;
            this.tbCfopSaida.AllowSpace = false;
            this.tbCfopSaida.CustomFormat = null;
            this.tbCfopSaida.Location = new System.Drawing.Point(108, 33);
            this.tbCfopSaida.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbCfopSaida.Name = "tbCfopSaida";
            this.tbCfopSaida.Size = new System.Drawing.Size(40, 21);
            this.tbCfopSaida.TabIndex = 2;
            this.tbCfopSaida.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.tbCfopSaida.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::GarraNo.Properties.Resources.novo;
            this.pictureBox1.Location = new System.Drawing.Point(313, 309);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(16, 16);
            this.pictureBox1.TabIndex = 62;
            this.pictureBox1.TabStop = false;
            // 
            // tbValorIbsCbs
            // 
            this.tbValorIbsCbs.AllowedDecimalPlaces = 2;
            this.tbValorIbsCbs.AllowGroupSeparator = false;
            this.tbValorIbsCbs.AllowNegative = false;
            this.tbValorIbsCbs.AllowSpace = false;
            this.tbValorIbsCbs.CustomFormat = null;
            this.tbValorIbsCbs.Enabled = false;
            this.tbValorIbsCbs.Location = new System.Drawing.Point(350, 306);
            this.tbValorIbsCbs.Name = "tbValorIbsCbs";
            this.tbValorIbsCbs.Size = new System.Drawing.Size(72, 21);
            this.tbValorIbsCbs.TabIndex = 61;
            this.tbValorIbsCbs.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // lbValorIbsCbs
            // 
            this.lbValorIbsCbs.AutoSize = true;
            this.lbValorIbsCbs.ForeColor = System.Drawing.Color.Black;
            this.lbValorIbsCbs.Location = new System.Drawing.Point(264, 310);
            this.lbValorIbsCbs.Name = "lbValorIbsCbs";
            this.lbValorIbsCbs.Size = new System.Drawing.Size(50, 13);
            this.lbValorIbsCbs.TabIndex = 60;
            this.lbValorIbsCbs.Text = "IBS/CBS:";
            // 
            // lbTituloOrigem
            // 
            this.lbTituloOrigem.BackColor = System.Drawing.SystemColors.Control;
            this.layoutInterno.SetColumnSpan(this.lbTituloOrigem, 2);
            this.lbTituloOrigem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbTituloOrigem.Location = new System.Drawing.Point(3, 493);
            this.lbTituloOrigem.Margin = new System.Windows.Forms.Padding(3, 16, 3, 3);
            this.lbTituloOrigem.Name = "lbTituloOrigem";
            this.lbTituloOrigem.Size = new System.Drawing.Size(779, 17);
            this.lbTituloOrigem.TabIndex = 9;
            this.lbTituloOrigem.Text = "Origem";
            this.lbTituloOrigem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbCalculoDoValorLiquido
            // 
            this.lbCalculoDoValorLiquido.BackColor = System.Drawing.SystemColors.Control;
            this.lbCalculoDoValorLiquido.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbCalculoDoValorLiquido.Location = new System.Drawing.Point(3, 10);
            this.lbCalculoDoValorLiquido.Name = "lbCalculoDoValorLiquido";
            this.lbCalculoDoValorLiquido.Size = new System.Drawing.Size(238, 17);
            this.lbCalculoDoValorLiquido.TabIndex = 0;
            this.lbCalculoDoValorLiquido.Text = "Cálculo do valor líquido (R$)";
            this.lbCalculoDoValorLiquido.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbLocalDeArmazenagem
            // 
            this.lbLocalDeArmazenagem.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbLocalDeArmazenagem.ForeColor = System.Drawing.Color.Black;
            this.lbLocalDeArmazenagem.Location = new System.Drawing.Point(3, 520);
            this.lbLocalDeArmazenagem.Name = "lbLocalDeArmazenagem";
            this.lbLocalDeArmazenagem.Size = new System.Drawing.Size(102, 13);
            this.lbLocalDeArmazenagem.TabIndex = 10;
            this.lbLocalDeArmazenagem.Text = "Armazém/depósito:";
            // 
            // tbValorIpi
            // 
            this.tbValorIpi.AllowedDecimalPlaces = 2;
            this.tbValorIpi.AllowGroupSeparator = false;
            this.tbValorIpi.AllowNegative = false;
            this.tbValorIpi.AllowSpace = false;
            this.tbValorIpi.CustomFormat = null;
            this.tbValorIpi.Location = new System.Drawing.Point(120, 240);
            this.tbValorIpi.Name = "tbValorIpi";
            this.tbValorIpi.Size = new System.Drawing.Size(121, 21);
            this.tbValorIpi.TabIndex = 16;
            this.tbValorIpi.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.ForeColor = System.Drawing.Color.Black;
            this.label20.Location = new System.Drawing.Point(6, 244);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(25, 13);
            this.label20.TabIndex = 15;
            this.label20.Text = "IPI:";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.ForeColor = System.Drawing.Color.Black;
            this.label19.Location = new System.Drawing.Point(6, 190);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(92, 13);
            this.label19.TabIndex = 11;
            this.label19.Text = "Outras despesas:";
            // 
            // tbValorOutrasDespesas
            // 
            this.tbValorOutrasDespesas.AllowedDecimalPlaces = 2;
            this.tbValorOutrasDespesas.AllowGroupSeparator = false;
            this.tbValorOutrasDespesas.AllowNegative = false;
            this.tbValorOutrasDespesas.AllowSpace = false;
            this.tbValorOutrasDespesas.CustomFormat = null;
            this.tbValorOutrasDespesas.Location = new System.Drawing.Point(120, 186);
            this.tbValorOutrasDespesas.Name = "tbValorOutrasDespesas";
            this.tbValorOutrasDespesas.Size = new System.Drawing.Size(121, 21);
            this.tbValorOutrasDespesas.TabIndex = 12;
            this.tbValorOutrasDespesas.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.ForeColor = System.Drawing.Color.Black;
            this.label18.Location = new System.Drawing.Point(6, 163);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(45, 13);
            this.label18.TabIndex = 9;
            this.label18.Text = "Seguro:";
            // 
            // tbValorSeguro
            // 
            this.tbValorSeguro.AllowedDecimalPlaces = 2;
            this.tbValorSeguro.AllowGroupSeparator = false;
            this.tbValorSeguro.AllowNegative = false;
            this.tbValorSeguro.AllowSpace = false;
            this.tbValorSeguro.CustomFormat = null;
            this.tbValorSeguro.Location = new System.Drawing.Point(120, 159);
            this.tbValorSeguro.Name = "tbValorSeguro";
            this.tbValorSeguro.Size = new System.Drawing.Size(121, 21);
            this.tbValorSeguro.TabIndex = 10;
            this.tbValorSeguro.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorFrete
            // 
            this.tbValorFrete.AllowedDecimalPlaces = 2;
            this.tbValorFrete.AllowGroupSeparator = false;
            this.tbValorFrete.AllowNegative = false;
            this.tbValorFrete.AllowSpace = false;
            this.tbValorFrete.CustomFormat = null;
            this.tbValorFrete.Location = new System.Drawing.Point(120, 132);
            this.tbValorFrete.Name = "tbValorFrete";
            this.tbValorFrete.Size = new System.Drawing.Size(121, 21);
            this.tbValorFrete.TabIndex = 8;
            this.tbValorFrete.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.ForeColor = System.Drawing.Color.Black;
            this.label17.Location = new System.Drawing.Point(6, 136);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(37, 13);
            this.label17.TabIndex = 7;
            this.label17.Text = "Frete:";
            // 
            // label16
            // 
            this.label16.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label16.AutoSize = true;
            this.label16.ForeColor = System.Drawing.Color.Black;
            this.label16.Location = new System.Drawing.Point(3, 7);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(90, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "Item de estoque:";
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(3, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(84, 13);
            this.label5.TabIndex = 2;
            this.label5.Text = "Discriminação: *";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(8, 53);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(67, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Quantidade:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(6, 109);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Valor bruto: *";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.ForeColor = System.Drawing.Color.Black;
            this.label12.Location = new System.Drawing.Point(8, 80);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(98, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Valor unitário (R$):";
            // 
            // tbValorLiquido
            // 
            this.tbValorLiquido.AllowedDecimalPlaces = 2;
            this.tbValorLiquido.AllowGroupSeparator = false;
            this.tbValorLiquido.AllowNegative = false;
            this.tbValorLiquido.AllowSpace = false;
            this.tbValorLiquido.CustomFormat = null;
            this.tbValorLiquido.Enabled = false;
            this.tbValorLiquido.Location = new System.Drawing.Point(120, 267);
            this.tbValorLiquido.Name = "tbValorLiquido";
            this.tbValorLiquido.Size = new System.Drawing.Size(121, 21);
            this.tbValorLiquido.TabIndex = 18;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Location = new System.Drawing.Point(6, 271);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(77, 13);
            this.label8.TabIndex = 17;
            this.label8.Text = "Valor líquido: *";
            // 
            // tbValorDesconto
            // 
            this.tbValorDesconto.AllowedDecimalPlaces = 2;
            this.tbValorDesconto.AllowGroupSeparator = false;
            this.tbValorDesconto.AllowNegative = false;
            this.tbValorDesconto.AllowSpace = false;
            this.tbValorDesconto.CustomFormat = null;
            this.tbValorDesconto.Location = new System.Drawing.Point(120, 213);
            this.tbValorDesconto.Name = "tbValorDesconto";
            this.tbValorDesconto.Size = new System.Drawing.Size(121, 21);
            this.tbValorDesconto.TabIndex = 14;
            this.tbValorDesconto.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(6, 217);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 13);
            this.label7.TabIndex = 13;
            this.label7.Text = "Desconto:";
            // 
            // tbValorTotal
            // 
            this.tbValorTotal.AllowedDecimalPlaces = 2;
            this.tbValorTotal.AllowGroupSeparator = false;
            this.tbValorTotal.AllowNegative = false;
            this.tbValorTotal.AllowSpace = false;
            this.tbValorTotal.CustomFormat = null;
            this.tbValorTotal.Location = new System.Drawing.Point(120, 105);
            this.tbValorTotal.Name = "tbValorTotal";
            this.tbValorTotal.Size = new System.Drawing.Size(121, 21);
            this.tbValorTotal.TabIndex = 6;
            this.tbValorTotal.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // tbValorUnitario
            // 
            this.tbValorUnitario.AllowedDecimalPlaces = 4;
            this.tbValorUnitario.AllowGroupSeparator = false;
            this.tbValorUnitario.AllowNegative = false;
            this.tbValorUnitario.AllowSpace = false;
            this.tbValorUnitario.CustomFormat = null;
            this.tbValorUnitario.Location = new System.Drawing.Point(120, 78);
            this.tbValorUnitario.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbValorUnitario.Name = "tbValorUnitario";
            this.tbValorUnitario.Size = new System.Drawing.Size(121, 21);
            this.tbValorUnitario.TabIndex = 4;
            this.tbValorUnitario.Validating += new System.ComponentModel.CancelEventHandler(this.numericTextBox_Validating);
            // 
            // layoutExterno
            // 
            this.layoutExterno.AutoSize = true;
            this.layoutExterno.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutExterno.ColumnCount = 1;
            this.layoutExterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutExterno.Controls.Add(this.panelDados, 0, 0);
            this.layoutExterno.Controls.Add(this.panelBotoes, 0, 1);
            this.layoutExterno.Location = new System.Drawing.Point(0, 0);
            this.layoutExterno.Margin = new System.Windows.Forms.Padding(0);
            this.layoutExterno.Name = "layoutExterno";
            this.layoutExterno.Padding = new System.Windows.Forms.Padding(6);
            this.layoutExterno.RowCount = 2;
            this.layoutExterno.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutExterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutExterno.Size = new System.Drawing.Size(819, 939);
            this.layoutExterno.TabIndex = 0;
            // 
            // panelDados
            // 
            this.panelDados.AutoSize = true;
            this.panelDados.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelDados.BackColor = System.Drawing.Color.White;
            this.panelDados.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panelDados.Controls.Add(this.layoutInterno);
            this.panelDados.Location = new System.Drawing.Point(6, 6);
            this.panelDados.Margin = new System.Windows.Forms.Padding(0);
            this.panelDados.MinimumSize = new System.Drawing.Size(685, 2);
            this.panelDados.Name = "panelDados";
            this.panelDados.Padding = new System.Windows.Forms.Padding(10);
            this.panelDados.Size = new System.Drawing.Size(807, 897);
            this.panelDados.TabIndex = 0;
            // 
            // layoutInterno
            // 
            this.layoutInterno.AutoSize = true;
            this.layoutInterno.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutInterno.ColumnCount = 2;
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.layoutInterno.Controls.Add(this.tbInformacoesAdicionais, 1, 2);
            this.layoutInterno.Controls.Add(this.lbInformacoesAdicionais, 0, 2);
            this.layoutInterno.Controls.Add(this.panelLavouras, 1, 7);
            this.layoutInterno.Controls.Add(this.lbLavouras, 0, 7);
            this.layoutInterno.Controls.Add(this.panelUnidadeDeNegocioDebito, 1, 14);
            this.layoutInterno.Controls.Add(this.panelCentroDeCustoDebito, 1, 13);
            this.layoutInterno.Controls.Add(this.panelContaDebito, 1, 12);
            this.layoutInterno.Controls.Add(this.lbUnidadeDeNegocioDebito, 0, 14);
            this.layoutInterno.Controls.Add(this.lbCentroDeCustoDebito, 0, 13);
            this.layoutInterno.Controls.Add(this.lbContaDebito, 0, 12);
            this.layoutInterno.Controls.Add(this.panelImovelRural, 1, 15);
            this.layoutInterno.Controls.Add(this.lbImovelRural, 0, 15);
            this.layoutInterno.Controls.Add(this.panelUnidadeDeNegocioCredito, 1, 11);
            this.layoutInterno.Controls.Add(this.panelCentroDeCustoCredito, 1, 10);
            this.layoutInterno.Controls.Add(this.lbCentroDeCustoCredito, 0, 10);
            this.layoutInterno.Controls.Add(this.panelContaCredito, 1, 9);
            this.layoutInterno.Controls.Add(this.panelValores, 0, 4);
            this.layoutInterno.Controls.Add(this.panelContratoDeServicos, 1, 16);
            this.layoutInterno.Controls.Add(this.lbUnidadeDeNegocioCredito, 0, 11);
            this.layoutInterno.Controls.Add(this.panelLocalDeArmazenagem, 1, 6);
            this.layoutInterno.Controls.Add(this.panel2, 1, 0);
            this.layoutInterno.Controls.Add(this.lbContaCredito, 0, 9);
            this.layoutInterno.Controls.Add(this.lbContabilizacao, 0, 8);
            this.layoutInterno.Controls.Add(this.label16, 0, 0);
            this.layoutInterno.Controls.Add(this.lbLocalDeArmazenagem, 0, 6);
            this.layoutInterno.Controls.Add(this.lbTituloOrigem, 0, 5);
            this.layoutInterno.Controls.Add(this.label5, 0, 1);
            this.layoutInterno.Controls.Add(this.tbEspecificacoes, 1, 1);
            this.layoutInterno.Controls.Add(this.panel3, 1, 3);
            this.layoutInterno.Controls.Add(this.label2, 0, 3);
            this.layoutInterno.Controls.Add(this.lbContratoDeVendaDeGraos, 0, 17);
            this.layoutInterno.Controls.Add(this.panelContratoDeVendaDeGraos, 1, 17);
            this.layoutInterno.Controls.Add(this.lbContratoDeServicos, 0, 16);
            this.layoutInterno.Location = new System.Drawing.Point(10, 10);
            this.layoutInterno.Margin = new System.Windows.Forms.Padding(0);
            this.layoutInterno.Name = "layoutInterno";
            this.layoutInterno.RowCount = 18;
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutInterno.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.layoutInterno.Size = new System.Drawing.Size(785, 875);
            this.layoutInterno.TabIndex = 0;
            // 
            // tbInformacoesAdicionais
            // 
            this.tbInformacoesAdicionais.AcceptsReturn = true;
            this.tbInformacoesAdicionais.Location = new System.Drawing.Point(120, 72);
            this.tbInformacoesAdicionais.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbInformacoesAdicionais.MaxLength = 500;
            this.tbInformacoesAdicionais.Multiline = true;
            this.tbInformacoesAdicionais.Name = "tbInformacoesAdicionais";
            this.tbInformacoesAdicionais.Size = new System.Drawing.Size(662, 36);
            this.tbInformacoesAdicionais.TabIndex = 5;
            // 
            // lbInformacoesAdicionais
            // 
            this.lbInformacoesAdicionais.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbInformacoesAdicionais.AutoSize = true;
            this.lbInformacoesAdicionais.ForeColor = System.Drawing.Color.Black;
            this.lbInformacoesAdicionais.Location = new System.Drawing.Point(3, 83);
            this.lbInformacoesAdicionais.Name = "lbInformacoesAdicionais";
            this.lbInformacoesAdicionais.Size = new System.Drawing.Size(78, 13);
            this.lbInformacoesAdicionais.TabIndex = 4;
            this.lbInformacoesAdicionais.Text = "Inf. adicionais:";
            // 
            // panelLavouras
            // 
            this.panelLavouras.AutoSize = true;
            this.panelLavouras.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLavouras.ColumnCount = 1;
            this.panelLavouras.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelLavouras.Controls.Add(this.gridLavourasDeOrigem, 0, 0);
            this.panelLavouras.Controls.Add(this.btAdicionarLavoura, 0, 1);
            this.panelLavouras.Location = new System.Drawing.Point(117, 540);
            this.panelLavouras.Margin = new System.Windows.Forms.Padding(0);
            this.panelLavouras.Name = "panelLavouras";
            this.panelLavouras.RowCount = 2;
            this.panelLavouras.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLavouras.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.panelLavouras.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.panelLavouras.Size = new System.Drawing.Size(663, 60);
            this.panelLavouras.TabIndex = 13;
            // 
            // gridLavourasDeOrigem
            // 
            this.gridLavourasDeOrigem.AllowUserToAddRows = false;
            this.gridLavourasDeOrigem.AllowUserToDeleteRows = false;
            this.gridLavourasDeOrigem.AllowUserToResizeColumns = false;
            this.gridLavourasDeOrigem.AllowUserToResizeRows = false;
            this.gridLavourasDeOrigem.AutoGenerateColumns = false;
            this.gridLavourasDeOrigem.BackgroundColor = System.Drawing.Color.White;
            this.gridLavourasDeOrigem.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.gridLavourasDeOrigem.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridLavourasDeOrigem.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.gridLavourasDeOrigem.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLavourasDeOrigem.ColumnHeadersVisible = false;
            this.gridLavourasDeOrigem.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.BtRemover,
            this.descricaoDataGridViewTextBoxColumn,
            this.quantidadeDataGridViewTextBoxColumn});
            this.gridLavourasDeOrigem.DataSource = this.bindingSource;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.gridLavourasDeOrigem.DefaultCellStyle = dataGridViewCellStyle2;
            this.gridLavourasDeOrigem.GridColor = System.Drawing.SystemColors.ControlLight;
            this.gridLavourasDeOrigem.Location = new System.Drawing.Point(3, 4);
            this.gridLavourasDeOrigem.Margin = new System.Windows.Forms.Padding(3, 4, 3, 2);
            this.gridLavourasDeOrigem.MultiSelect = false;
            this.gridLavourasDeOrigem.Name = "gridLavourasDeOrigem";
            this.gridLavourasDeOrigem.RowHeadersVisible = false;
            this.gridLavourasDeOrigem.RowHeadersWidth = 16;
            this.gridLavourasDeOrigem.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            this.gridLavourasDeOrigem.RowsDefaultCellStyle = dataGridViewCellStyle3;
            this.gridLavourasDeOrigem.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.gridLavourasDeOrigem.RowTemplate.Height = 18;
            this.gridLavourasDeOrigem.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.gridLavourasDeOrigem.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.gridLavourasDeOrigem.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.gridLavourasDeOrigem.ShowCellToolTips = false;
            this.gridLavourasDeOrigem.ShowEditingIcon = false;
            this.gridLavourasDeOrigem.Size = new System.Drawing.Size(657, 33);
            this.gridLavourasDeOrigem.TabIndex = 54;
            this.gridLavourasDeOrigem.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLavourasDeOrigem_CellContentClick);
            // 
            // BtRemover
            // 
            this.BtRemover.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.BtRemover.HeaderText = "";
            this.BtRemover.Image = global::GarraNo.Properties.Resources.ic_clear_black_18dp_1x;
            this.BtRemover.Name = "BtRemover";
            this.BtRemover.Width = 22;
            // 
            // descricaoDataGridViewTextBoxColumn
            // 
            this.descricaoDataGridViewTextBoxColumn.DataPropertyName = "Descricao";
            this.descricaoDataGridViewTextBoxColumn.HeaderText = "Descricao";
            this.descricaoDataGridViewTextBoxColumn.Name = "descricaoDataGridViewTextBoxColumn";
            this.descricaoDataGridViewTextBoxColumn.ReadOnly = true;
            // 
            // quantidadeDataGridViewTextBoxColumn
            // 
            this.quantidadeDataGridViewTextBoxColumn.DataPropertyName = "Quantidade";
            dataGridViewCellStyle4.Format = "#,##0.00";
            this.quantidadeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle4;
            this.quantidadeDataGridViewTextBoxColumn.HeaderText = "Quantidade";
            this.quantidadeDataGridViewTextBoxColumn.Name = "quantidadeDataGridViewTextBoxColumn";
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(GarraNo.ViewModels.ItemDeNotaFiscalDeSaidaViewModel.LavouraDeOrigemVM);
            // 
            // btAdicionarLavoura
            // 
            this.btAdicionarLavoura.AutoSize = true;
            this.btAdicionarLavoura.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btAdicionarLavoura.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
            this.btAdicionarLavoura.Location = new System.Drawing.Point(3, 41);
            this.btAdicionarLavoura.Margin = new System.Windows.Forms.Padding(3, 2, 3, 6);
            this.btAdicionarLavoura.Name = "btAdicionarLavoura";
            this.btAdicionarLavoura.Size = new System.Drawing.Size(101, 13);
            this.btAdicionarLavoura.TabIndex = 3;
            this.btAdicionarLavoura.Text = "+ Adicionar lavoura";
            this.btAdicionarLavoura.Click += new System.EventHandler(this.btAdicionarLavoura_Click);
            // 
            // lbLavouras
            // 
            this.lbLavouras.ForeColor = System.Drawing.Color.Black;
            this.lbLavouras.Location = new System.Drawing.Point(3, 547);
            this.lbLavouras.Margin = new System.Windows.Forms.Padding(3, 7, 3, 0);
            this.lbLavouras.Name = "lbLavouras";
            this.lbLavouras.Size = new System.Drawing.Size(102, 13);
            this.lbLavouras.TabIndex = 12;
            this.lbLavouras.Text = "Lavoura (s):";
            // 
            // panelUnidadeDeNegocioDebito
            // 
            this.panelUnidadeDeNegocioDebito.Controls.Add(this.btSelecionarUnidadeDeNegocioDebito);
            this.panelUnidadeDeNegocioDebito.Controls.Add(this.tbUnidadeDeNegocioDebito);
            this.panelUnidadeDeNegocioDebito.Location = new System.Drawing.Point(117, 767);
            this.panelUnidadeDeNegocioDebito.Margin = new System.Windows.Forms.Padding(0);
            this.panelUnidadeDeNegocioDebito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelUnidadeDeNegocioDebito.Name = "panelUnidadeDeNegocioDebito";
            this.panelUnidadeDeNegocioDebito.Size = new System.Drawing.Size(665, 27);
            this.panelUnidadeDeNegocioDebito.TabIndex = 25;
            // 
            // tbUnidadeDeNegocioDebito
            // 
            this.tbUnidadeDeNegocioDebito.Enabled = false;
            this.tbUnidadeDeNegocioDebito.Location = new System.Drawing.Point(2, 3);
            this.tbUnidadeDeNegocioDebito.Name = "tbUnidadeDeNegocioDebito";
            this.tbUnidadeDeNegocioDebito.Size = new System.Drawing.Size(632, 21);
            this.tbUnidadeDeNegocioDebito.TabIndex = 0;
            this.tbUnidadeDeNegocioDebito.TabStop = false;
            // 
            // panelCentroDeCustoDebito
            // 
            this.panelCentroDeCustoDebito.Controls.Add(this.btSelecionarCentroDeCustoDebito);
            this.panelCentroDeCustoDebito.Controls.Add(this.tbCentroDeCustoDebito);
            this.panelCentroDeCustoDebito.Location = new System.Drawing.Point(117, 740);
            this.panelCentroDeCustoDebito.Margin = new System.Windows.Forms.Padding(0);
            this.panelCentroDeCustoDebito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelCentroDeCustoDebito.Name = "panelCentroDeCustoDebito";
            this.panelCentroDeCustoDebito.Size = new System.Drawing.Size(665, 27);
            this.panelCentroDeCustoDebito.TabIndex = 24;
            // 
            // tbCentroDeCustoDebito
            // 
            this.tbCentroDeCustoDebito.Enabled = false;
            this.tbCentroDeCustoDebito.Location = new System.Drawing.Point(2, 3);
            this.tbCentroDeCustoDebito.Name = "tbCentroDeCustoDebito";
            this.tbCentroDeCustoDebito.Size = new System.Drawing.Size(632, 21);
            this.tbCentroDeCustoDebito.TabIndex = 0;
            this.tbCentroDeCustoDebito.TabStop = false;
            // 
            // panelContaDebito
            // 
            this.panelContaDebito.Controls.Add(this.btSelecionarContaDebito);
            this.panelContaDebito.Controls.Add(this.tbContaDebito);
            this.panelContaDebito.Location = new System.Drawing.Point(117, 713);
            this.panelContaDebito.Margin = new System.Windows.Forms.Padding(0);
            this.panelContaDebito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelContaDebito.Name = "panelContaDebito";
            this.panelContaDebito.Size = new System.Drawing.Size(665, 27);
            this.panelContaDebito.TabIndex = 22;
            // 
            // tbContaDebito
            // 
            this.tbContaDebito.Enabled = false;
            this.tbContaDebito.Location = new System.Drawing.Point(2, 3);
            this.tbContaDebito.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbContaDebito.Name = "tbContaDebito";
            this.tbContaDebito.Size = new System.Drawing.Size(632, 21);
            this.tbContaDebito.TabIndex = 0;
            this.tbContaDebito.TabStop = false;
            // 
            // lbUnidadeDeNegocioDebito
            // 
            this.lbUnidadeDeNegocioDebito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbUnidadeDeNegocioDebito.ForeColor = System.Drawing.Color.Black;
            this.lbUnidadeDeNegocioDebito.Location = new System.Drawing.Point(3, 774);
            this.lbUnidadeDeNegocioDebito.Name = "lbUnidadeDeNegocioDebito";
            this.lbUnidadeDeNegocioDebito.Size = new System.Drawing.Size(102, 13);
            this.lbUnidadeDeNegocioDebito.TabIndex = 25;
            this.lbUnidadeDeNegocioDebito.Text = "Unidade negócio: *";
            // 
            // lbCentroDeCustoDebito
            // 
            this.lbCentroDeCustoDebito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbCentroDeCustoDebito.ForeColor = System.Drawing.Color.Black;
            this.lbCentroDeCustoDebito.Location = new System.Drawing.Point(3, 747);
            this.lbCentroDeCustoDebito.Name = "lbCentroDeCustoDebito";
            this.lbCentroDeCustoDebito.Size = new System.Drawing.Size(102, 13);
            this.lbCentroDeCustoDebito.TabIndex = 23;
            this.lbCentroDeCustoDebito.Text = "Centro de custo: *";
            // 
            // lbContaDebito
            // 
            this.lbContaDebito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbContaDebito.ForeColor = System.Drawing.Color.Black;
            this.lbContaDebito.Location = new System.Drawing.Point(3, 720);
            this.lbContaDebito.Name = "lbContaDebito";
            this.lbContaDebito.Size = new System.Drawing.Size(102, 13);
            this.lbContaDebito.TabIndex = 21;
            this.lbContaDebito.Text = "Conta débito: *";
            // 
            // panelImovelRural
            // 
            this.panelImovelRural.Controls.Add(this.btDesvincularImovelRural);
            this.panelImovelRural.Controls.Add(this.btSelecionarImovelRural);
            this.panelImovelRural.Controls.Add(this.tbImovelRural);
            this.panelImovelRural.Location = new System.Drawing.Point(117, 794);
            this.panelImovelRural.Margin = new System.Windows.Forms.Padding(0);
            this.panelImovelRural.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelImovelRural.Name = "panelImovelRural";
            this.panelImovelRural.Size = new System.Drawing.Size(665, 27);
            this.panelImovelRural.TabIndex = 26;
            // 
            // btDesvincularImovelRural
            // 
            this.btDesvincularImovelRural.BackColor = System.Drawing.SystemColors.Control;
            this.btDesvincularImovelRural.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btDesvincularImovelRural.Image = global::GarraNo.Properties.Resources.ic_clear_black_18dp_1x;
            this.btDesvincularImovelRural.Location = new System.Drawing.Point(616, 5);
            this.btDesvincularImovelRural.Margin = new System.Windows.Forms.Padding(0);
            this.btDesvincularImovelRural.Name = "btDesvincularImovelRural";
            this.btDesvincularImovelRural.Padding = new System.Windows.Forms.Padding(1);
            this.btDesvincularImovelRural.Size = new System.Drawing.Size(16, 16);
            this.btDesvincularImovelRural.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.btDesvincularImovelRural.TabIndex = 3;
            this.btDesvincularImovelRural.TabStop = false;
            this.btDesvincularImovelRural.Click += new System.EventHandler(this.btDesvincularImovelRural_Click);
            // 
            // tbImovelRural
            // 
            this.tbImovelRural.Enabled = false;
            this.tbImovelRural.Location = new System.Drawing.Point(2, 3);
            this.tbImovelRural.Name = "tbImovelRural";
            this.tbImovelRural.Size = new System.Drawing.Size(632, 21);
            this.tbImovelRural.TabIndex = 0;
            this.tbImovelRural.TabStop = false;
            // 
            // lbImovelRural
            // 
            this.lbImovelRural.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbImovelRural.AutoSize = true;
            this.lbImovelRural.ForeColor = System.Drawing.Color.Black;
            this.lbImovelRural.Location = new System.Drawing.Point(3, 801);
            this.lbImovelRural.Name = "lbImovelRural";
            this.lbImovelRural.Size = new System.Drawing.Size(46, 13);
            this.lbImovelRural.TabIndex = 26;
            this.lbImovelRural.Text = "Imóvel: ";
            // 
            // panelUnidadeDeNegocioCredito
            // 
            this.panelUnidadeDeNegocioCredito.Controls.Add(this.btSelecionarUnidadeDeNegocioCredito);
            this.panelUnidadeDeNegocioCredito.Controls.Add(this.tbUnidadeDeNegocioCredito);
            this.panelUnidadeDeNegocioCredito.Location = new System.Drawing.Point(117, 686);
            this.panelUnidadeDeNegocioCredito.Margin = new System.Windows.Forms.Padding(0);
            this.panelUnidadeDeNegocioCredito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelUnidadeDeNegocioCredito.Name = "panelUnidadeDeNegocioCredito";
            this.panelUnidadeDeNegocioCredito.Size = new System.Drawing.Size(665, 27);
            this.panelUnidadeDeNegocioCredito.TabIndex = 20;
            // 
            // tbUnidadeDeNegocioCredito
            // 
            this.tbUnidadeDeNegocioCredito.Enabled = false;
            this.tbUnidadeDeNegocioCredito.Location = new System.Drawing.Point(2, 3);
            this.tbUnidadeDeNegocioCredito.Name = "tbUnidadeDeNegocioCredito";
            this.tbUnidadeDeNegocioCredito.Size = new System.Drawing.Size(632, 21);
            this.tbUnidadeDeNegocioCredito.TabIndex = 0;
            this.tbUnidadeDeNegocioCredito.TabStop = false;
            // 
            // panelCentroDeCustoCredito
            // 
            this.panelCentroDeCustoCredito.Controls.Add(this.btSelecionarCentroDeCustoCredito);
            this.panelCentroDeCustoCredito.Controls.Add(this.tbCentroDeCustoCredito);
            this.panelCentroDeCustoCredito.Location = new System.Drawing.Point(117, 659);
            this.panelCentroDeCustoCredito.Margin = new System.Windows.Forms.Padding(0);
            this.panelCentroDeCustoCredito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelCentroDeCustoCredito.Name = "panelCentroDeCustoCredito";
            this.panelCentroDeCustoCredito.Size = new System.Drawing.Size(665, 27);
            this.panelCentroDeCustoCredito.TabIndex = 18;
            // 
            // tbCentroDeCustoCredito
            // 
            this.tbCentroDeCustoCredito.Enabled = false;
            this.tbCentroDeCustoCredito.Location = new System.Drawing.Point(2, 3);
            this.tbCentroDeCustoCredito.Name = "tbCentroDeCustoCredito";
            this.tbCentroDeCustoCredito.Size = new System.Drawing.Size(632, 21);
            this.tbCentroDeCustoCredito.TabIndex = 0;
            this.tbCentroDeCustoCredito.TabStop = false;
            // 
            // lbCentroDeCustoCredito
            // 
            this.lbCentroDeCustoCredito.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbCentroDeCustoCredito.ForeColor = System.Drawing.Color.Black;
            this.lbCentroDeCustoCredito.Location = new System.Drawing.Point(3, 666);
            this.lbCentroDeCustoCredito.Name = "lbCentroDeCustoCredito";
            this.lbCentroDeCustoCredito.Size = new System.Drawing.Size(102, 13);
            this.lbCentroDeCustoCredito.TabIndex = 17;
            this.lbCentroDeCustoCredito.Text = "Centro de custo: *";
            // 
            // panelContaCredito
            // 
            this.panelContaCredito.Controls.Add(this.btSelecionarContaCredito);
            this.panelContaCredito.Controls.Add(this.tbContaCredito);
            this.panelContaCredito.Location = new System.Drawing.Point(117, 632);
            this.panelContaCredito.Margin = new System.Windows.Forms.Padding(0);
            this.panelContaCredito.MinimumSize = new System.Drawing.Size(200, 20);
            this.panelContaCredito.Name = "panelContaCredito";
            this.panelContaCredito.Size = new System.Drawing.Size(665, 27);
            this.panelContaCredito.TabIndex = 0;
            // 
            // tbContaCredito
            // 
            this.tbContaCredito.Enabled = false;
            this.tbContaCredito.Location = new System.Drawing.Point(2, 3);
            this.tbContaCredito.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.tbContaCredito.Name = "tbContaCredito";
            this.tbContaCredito.Size = new System.Drawing.Size(632, 21);
            this.tbContaCredito.TabIndex = 16;
            this.tbContaCredito.TabStop = false;
            // 
            // panelValores
            // 
            this.layoutInterno.SetColumnSpan(this.panelValores, 2);
            this.panelValores.Controls.Add(this.btAlterarIbsCbs);
            this.panelValores.Controls.Add(this.panelDadosFiscais);
            this.panelValores.Controls.Add(this.panelCalculoValores);
            this.panelValores.Controls.Add(this.pictureBox1);
            this.panelValores.Controls.Add(this.tbValorIbsCbs);
            this.panelValores.Controls.Add(this.lbValorIbsCbs);
            this.panelValores.Location = new System.Drawing.Point(0, 141);
            this.panelValores.Margin = new System.Windows.Forms.Padding(0);
            this.panelValores.Name = "panelValores";
            this.panelValores.Size = new System.Drawing.Size(785, 336);
            this.panelValores.TabIndex = 8;
            // 
            // panelCalculoValores
            // 
            this.panelCalculoValores.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCalculoValores.Controls.Add(this.btAlterarIpi);
            this.panelCalculoValores.Controls.Add(this.lbCalculoDoValorLiquido);
            this.panelCalculoValores.Controls.Add(this.tbValorTotal);
            this.panelCalculoValores.Controls.Add(this.tbValorUnitario);
            this.panelCalculoValores.Controls.Add(this.label12);
            this.panelCalculoValores.Controls.Add(this.tbQuantidade);
            this.panelCalculoValores.Controls.Add(this.label1);
            this.panelCalculoValores.Controls.Add(this.label7);
            this.panelCalculoValores.Controls.Add(this.tbValorDesconto);
            this.panelCalculoValores.Controls.Add(this.label8);
            this.panelCalculoValores.Controls.Add(this.tbValorLiquido);
            this.panelCalculoValores.Controls.Add(this.label3);
            this.panelCalculoValores.Controls.Add(this.tbValorIpi);
            this.panelCalculoValores.Controls.Add(this.label17);
            this.panelCalculoValores.Controls.Add(this.label20);
            this.panelCalculoValores.Controls.Add(this.tbValorFrete);
            this.panelCalculoValores.Controls.Add(this.label19);
            this.panelCalculoValores.Controls.Add(this.tbValorSeguro);
            this.panelCalculoValores.Controls.Add(this.tbValorOutrasDespesas);
            this.panelCalculoValores.Controls.Add(this.label18);
            this.panelCalculoValores.Location = new System.Drawing.Point(0, 12);
            this.panelCalculoValores.Margin = new System.Windows.Forms.Padding(3, 10, 0, 3);
            this.panelCalculoValores.Name = "panelCalculoValores";
            this.panelCalculoValores.Size = new System.Drawing.Size(251, 321);
            this.panelCalculoValores.TabIndex = 0;
            // 
            // panelContratoDeServicos
            // 
            this.panelContratoDeServicos.Controls.Add(this.lookupContratoDeServicos);
            this.panelContratoDeServicos.Controls.Add(this.btDesvincularContratoDeServicos);
            this.panelContratoDeServicos.Location = new System.Drawing.Point(117, 821);
            this.panelContratoDeServicos.Margin = new System.Windows.Forms.Padding(0);
            this.panelContratoDeServicos.Name = "panelContratoDeServicos";
            this.panelContratoDeServicos.Size = new System.Drawing.Size(668, 27);
            this.panelContratoDeServicos.TabIndex = 28;
            // 
            // lookupContratoDeServicos
            // 
            this.lookupContratoDeServicos.DataSource = null;
            this.lookupContratoDeServicos.IsIdVisible = false;
            this.lookupContratoDeServicos.IsNullableId = false;
            this.lookupContratoDeServicos.Location = new System.Drawing.Point(3, 3);
            this.lookupContratoDeServicos.LookupHeight = 198;
            this.lookupContratoDeServicos.Name = "lookupContratoDeServicos";
            this.lookupContratoDeServicos.NextControl = null;
            this.lookupContratoDeServicos.SelectedId = new int?();
            this.lookupContratoDeServicos.Size = new System.Drawing.Size(633, 21);
            this.lookupContratoDeServicos.TabIndex = 0;
            // 
            // panelLocalDeArmazenagem
            // 
            this.panelLocalDeArmazenagem.Controls.Add(this.cbLocalDeArmazenagem);
            this.panelLocalDeArmazenagem.Controls.Add(this.btDesvncularLocalDeArmazenagem);
            this.panelLocalDeArmazenagem.Location = new System.Drawing.Point(117, 513);
            this.panelLocalDeArmazenagem.Margin = new System.Windows.Forms.Padding(0);
            this.panelLocalDeArmazenagem.Name = "panelLocalDeArmazenagem";
            this.panelLocalDeArmazenagem.Size = new System.Drawing.Size(665, 27);
            this.panelLocalDeArmazenagem.TabIndex = 11;
            // 
            // cbLocalDeArmazenagem
            // 
            this.cbLocalDeArmazenagem.DisplayMember = "Nome";
            this.cbLocalDeArmazenagem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLocalDeArmazenagem.FormattingEnabled = true;
            this.cbLocalDeArmazenagem.Location = new System.Drawing.Point(3, 3);
            this.cbLocalDeArmazenagem.Name = "cbLocalDeArmazenagem";
            this.cbLocalDeArmazenagem.Size = new System.Drawing.Size(636, 21);
            this.cbLocalDeArmazenagem.TabIndex = 0;
            this.cbLocalDeArmazenagem.ValueMember = "Id";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btAtualizarItensDeEstoque);
            this.panel2.Controls.Add(this.lookupItemDeEstoque);
            this.panel2.Controls.Add(this.btIncluirItemDeEstoque);
            this.panel2.Location = new System.Drawing.Point(117, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(668, 27);
            this.panel2.TabIndex = 1;
            // 
            // lookupItemDeEstoque
            // 
            this.lookupItemDeEstoque.DataSource = null;
            this.lookupItemDeEstoque.IsIdVisible = false;
            this.lookupItemDeEstoque.IsNullableId = false;
            this.lookupItemDeEstoque.Location = new System.Drawing.Point(3, 3);
            this.lookupItemDeEstoque.LookupHeight = 526;
            this.lookupItemDeEstoque.Name = "lookupItemDeEstoque";
            this.lookupItemDeEstoque.NextControl = null;
            this.lookupItemDeEstoque.SelectedId = new int?();
            this.lookupItemDeEstoque.Size = new System.Drawing.Size(615, 21);
            this.lookupItemDeEstoque.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.panelLote);
            this.panel3.Controls.Add(this.panelRomaneio);
            this.panel3.Controls.Add(this.lbLote);
            this.panel3.Controls.Add(this.lookupUnidadeDeMedida);
            this.panel3.Controls.Add(this.btIncluirUnidadeDeMedida);
            this.panel3.Location = new System.Drawing.Point(117, 111);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(668, 30);
            this.panel3.TabIndex = 7;
            // 
            // panelLote
            // 
            this.panelLote.AutoSize = true;
            this.panelLote.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelLote.Controls.Add(this.btSelecionarLote);
            this.panelLote.Controls.Add(this.tbDescricaoDoLote);
            this.panelLote.Location = new System.Drawing.Point(388, 3);
            this.panelLote.Margin = new System.Windows.Forms.Padding(0);
            this.panelLote.Name = "panelLote";
            this.panelLote.Size = new System.Drawing.Size(276, 27);
            this.panelLote.TabIndex = 4;
            // 
            // tbDescricaoDoLote
            // 
            this.tbDescricaoDoLote.Enabled = false;
            this.tbDescricaoDoLote.Location = new System.Drawing.Point(3, 3);
            this.tbDescricaoDoLote.Name = "tbDescricaoDoLote";
            this.tbDescricaoDoLote.Size = new System.Drawing.Size(239, 21);
            this.tbDescricaoDoLote.TabIndex = 2;
            this.tbDescricaoDoLote.TabStop = false;
            // 
            // panelRomaneio
            // 
            this.panelRomaneio.AutoSize = true;
            this.panelRomaneio.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.panelRomaneio.Controls.Add(this.lbRomaneio);
            this.panelRomaneio.Controls.Add(this.tbNumeroDoRomaneio);
            this.panelRomaneio.Controls.Add(this.btAcoesRomaneio);
            this.panelRomaneio.Location = new System.Drawing.Point(166, 2);
            this.panelRomaneio.Margin = new System.Windows.Forms.Padding(0);
            this.panelRomaneio.Name = "panelRomaneio";
            this.panelRomaneio.Size = new System.Drawing.Size(166, 27);
            this.panelRomaneio.TabIndex = 2;
            // 
            // lbRomaneio
            // 
            this.lbRomaneio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbRomaneio.AutoSize = true;
            this.lbRomaneio.ForeColor = System.Drawing.Color.Black;
            this.lbRomaneio.Location = new System.Drawing.Point(3, 7);
            this.lbRomaneio.Name = "lbRomaneio";
            this.lbRomaneio.Size = new System.Drawing.Size(72, 13);
            this.lbRomaneio.TabIndex = 0;
            this.lbRomaneio.Text = "Classificação:";
            // 
            // tbNumeroDoRomaneio
            // 
            this.tbNumeroDoRomaneio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tbNumeroDoRomaneio.Enabled = false;
            this.tbNumeroDoRomaneio.Location = new System.Drawing.Point(81, 3);
            this.tbNumeroDoRomaneio.Margin = new System.Windows.Forms.Padding(3, 2, 1, 2);
            this.tbNumeroDoRomaneio.Name = "tbNumeroDoRomaneio";
            this.tbNumeroDoRomaneio.Size = new System.Drawing.Size(52, 21);
            this.tbNumeroDoRomaneio.TabIndex = 1;
            // 
            // btAcoesRomaneio
            // 
            this.btAcoesRomaneio.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btAcoesRomaneio.AutoSize = true;
            this.btAcoesRomaneio.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btAcoesRomaneio.Location = new System.Drawing.Point(134, 2);
            this.btAcoesRomaneio.Margin = new System.Windows.Forms.Padding(0, 2, 3, 2);
            this.btAcoesRomaneio.Name = "btAcoesRomaneio";
            this.btAcoesRomaneio.Size = new System.Drawing.Size(29, 23);
            this.btAcoesRomaneio.TabIndex = 2;
            this.btAcoesRomaneio.Text = "...";
            this.btAcoesRomaneio.UseVisualStyleBackColor = true;
            this.btAcoesRomaneio.Click += new System.EventHandler(this.btAcoesRomaneio_Click);
            // 
            // lbLote
            // 
            this.lbLote.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbLote.AutoSize = true;
            this.lbLote.ForeColor = System.Drawing.Color.Black;
            this.lbLote.Location = new System.Drawing.Point(351, 10);
            this.lbLote.Name = "lbLote";
            this.lbLote.Size = new System.Drawing.Size(32, 13);
            this.lbLote.TabIndex = 3;
            this.lbLote.Text = "Lote:";
            // 
            // lookupUnidadeDeMedida
            // 
            this.lookupUnidadeDeMedida.DataSource = null;
            this.lookupUnidadeDeMedida.IsIdVisible = false;
            this.lookupUnidadeDeMedida.IsNullableId = false;
            this.lookupUnidadeDeMedida.Location = new System.Drawing.Point(3, 4);
            this.lookupUnidadeDeMedida.LookupHeight = 198;
            this.lookupUnidadeDeMedida.Margin = new System.Windows.Forms.Padding(3, 3, 1, 3);
            this.lookupUnidadeDeMedida.Name = "lookupUnidadeDeMedida";
            this.lookupUnidadeDeMedida.NextControl = null;
            this.lookupUnidadeDeMedida.SelectedId = new int?();
            this.lookupUnidadeDeMedida.Size = new System.Drawing.Size(131, 21);
            this.lookupUnidadeDeMedida.TabIndex = 0;
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 119);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(111, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Unidade de medida: *";
            // 
            // lbContratoDeVendaDeGraos
            // 
            this.lbContratoDeVendaDeGraos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbContratoDeVendaDeGraos.ForeColor = System.Drawing.Color.Black;
            this.lbContratoDeVendaDeGraos.Location = new System.Drawing.Point(3, 855);
            this.lbContratoDeVendaDeGraos.Name = "lbContratoDeVendaDeGraos";
            this.lbContratoDeVendaDeGraos.Size = new System.Drawing.Size(102, 13);
            this.lbContratoDeVendaDeGraos.TabIndex = 29;
            this.lbContratoDeVendaDeGraos.Text = "Contrato de venda: ";
            // 
            // panelContratoDeVendaDeGraos
            // 
            this.panelContratoDeVendaDeGraos.Controls.Add(this.btDesvincularContratoDeVendaDeGraos);
            this.panelContratoDeVendaDeGraos.Controls.Add(this.lookupContratoDeVendaDeGraos);
            this.panelContratoDeVendaDeGraos.Location = new System.Drawing.Point(117, 848);
            this.panelContratoDeVendaDeGraos.Margin = new System.Windows.Forms.Padding(0);
            this.panelContratoDeVendaDeGraos.Name = "panelContratoDeVendaDeGraos";
            this.panelContratoDeVendaDeGraos.Size = new System.Drawing.Size(668, 27);
            this.panelContratoDeVendaDeGraos.TabIndex = 30;
            // 
            // lookupContratoDeVendaDeGraos
            // 
            this.lookupContratoDeVendaDeGraos.DataSource = null;
            this.lookupContratoDeVendaDeGraos.IsIdVisible = false;
            this.lookupContratoDeVendaDeGraos.IsNullableId = true;
            this.lookupContratoDeVendaDeGraos.Location = new System.Drawing.Point(3, 3);
            this.lookupContratoDeVendaDeGraos.LookupHeight = 198;
            this.lookupContratoDeVendaDeGraos.Name = "lookupContratoDeVendaDeGraos";
            this.lookupContratoDeVendaDeGraos.NextControl = null;
            this.lookupContratoDeVendaDeGraos.SelectedId = new int?();
            this.lookupContratoDeVendaDeGraos.Size = new System.Drawing.Size(633, 21);
            this.lookupContratoDeVendaDeGraos.TabIndex = 0;
            // 
            // lbContratoDeServicos
            // 
            this.lbContratoDeServicos.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lbContratoDeServicos.ForeColor = System.Drawing.Color.Black;
            this.lbContratoDeServicos.Location = new System.Drawing.Point(3, 828);
            this.lbContratoDeServicos.Name = "lbContratoDeServicos";
            this.lbContratoDeServicos.Size = new System.Drawing.Size(102, 13);
            this.lbContratoDeServicos.TabIndex = 27;
            this.lbContratoDeServicos.Text = "Contrato serviços:";
            // 
            // panelBotoes
            // 
            this.panelBotoes.Controls.Add(this.ckIsIsentoDeRetencoes);
            this.panelBotoes.Controls.Add(this.btCancelar);
            this.panelBotoes.Controls.Add(this.btOk);
            this.panelBotoes.Location = new System.Drawing.Point(6, 903);
            this.panelBotoes.Margin = new System.Windows.Forms.Padding(0);
            this.panelBotoes.Name = "panelBotoes";
            this.panelBotoes.Size = new System.Drawing.Size(807, 30);
            this.panelBotoes.TabIndex = 1;
            // 
            // ckIsIsentoDeRetencoes
            // 
            this.ckIsIsentoDeRetencoes.AutoSize = true;
            this.ckIsIsentoDeRetencoes.Location = new System.Drawing.Point(1, 7);
            this.ckIsIsentoDeRetencoes.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.ckIsIsentoDeRetencoes.Name = "ckIsIsentoDeRetencoes";
            this.ckIsIsentoDeRetencoes.Size = new System.Drawing.Size(123, 17);
            this.ckIsIsentoDeRetencoes.TabIndex = 2;
            this.ckIsIsentoDeRetencoes.Text = "Isento de retenções";
            this.ckIsIsentoDeRetencoes.UseVisualStyleBackColor = true;
            // 
            // mnRomaneio
            // 
            this.mnRomaneio.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.mnRomaneio.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miIncluirRomaneio,
            this.miAlterarRomaneio,
            this.miVincularRomaneio,
            this.miDesvincularRomaneio});
            this.mnRomaneio.Name = "mnAcoes";
            this.mnRomaneio.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.mnRomaneio.ShowImageMargin = false;
            this.mnRomaneio.ShowItemToolTips = false;
            this.mnRomaneio.Size = new System.Drawing.Size(111, 92);
            this.mnRomaneio.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.mnRomaneio_ItemClicked);
            // 
            // miIncluirRomaneio
            // 
            this.miIncluirRomaneio.Name = "miIncluirRomaneio";
            this.miIncluirRomaneio.Size = new System.Drawing.Size(110, 22);
            this.miIncluirRomaneio.Text = "Incluir...";
            // 
            // miAlterarRomaneio
            // 
            this.miAlterarRomaneio.Name = "miAlterarRomaneio";
            this.miAlterarRomaneio.Size = new System.Drawing.Size(110, 22);
            this.miAlterarRomaneio.Text = "Alterar...";
            // 
            // miVincularRomaneio
            // 
            this.miVincularRomaneio.Name = "miVincularRomaneio";
            this.miVincularRomaneio.Size = new System.Drawing.Size(110, 22);
            this.miVincularRomaneio.Text = "Vincular...";
            // 
            // miDesvincularRomaneio
            // 
            this.miDesvincularRomaneio.Name = "miDesvincularRomaneio";
            this.miDesvincularRomaneio.Size = new System.Drawing.Size(110, 22);
            this.miDesvincularRomaneio.Text = "Desvincular";
            // 
            // ItemDeNotaFiscalDeSaidaView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CancelButton = this.btCancelar;
            this.ClientSize = new System.Drawing.Size(836, 561);
            this.Controls.Add(this.layoutExterno);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(860, 734);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(852, 600);
            this.Name = "ItemDeNotaFiscalDeSaidaView";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "124 - Item de nota fiscal de saída";
            this.Load += new System.EventHandler(this.view_Load);
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularContratoDeServicos)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvncularLocalDeArmazenagem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularContratoDeVendaDeGraos)).EndInit();
            this.panelDadosFiscais.ResumeLayout(false);
            this.panelDadosFiscais.PerformLayout();
            this.panelNovosTributos.ResumeLayout(false);
            this.panelNovosTributos.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelCstCson.ResumeLayout(false);
            this.panelCstCson.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.layoutExterno.ResumeLayout(false);
            this.layoutExterno.PerformLayout();
            this.panelDados.ResumeLayout(false);
            this.panelDados.PerformLayout();
            this.layoutInterno.ResumeLayout(false);
            this.layoutInterno.PerformLayout();
            this.panelLavouras.ResumeLayout(false);
            this.panelLavouras.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLavourasDeOrigem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.panelUnidadeDeNegocioDebito.ResumeLayout(false);
            this.panelUnidadeDeNegocioDebito.PerformLayout();
            this.panelCentroDeCustoDebito.ResumeLayout(false);
            this.panelCentroDeCustoDebito.PerformLayout();
            this.panelContaDebito.ResumeLayout(false);
            this.panelContaDebito.PerformLayout();
            this.panelImovelRural.ResumeLayout(false);
            this.panelImovelRural.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btDesvincularImovelRural)).EndInit();
            this.panelUnidadeDeNegocioCredito.ResumeLayout(false);
            this.panelUnidadeDeNegocioCredito.PerformLayout();
            this.panelCentroDeCustoCredito.ResumeLayout(false);
            this.panelCentroDeCustoCredito.PerformLayout();
            this.panelContaCredito.ResumeLayout(false);
            this.panelContaCredito.PerformLayout();
            this.panelValores.ResumeLayout(false);
            this.panelValores.PerformLayout();
            this.panelCalculoValores.ResumeLayout(false);
            this.panelCalculoValores.PerformLayout();
            this.panelContratoDeServicos.ResumeLayout(false);
            this.panelLocalDeArmazenagem.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panelLote.ResumeLayout(false);
            this.panelLote.PerformLayout();
            this.panelRomaneio.ResumeLayout(false);
            this.panelRomaneio.PerformLayout();
            this.panelContratoDeVendaDeGraos.ResumeLayout(false);
            this.panelBotoes.ResumeLayout(false);
            this.panelBotoes.PerformLayout();
            this.mnRomaneio.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
