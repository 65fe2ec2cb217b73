using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GRBase.components;
using GarraNo.Properties;

namespace GarraNo.Views
{
    partial class NotasFiscaisDeSaidaView
    {
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(NotasFiscaisDeSaidaView));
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
            toolBar = new ToolStrip();
            btIncluir = new ToolStripButton();
            btIncluirComOpcoes = new ToolStripDropDownButton();
            mnIncluirNotaFiscalFatura = new ToolStripMenuItem();
            mnIncluirNotaFiscal = new ToolStripMenuItem();
            mnIncluirNotaDeDevolucao = new ToolStripMenuItem();
            btAlterar = new ToolStripButton();
            btCopiar = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            btNFe = new ToolStripDropDownButton();
            miTransmitirNFe = new ToolStripMenuItem();
            toolStripMenuItem6 = new ToolStripSeparator();
            miVisualizarDanfe = new ToolStripMenuItem();
            miVisualizarPreviewDanfe = new ToolStripMenuItem();
            toolStripMenuItem9 = new ToolStripSeparator();
            miEnviarPorEmail = new ToolStripMenuItem();
            miExportarXml = new ToolStripMenuItem();
            toolStripMenuItem7 = new ToolStripSeparator();
            miConsultarEventos = new ToolStripMenuItem();
            toolStripMenuItem8 = new ToolStripSeparator();
            miEmitirCartaDeCorreção = new ToolStripMenuItem();
            miCancelar = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            btConfirmar = new ToolStripDropDownButton();
            miConfirmar = new ToolStripMenuItem();
            miDispensar = new ToolStripMenuItem();
            btGerarFatura = new ToolStripButton();
            toolStripSeparator5 = new ToolStripSeparator();
            btFiltrar = new ToolStripDropDownButton();
            btAtualizar = new ToolStripButton();
            toolStripSeparator3 = new ToolStripSeparator();
            btExportar = new ToolStripDropDownButton();
            miExportarParaExcel = new ToolStripMenuItem();
            miExportarParaPdf = new ToolStripMenuItem();
            btMaisAcoes = new ToolStripDropDownButton();
            miImportarXml = new ToolStripMenuItem();
            toolStripMenuItem10 = new ToolStripSeparator();
            miExcluir = new ToolStripMenuItem();
            miConsultarLog = new ToolStripMenuItem();
            miSelecionarColunas = new ToolStripMenuItem();
            toolStripMenuItem1 = new ToolStripSeparator();
            miConsultarLancamentoContabilDaReceita = new ToolStripMenuItem();
            miConsultarLancamentoContabilDaBaixaDeEstoque = new ToolStripMenuItem();
            miConsultarLancamentoContabilDoEmbarqueDireto = new ToolStripMenuItem();
            miConsultarLancamentoContabilDoFrete = new ToolStripMenuItem();
            toolStripMenuItem2 = new ToolStripSeparator();
            miConsultar = new ToolStripMenuItem();
            miAnexarArquivos = new ToolStripMenuItem();
            miConsultarAnexos = new ToolStripMenuItem();
            toolStripMenuItem3 = new ToolStripSeparator();
            miAlterarParametrosDeEmail = new ToolStripMenuItem();
            toolStripMenuItem4 = new ToolStripSeparator();
            miIncluirMovimentoDeRebanho = new ToolStripMenuItem();
            miAlterarMovimentoDeRebanho = new ToolStripMenuItem();
            miVincularMovimentoDeRebanho = new ToolStripMenuItem();
            miDesvincularMovimentoDeRebanho = new ToolStripMenuItem();
            toolStripMenuItem5 = new ToolStripSeparator();
            miLancarFrete = new ToolStripMenuItem();
            miExcluirFrete = new ToolStripMenuItem();
            grid = new DataGridView();
            Id = new DataGridViewTextBoxColumn();
            DataDeEmissao = new DataGridViewTextBoxColumn();
            DataDeSaida = new DataGridViewTextBoxColumn();
            DataDeCarregamento = new DataGridViewTextBoxColumn();
            NumeroNotaFiscal = new DataGridViewTextBoxColumn();
            SerieNotaFiscal = new DataGridViewTextBoxColumn();
            AnoAgricola = new DataGridViewTextBoxColumn();
            NumeroDoPedido = new DataGridViewTextBoxColumn();
            NomeDaEmpresa = new DataGridViewTextBoxColumn();
            NomeFantasiaDaEmpresa = new DataGridViewTextBoxColumn();
            InscricaoEstadual = new DataGridViewTextBoxColumn();
            NomeDoTipo = new DataGridViewTextBoxColumn();
            NaturezaDaOperacao = new DataGridViewTextBoxColumn();
            SituacaoNFe = new DataGridViewTextBoxColumn();
            Cfops = new DataGridViewTextBoxColumn();
            NomeDoCliente = new DataGridViewTextBoxColumn();
            CnpjCpfDoCliente = new DataGridViewTextBoxColumn();
            NomesDosLocaisDeArmazenagem = new DataGridViewTextBoxColumn();
            NomesDosProdutos = new DataGridViewTextBoxColumn();
            AbreviaturaDaUnidadeDeMedida = new DataGridViewTextBoxColumn();
            Quantidade = new DataGridViewTextBoxColumn();
            QuantidadeConfirmada = new DataGridViewTextBoxColumn();
            NumerosDosContratos = new DataGridViewTextBoxColumn();
            ValorTotalDosProdutos = new DataGridViewTextBoxColumn();
            ValorAcrescimosEDescontos = new DataGridViewTextBoxColumn();
            ValorLiquido = new DataGridViewTextBoxColumn();
            TextoDispensaConfirmacao = new DataGridViewTextBoxColumn();
            DataDaConfirmacaoDeEntrega = new DataGridViewTextBoxColumn();
            ValorLiquidoConfirmado = new DataGridViewTextBoxColumn();
            IdsFaturas = new DataGridViewTextBoxColumn();
            ValorTotalDasDuplicatas = new DataGridViewTextBoxColumn();
            ValorRecebido = new DataGridViewTextBoxColumn();
            DataRecebimento = new DataGridViewTextBoxColumn();
            ValorTotalLiquidoDoFrete = new DataGridViewTextBoxColumn();
            NomeDaTransportadora = new DataGridViewTextBoxColumn();
            PlacaDoVeiculo = new DataGridViewTextBoxColumn();
            ChaveDeAcesso = new DataGridViewTextBoxColumn();
            NumeroDoProtocoloDeAverbacao = new DataGridViewLinkColumn();
            bindingSource = new BindingSource(components);
            imageList = new ImageList(components);
            tableLayoutPanel1 = new TableLayoutPanel();
            panelFiltros = new FlowLayoutPanel();
            filtroDePeriodo = new FilterButton();
            filtroDeEmpresas = new FilterButton();
            filtroDeInscricoesEstaduais = new FilterButton();
            filtroDeClientes = new FilterButton();
            btAdicionarFiltro = new Button();
            panelBotoesDoFiltro = new FlowLayoutPanel();
            btAplicarFiltro = new Button();
            btCancelarFiltro = new Button();
            tbLocalizar = new TextBox();
            label4 = new Label();
            ofArquivo = new OpenFileDialog();
            folderBrowserDialog = new FolderBrowserDialog();
            timer = new System.Windows.Forms.Timer(components);
            mnFiltros = new ContextMenuStrip(components);
            miPeriodo = new ToolStripMenuItem();
            miEmpresas = new ToolStripMenuItem();
            miInscricoesEstaduais = new ToolStripMenuItem();
            miClientes = new ToolStripMenuItem();
            toolBar.SuspendLayout();
            ((ISupportInitialize)grid).BeginInit();
            ((ISupportInitialize)bindingSource).BeginInit();
            tableLayoutPanel1.SuspendLayout();
            panelFiltros.SuspendLayout();
            panelBotoesDoFiltro.SuspendLayout();
            mnFiltros.SuspendLayout();
            SuspendLayout();
            // 
            // toolBar
            // 
            toolBar.AutoSize = false;
            toolBar.BackColor = Color.LightSteelBlue;
            toolBar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            toolBar.GripStyle = ToolStripGripStyle.Hidden;
            toolBar.Items.AddRange(new ToolStripItem[] {
                btIncluir,
                btIncluirComOpcoes,
                btAlterar,
                btCopiar,
                toolStripSeparator1,
                btNFe,
                toolStripSeparator7,
                btConfirmar,
                btGerarFatura,
                toolStripSeparator5,
                btFiltrar,
                btAtualizar,
                toolStripSeparator3,
                btExportar,
                btMaisAcoes});
            toolBar.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            toolBar.Location = new Point(0, 0);
            toolBar.MinimumSize = new Size(0, 50);
            toolBar.Name = "toolBar";
            toolBar.Padding = new Padding(4);
            toolBar.RenderMode = ToolStripRenderMode.System;
            toolBar.RightToLeft = RightToLeft.No;
            toolBar.Size = new Size(1117, 50);
            toolBar.TabIndex = 9;
            toolBar.TabStop = true;
            // 
            // btIncluir
            // 
            btIncluir.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btIncluir.Image = Resources.page_white_add;
            btIncluir.ImageScaling = ToolStripItemImageScaling.None;
            btIncluir.ImageTransparentColor = Color.Magenta;
            btIncluir.Margin = new Padding(0, 0, 4, 0);
            btIncluir.Name = "btIncluir";
            btIncluir.Size = new Size(43, 42);
            btIncluir.Text = "Incluir";
            btIncluir.TextImageRelation = TextImageRelation.ImageAboveText;
            btIncluir.ToolTipText = "Incluir (Ins)";
            btIncluir.Click += new System.EventHandler(btIncluir_Click);
            // 
            // btIncluirComOpcoes
            // 
            btIncluirComOpcoes.DropDownItems.AddRange(new ToolStripItem[] {
                mnIncluirNotaFiscalFatura,
                mnIncluirNotaFiscal,
                mnIncluirNotaDeDevolucao});
            btIncluirComOpcoes.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btIncluirComOpcoes.Image = Resources.page_white_add;
            btIncluirComOpcoes.ImageScaling = ToolStripItemImageScaling.None;
            btIncluirComOpcoes.ImageTransparentColor = Color.Magenta;
            btIncluirComOpcoes.Margin = new Padding(0, 0, 4, 0);
            btIncluirComOpcoes.Name = "btIncluirComOpcoes";
            btIncluirComOpcoes.Size = new Size(52, 42);
            btIncluirComOpcoes.Text = "Incluir";
            btIncluirComOpcoes.TextImageRelation = TextImageRelation.ImageAboveText;
            btIncluirComOpcoes.ToolTipText = "Incluir (Ins)";
            // 
            // mnIncluirNotaFiscalFatura
            // 
            mnIncluirNotaFiscalFatura.Name = "mnIncluirNotaFiscalFatura";
            mnIncluirNotaFiscalFatura.Size = new Size(243, 22);
            mnIncluirNotaFiscalFatura.Text = "Incluir nota fiscal-fatura (Ins)...";
            mnIncluirNotaFiscalFatura.Click += new System.EventHandler(mnIncluirNotaFiscalFatura_Click);
            // 
            // mnIncluirNotaFiscal
            // 
            mnIncluirNotaFiscal.Name = "mnIncluirNotaFiscal";
            mnIncluirNotaFiscal.Size = new Size(243, 22);
            mnIncluirNotaFiscal.Text = "Incluir nota fiscal (Ctrl+Ins)...";
            mnIncluirNotaFiscal.Click += new System.EventHandler(mnIncluirNotaFiscal_Click);
            // 
            // mnIncluirNotaDeDevolucao
            // 
            mnIncluirNotaDeDevolucao.Name = "mnIncluirNotaDeDevolucao";
            mnIncluirNotaDeDevolucao.Size = new Size(243, 22);
            mnIncluirNotaDeDevolucao.Text = "Incluir nota fiscal de devolução...";
            mnIncluirNotaDeDevolucao.Visible = false;
            mnIncluirNotaDeDevolucao.Click += new System.EventHandler(mnIncluirNotaDeDevolucao_Click);
            // 
            // btAlterar
            // 
            btAlterar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btAlterar.Image = Resources.page_white_edit;
            btAlterar.ImageScaling = ToolStripItemImageScaling.None;
            btAlterar.ImageTransparentColor = Color.Magenta;
            btAlterar.Margin = new Padding(0, 0, 4, 0);
            btAlterar.Name = "btAlterar";
            btAlterar.Size = new Size(45, 42);
            btAlterar.Text = "Alterar";
            btAlterar.TextImageRelation = TextImageRelation.ImageAboveText;
            btAlterar.ToolTipText = "Alterar (F2)";
            btAlterar.Click += new System.EventHandler(btAlterar_Click);
            // 
            // btCopiar
            // 
            btCopiar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btCopiar.Image = Resources.page_white_copy;
            btCopiar.ImageTransparentColor = Color.Magenta;
            btCopiar.Margin = new Padding(0, 0, 4, 0);
            btCopiar.Name = "btCopiar";
            btCopiar.Size = new Size(45, 42);
            btCopiar.Text = "Copiar";
            btCopiar.TextImageRelation = TextImageRelation.ImageAboveText;
            btCopiar.ToolTipText = "Copiar";
            btCopiar.Click += new System.EventHandler(btCopiar_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Margin = new Padding(0, 0, 4, 0);
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Padding = new Padding(4, 1, 0, 2);
            toolStripSeparator1.Size = new Size(6, 42);
            // 
            // btNFe
            // 
            btNFe.DropDownItems.AddRange(new ToolStripItem[] {
                miTransmitirNFe,
                toolStripMenuItem6,
                miVisualizarDanfe,
                miVisualizarPreviewDanfe,
                toolStripMenuItem9,
                miEnviarPorEmail,
                miExportarXml,
                toolStripMenuItem7,
                miConsultarEventos,
                toolStripMenuItem8,
                miEmitirCartaDeCorreção,
                miCancelar});
            btNFe.Image = Resources.page_white_code;
            btNFe.ImageScaling = ToolStripItemImageScaling.None;
            btNFe.ImageTransparentColor = Color.Magenta;
            btNFe.Margin = new Padding(0, 0, 4, 0);
            btNFe.Name = "btNFe";
            btNFe.Size = new Size(44, 42);
            btNFe.Text = "NF-e";
            btNFe.TextImageRelation = TextImageRelation.ImageAboveText;
            // 
            // miTransmitirNFe
            // 
            miTransmitirNFe.Image = ((Image)(resources.GetObject("miTransmitirNFe.Image")));
            miTransmitirNFe.ImageScaling = ToolStripItemImageScaling.None;
            miTransmitirNFe.Name = "miTransmitirNFe";
            miTransmitirNFe.Size = new Size(203, 22);
            miTransmitirNFe.Text = "Transmitir";
            miTransmitirNFe.Click += new System.EventHandler(miTransmitirNFe_Click);
            // 
            // toolStripMenuItem6
            // 
            toolStripMenuItem6.Name = "toolStripMenuItem6";
            toolStripMenuItem6.Size = new Size(200, 6);
            // 
            // miVisualizarDanfe
            // 
            miVisualizarDanfe.Image = Resources.page_white_acrobat;
            miVisualizarDanfe.ImageScaling = ToolStripItemImageScaling.None;
            miVisualizarDanfe.Name = "miVisualizarDanfe";
            miVisualizarDanfe.Size = new Size(203, 22);
            miVisualizarDanfe.Text = "Visualizar Danfe...";
            miVisualizarDanfe.Click += new System.EventHandler(miVisualizarDanfe_Click);
            // 
            // miVisualizarPreviewDanfe
            // 
            miVisualizarPreviewDanfe.Image = Resources.page_white_magnify;
            miVisualizarPreviewDanfe.ImageScaling = ToolStripItemImageScaling.None;
            miVisualizarPreviewDanfe.Name = "miVisualizarPreviewDanfe";
            miVisualizarPreviewDanfe.Size = new Size(203, 22);
            miVisualizarPreviewDanfe.Text = "Pré-visualizar Danfe...";
            miVisualizarPreviewDanfe.Click += new System.EventHandler(miVisualizarPreviewDanfe_Click);
            // 
            // toolStripMenuItem9
            // 
            toolStripMenuItem9.Name = "toolStripMenuItem9";
            toolStripMenuItem9.Size = new Size(200, 6);
            // 
            // miEnviarPorEmail
            // 
            miEnviarPorEmail.Image = Resources.email;
            miEnviarPorEmail.ImageScaling = ToolStripItemImageScaling.None;
            miEnviarPorEmail.Name = "miEnviarPorEmail";
            miEnviarPorEmail.Size = new Size(203, 22);
            miEnviarPorEmail.Text = "Enviar por e-mail...";
            miEnviarPorEmail.Click += new System.EventHandler(miEnviarPorEmail_Click);
            // 
            // miExportarXml
            // 
            miExportarXml.Image = Resources.page_white_code;
            miExportarXml.ImageScaling = ToolStripItemImageScaling.None;
            miExportarXml.Name = "miExportarXml";
            miExportarXml.Size = new Size(203, 22);
            miExportarXml.Text = "Exportar arquivo xml...";
            miExportarXml.Click += new System.EventHandler(miExportarXml_Click);
            // 
            // toolStripMenuItem7
            // 
            toolStripMenuItem7.Name = "toolStripMenuItem7";
            toolStripMenuItem7.Size = new Size(200, 6);
            // 
            // miConsultarEventos
            // 
            miConsultarEventos.Image = Resources.application_view_list;
            miConsultarEventos.ImageScaling = ToolStripItemImageScaling.None;
            miConsultarEventos.Name = "miConsultarEventos";
            miConsultarEventos.Size = new Size(203, 22);
            miConsultarEventos.Text = "Consultar eventos...";
            miConsultarEventos.Click += new System.EventHandler(miConsultarEventos_Click);
            // 
            // toolStripMenuItem8
            // 
            toolStripMenuItem8.Name = "toolStripMenuItem8";
            toolStripMenuItem8.Size = new Size(200, 6);
            // 
            // miEmitirCartaDeCorreção
            // 
            miEmitirCartaDeCorreção.Image = Resources.file_edit_outline;
            miEmitirCartaDeCorreção.ImageScaling = ToolStripItemImageScaling.None;
            miEmitirCartaDeCorreção.Name = "miEmitirCartaDeCorreção";
            miEmitirCartaDeCorreção.Size = new Size(203, 22);
            miEmitirCartaDeCorreção.Text = "Emitir carta de correção...";
            miEmitirCartaDeCorreção.Click += new System.EventHandler(miEmitirCartaDeCorreção_Click);
            // 
            // miCancelar
            // 
            miCancelar.Image = Resources.cancel;
            miCancelar.ImageScaling = ToolStripItemImageScaling.None;
            miCancelar.Name = "miCancelar";
            miCancelar.Size = new Size(203, 22);
            miCancelar.Text = "Cancelar...";
            miCancelar.Click += new System.EventHandler(miCancelar_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Margin = new Padding(0, 0, 4, 0);
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Padding = new Padding(4, 1, 0, 2);
            toolStripSeparator7.Size = new Size(6, 42);
            // 
            // btConfirmar
            // 
            btConfirmar.DropDownItems.AddRange(new ToolStripItem[] {
                miConfirmar,
                miDispensar});
            btConfirmar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btConfirmar.Image = Resources.accepted;
            btConfirmar.ImageScaling = ToolStripItemImageScaling.None;
            btConfirmar.ImageTransparentColor = Color.Magenta;
            btConfirmar.Margin = new Padding(0, 0, 4, 0);
            btConfirmar.Name = "btConfirmar";
            btConfirmar.Size = new Size(71, 42);
            btConfirmar.Text = "Confirmar";
            btConfirmar.TextImageRelation = TextImageRelation.ImageAboveText;
            btConfirmar.Click += new System.EventHandler(btConfirmarEntrega_Click);
            // 
            // miConfirmar
            // 
            miConfirmar.Image = Resources.accepted;
            miConfirmar.Name = "miConfirmar";
            miConfirmar.Size = new Size(191, 22);
            miConfirmar.Text = "Confirmar entrega...";
            miConfirmar.Click += new System.EventHandler(miConfirmar_Click);
            // 
            // miDispensar
            // 
            miDispensar.Image = Resources.hand;
            miDispensar.Name = "miDispensar";
            miDispensar.Size = new Size(191, 22);
            miDispensar.Text = "Dispensar confirmação";
            miDispensar.Click += new System.EventHandler(miDispensar_Click);
            // 
            // btGerarFatura
            // 
            btGerarFatura.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btGerarFatura.Image = Resources.page_white_gear;
            btGerarFatura.ImageScaling = ToolStripItemImageScaling.None;
            btGerarFatura.ImageTransparentColor = Color.Magenta;
            btGerarFatura.Margin = new Padding(0, 0, 4, 0);
            btGerarFatura.Name = "btGerarFatura";
            btGerarFatura.Size = new Size(48, 42);
            btGerarFatura.Text = "Faturar";
            btGerarFatura.TextImageRelation = TextImageRelation.ImageAboveText;
            btGerarFatura.Click += new System.EventHandler(btGerarFatura_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Margin = new Padding(0, 0, 4, 0);
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Padding = new Padding(4, 1, 0, 2);
            toolStripSeparator5.Size = new Size(6, 42);
            // 
            // btFiltrar
            // 
            btFiltrar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btFiltrar.Image = ((Image)(resources.GetObject("btFiltrar.Image")));
            btFiltrar.ImageScaling = ToolStripItemImageScaling.None;
            btFiltrar.ImageTransparentColor = Color.Magenta;
            btFiltrar.Margin = new Padding(0, 0, 4, 0);
            btFiltrar.Name = "btFiltrar";
            btFiltrar.Size = new Size(50, 42);
            btFiltrar.Text = "Filtrar";
            btFiltrar.TextImageRelation = TextImageRelation.ImageAboveText;
            btFiltrar.ToolTipText = "Filtrar";
            btFiltrar.DropDownOpening += new System.EventHandler(btFiltrar_DropDownOpening);
            btFiltrar.DropDownItemClicked += new ToolStripItemClickedEventHandler(btFiltrar_DropDownItemClicked);
            // 
            // btAtualizar
            // 
            btAtualizar.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btAtualizar.Image = ((Image)(resources.GetObject("btAtualizar.Image")));
            btAtualizar.ImageScaling = ToolStripItemImageScaling.None;
            btAtualizar.ImageTransparentColor = Color.Magenta;
            btAtualizar.Margin = new Padding(0, 0, 4, 0);
            btAtualizar.Name = "btAtualizar";
            btAtualizar.Size = new Size(56, 42);
            btAtualizar.Text = "Atualizar";
            btAtualizar.TextImageRelation = TextImageRelation.ImageAboveText;
            btAtualizar.ToolTipText = "Atualizar (F5)";
            btAtualizar.Click += new System.EventHandler(btAtualizar_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Margin = new Padding(0, 0, 4, 0);
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Padding = new Padding(4, 1, 0, 2);
            toolStripSeparator3.Size = new Size(6, 42);
            // 
            // btExportar
            // 
            btExportar.DropDownItems.AddRange(new ToolStripItem[] {
                miExportarParaExcel,
                miExportarParaPdf});
            btExportar.Image = Resources.baseline_get_app_black_18dp;
            btExportar.ImageScaling = ToolStripItemImageScaling.None;
            btExportar.ImageTransparentColor = Color.Magenta;
            btExportar.Margin = new Padding(0, 0, 4, 0);
            btExportar.Name = "btExportar";
            btExportar.Size = new Size(63, 42);
            btExportar.Text = "Exportar";
            btExportar.TextImageRelation = TextImageRelation.ImageAboveText;
            // 
            // miExportarParaExcel
            // 
            miExportarParaExcel.Image = Resources.page_white_excel;
            miExportarParaExcel.ImageScaling = ToolStripItemImageScaling.None;
            miExportarParaExcel.Name = "miExportarParaExcel";
            miExportarParaExcel.ShortcutKeys = Keys.F6;
            miExportarParaExcel.Size = new Size(118, 22);
            miExportarParaExcel.Text = "Excel";
            miExportarParaExcel.Click += new System.EventHandler(miExportarParaExcel_Click);
            // 
            // miExportarParaPdf
            // 
            miExportarParaPdf.Image = Resources.page_white_acrobat;
            miExportarParaPdf.ImageScaling = ToolStripItemImageScaling.None;
            miExportarParaPdf.Name = "miExportarParaPdf";
            miExportarParaPdf.ShortcutKeys = Keys.F7;
            miExportarParaPdf.Size = new Size(118, 22);
            miExportarParaPdf.Text = "Pdf";
            miExportarParaPdf.Click += new System.EventHandler(miExportarParaPdf_Click);
            // 
            // btMaisAcoes
            // 
            btMaisAcoes.DropDownItems.AddRange(new ToolStripItem[] {
                miImportarXml,
                toolStripMenuItem10,
                miExcluir,
                miConsultarLog,
                miSelecionarColunas,
                toolStripMenuItem1,
                miConsultarLancamentoContabilDaReceita,
                miConsultarLancamentoContabilDaBaixaDeEstoque,
                miConsultarLancamentoContabilDoEmbarqueDireto,
                miConsultarLancamentoContabilDoFrete,
                toolStripMenuItem2,
                miConsultar,
                miAnexarArquivos,
                miConsultarAnexos,
                toolStripMenuItem3,
                miAlterarParametrosDeEmail,
                toolStripMenuItem4,
                miIncluirMovimentoDeRebanho,
                miAlterarMovimentoDeRebanho,
                miVincularMovimentoDeRebanho,
                miDesvincularMovimentoDeRebanho,
                toolStripMenuItem5,
                miLancarFrete,
                miExcluirFrete});
            btMaisAcoes.Image = Resources.baseline_menu_black_18dp;
            btMaisAcoes.ImageScaling = ToolStripItemImageScaling.None;
            btMaisAcoes.ImageTransparentColor = Color.Magenta;
            btMaisAcoes.Margin = new Padding(0, 0, 4, 0);
            btMaisAcoes.Name = "btMaisAcoes";
            btMaisAcoes.Size = new Size(77, 42);
            btMaisAcoes.Text = "Mais Ações";
            btMaisAcoes.TextImageRelation = TextImageRelation.ImageAboveText;
            // 
            // miImportarXml
            // 
            miImportarXml.Image = Resources.page_code;
            miImportarXml.Name = "miImportarXml";
            miImportarXml.Size = new Size(348, 22);
            miImportarXml.Text = "Importar xml...";
            miImportarXml.Click += new System.EventHandler(miImportarXml_Click);
            // 
            // toolStripMenuItem10
            // 
            toolStripMenuItem10.Name = "toolStripMenuItem10";
            toolStripMenuItem10.Size = new Size(345, 6);
            // 
            // miExcluir
            // 
            miExcluir.Image = Resources.page_white_delete;
            miExcluir.ImageScaling = ToolStripItemImageScaling.None;
            miExcluir.Name = "miExcluir";
            miExcluir.Size = new Size(348, 22);
            miExcluir.Text = "Excluir";
            miExcluir.Click += new System.EventHandler(miExcluir_Click);
            // 
            // miConsultarLog
            // 
            miConsultarLog.Image = Resources.script;
            miConsultarLog.ImageScaling = ToolStripItemImageScaling.None;
            miConsultarLog.Name = "miConsultarLog";
            miConsultarLog.Size = new Size(348, 22);
            miConsultarLog.Text = "Consultar log...";
            miConsultarLog.Click += new System.EventHandler(miConsultarLog_Click);
            // 
            // miSelecionarColunas
            // 
            miSelecionarColunas.Image = Resources.text_align_justify;
            miSelecionarColunas.ImageScaling = ToolStripItemImageScaling.None;
            miSelecionarColunas.Name = "miSelecionarColunas";
            miSelecionarColunas.Size = new Size(348, 22);
            miSelecionarColunas.Text = "Selecionar colunas...";
            miSelecionarColunas.Click += new System.EventHandler(miSelecionarColunas_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new Size(345, 6);
            // 
            // miConsultarLancamentoContabilDaReceita
            // 
            miConsultarLancamentoContabilDaReceita.Name = "miConsultarLancamentoContabilDaReceita";
            miConsultarLancamentoContabilDaReceita.ShortcutKeys = Keys.F9;
            miConsultarLancamentoContabilDaReceita.Size = new Size(348, 22);
            miConsultarLancamentoContabilDaReceita.Text = "Consultar lançamento contábil da receita...";
            miConsultarLancamentoContabilDaReceita.Click += new System.EventHandler(miConsultarLancamentoContabilDaReceita_Click);
            // 
            // miConsultarLancamentoContabilDaBaixaDeEstoque
            // 
            miConsultarLancamentoContabilDaBaixaDeEstoque.Name = "miConsultarLancamentoContabilDaBaixaDeEstoque";
            miConsultarLancamentoContabilDaBaixaDeEstoque.Size = new Size(348, 22);
            miConsultarLancamentoContabilDaBaixaDeEstoque.Text = "Consultar lançamento contábil da baixa de estoque...";
            miConsultarLancamentoContabilDaBaixaDeEstoque.Click += new System.EventHandler(miConsultarLancamentoContabilDaBaixaDeEstoque_Click);
            // 
            // miConsultarLancamentoContabilDoEmbarqueDireto
            // 
            miConsultarLancamentoContabilDoEmbarqueDireto.Name = "miConsultarLancamentoContabilDoEmbarqueDireto";
            miConsultarLancamentoContabilDoEmbarqueDireto.Size = new Size(348, 22);
            miConsultarLancamentoContabilDoEmbarqueDireto.Text = "Consultar lançamento contábil do embarque direto...";
            miConsultarLancamentoContabilDoEmbarqueDireto.Click += new System.EventHandler(miConsultarLancamentoContabilDoEmbarqueDireto_Click);
            // 
            // miConsultarLancamentoContabilDoFrete
            // 
            miConsultarLancamentoContabilDoFrete.Name = "miConsultarLancamentoContabilDoFrete";
            miConsultarLancamentoContabilDoFrete.Size = new Size(348, 22);
            miConsultarLancamentoContabilDoFrete.Text = "Consultar lançamento contábil do frete...";
            miConsultarLancamentoContabilDoFrete.Click += new System.EventHandler(miConsultarLancamentoContabilDoFrete_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new Size(345, 6);
            // 
            // miConsultar
            // 
            miConsultar.Image = Resources.page_white_find;
            miConsultar.Name = "miConsultar";
            miConsultar.Size = new Size(348, 22);
            miConsultar.Text = "Consultar espelho da nota...";
            miConsultar.Click += new System.EventHandler(miConsultar_Click);
            // 
            // miAnexarArquivos
            // 
            miAnexarArquivos.Image = Resources.attach;
            miAnexarArquivos.ImageScaling = ToolStripItemImageScaling.None;
            miAnexarArquivos.Name = "miAnexarArquivos";
            miAnexarArquivos.Size = new Size(348, 22);
            miAnexarArquivos.Text = "Anexar arquivos...";
            miAnexarArquivos.Click += new System.EventHandler(miAnexarArquivos_Click);
            // 
            // miConsultarAnexos
            // 
            miConsultarAnexos.Image = Resources.page_attach;
            miConsultarAnexos.ImageScaling = ToolStripItemImageScaling.None;
            miConsultarAnexos.Name = "miConsultarAnexos";
            miConsultarAnexos.Size = new Size(348, 22);
            miConsultarAnexos.Text = "Consultar anexos...";
            miConsultarAnexos.Click += new System.EventHandler(miConsultarAnexos_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new Size(345, 6);
            // 
            // miAlterarParametrosDeEmail
            // 
            miAlterarParametrosDeEmail.Image = Resources.preferencias;
            miAlterarParametrosDeEmail.ImageScaling = ToolStripItemImageScaling.None;
            miAlterarParametrosDeEmail.Name = "miAlterarParametrosDeEmail";
            miAlterarParametrosDeEmail.Size = new Size(348, 22);
            miAlterarParametrosDeEmail.Text = "Alterar parâmetros de envio de e-mail...";
            miAlterarParametrosDeEmail.Click += new System.EventHandler(miAlterarParametrosDeEmail_Click);
            // 
            // toolStripMenuItem4
            // 
            toolStripMenuItem4.Name = "toolStripMenuItem4";
            toolStripMenuItem4.Size = new Size(345, 6);
            // 
            // miIncluirMovimentoDeRebanho
            // 
            miIncluirMovimentoDeRebanho.Name = "miIncluirMovimentoDeRebanho";
            miIncluirMovimentoDeRebanho.Size = new Size(348, 22);
            miIncluirMovimentoDeRebanho.Text = "Incluir movimento de rebanho...";
            miIncluirMovimentoDeRebanho.Click += new System.EventHandler(miIncluirMovimentoDeRebanho_Click);
            // 
            // miAlterarMovimentoDeRebanho
            // 
            miAlterarMovimentoDeRebanho.Name = "miAlterarMovimentoDeRebanho";
            miAlterarMovimentoDeRebanho.Size = new Size(348, 22);
            miAlterarMovimentoDeRebanho.Text = "Alterar movimento de rebanho...";
            miAlterarMovimentoDeRebanho.Click += new System.EventHandler(miAlterarMovimentoDeRebanho_Click);
            // 
            // miVincularMovimentoDeRebanho
            // 
            miVincularMovimentoDeRebanho.Name = "miVincularMovimentoDeRebanho";
            miVincularMovimentoDeRebanho.Size = new Size(348, 22);
            miVincularMovimentoDeRebanho.Text = "Vincular movimento de rebanho...";
            miVincularMovimentoDeRebanho.Click += new System.EventHandler(miVincularMovimentoDeRebanho_Click);
            // 
            // miDesvincularMovimentoDeRebanho
            // 
            miDesvincularMovimentoDeRebanho.Name = "miDesvincularMovimentoDeRebanho";
            miDesvincularMovimentoDeRebanho.Size = new Size(348, 22);
            miDesvincularMovimentoDeRebanho.Text = "Desvincular movimento de rebanho...";
            miDesvincularMovimentoDeRebanho.Click += new System.EventHandler(miDesvincularMovimentoDeRebanho_Click);
            // 
            // toolStripMenuItem5
            // 
            toolStripMenuItem5.Name = "toolStripMenuItem5";
            toolStripMenuItem5.Size = new Size(345, 6);
            // 
            // miLancarFrete
            // 
            miLancarFrete.Image = Resources.lorry_add;
            miLancarFrete.ImageScaling = ToolStripItemImageScaling.None;
            miLancarFrete.Name = "miLancarFrete";
            miLancarFrete.Size = new Size(348, 22);
            miLancarFrete.Text = "Lançar frete...";
            miLancarFrete.Click += new System.EventHandler(miLancarFrete_Click);
            // 
            // miExcluirFrete
            // 
            miExcluirFrete.Image = Resources.lorry_delete;
            miExcluirFrete.ImageScaling = ToolStripItemImageScaling.None;
            miExcluirFrete.Name = "miExcluirFrete";
            miExcluirFrete.Size = new Size(348, 22);
            miExcluirFrete.Text = "Excluir frete";
            miExcluirFrete.Click += new System.EventHandler(miExcluirFrete_Click);
            // 
            // grid
            // 
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToOrderColumns = true;
            grid.AllowUserToResizeRows = false;
            grid.AutoGenerateColumns = false;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.Fixed3D;
            grid.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
            grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = SystemColors.Control;
            dataGridViewCellStyle1.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
            grid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Columns.AddRange(new DataGridViewColumn[] {
                Id,
                DataDeEmissao,
                DataDeSaida,
                DataDeCarregamento,
                NumeroNotaFiscal,
                SerieNotaFiscal,
                AnoAgricola,
                NumeroDoPedido,
                NomeDaEmpresa,
                NomeFantasiaDaEmpresa,
                InscricaoEstadual,
                NomeDoTipo,
                NaturezaDaOperacao,
                SituacaoNFe,
                Cfops,
                NomeDoCliente,
                CnpjCpfDoCliente,
                NomesDosLocaisDeArmazenagem,
                NomesDosProdutos,
                AbreviaturaDaUnidadeDeMedida,
                Quantidade,
                QuantidadeConfirmada,
                NumerosDosContratos,
                ValorTotalDosProdutos,
                ValorAcrescimosEDescontos,
                ValorLiquido,
                TextoDispensaConfirmacao,
                DataDaConfirmacaoDeEntrega,
                ValorLiquidoConfirmado,
                IdsFaturas,
                ValorTotalDasDuplicatas,
                ValorRecebido,
                DataRecebimento,
                ValorTotalLiquidoDoFrete,
                NomeDaTransportadora,
                PlacaDoVeiculo,
                ChaveDeAcesso,
                NumeroDoProtocoloDeAverbacao});
            grid.DataSource = bindingSource;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Window;
            dataGridViewCellStyle2.Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.MenuHighlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            grid.DefaultCellStyle = dataGridViewCellStyle2;
            grid.Dock = DockStyle.Fill;
            grid.GridColor = SystemColors.ControlLight;
            grid.Location = new Point(4, 41);
            grid.Margin = new Padding(4);
            grid.Name = "grid";
            grid.ReadOnly = true;
            grid.RowHeadersVisible = false;
            grid.RowTemplate.Height = 18;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.ShowCellToolTips = false;
            grid.ShowEditingIcon = false;
            grid.Size = new Size(1109, 385);
            grid.StandardTab = true;
            grid.TabIndex = 11;
            grid.CellContentClick += new DataGridViewCellEventHandler(grid_CellContentClick);
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            grid.CellPainting += new DataGridViewCellPaintingEventHandler(grid_CellPainting);
            grid.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(grid_ColumnHeaderMouseClick);
            grid.SelectionChanged += new System.EventHandler(grid_SelectionChanged);
            // 
            // Id
            // 
            Id.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Id.DataPropertyName = "Id";
            dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Id.DefaultCellStyle = dataGridViewCellStyle3;
            Id.HeaderText = "Id";
            Id.Name = "Id";
            Id.ReadOnly = true;
            Id.SortMode = DataGridViewColumnSortMode.NotSortable;
            Id.Visible = false;
            Id.Width = 70;
            // 
            // DataDeEmissao
            // 
            DataDeEmissao.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDeEmissao.DataPropertyName = "DataDeEmissao";
            dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.Format = "dd/MM/yy";
            dataGridViewCellStyle4.NullValue = null;
            DataDeEmissao.DefaultCellStyle = dataGridViewCellStyle4;
            DataDeEmissao.HeaderText = "Data_Emissão";
            DataDeEmissao.Name = "DataDeEmissao";
            DataDeEmissao.ReadOnly = true;
            DataDeEmissao.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDeEmissao.Visible = false;
            DataDeEmissao.Width = 70;
            // 
            // DataDeSaida
            // 
            DataDeSaida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDeSaida.DataPropertyName = "DataDeSaida";
            dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.Format = "dd/MM/yy";
            dataGridViewCellStyle5.NullValue = null;
            DataDeSaida.DefaultCellStyle = dataGridViewCellStyle5;
            DataDeSaida.HeaderText = "Data_Saída";
            DataDeSaida.Name = "DataDeSaida";
            DataDeSaida.ReadOnly = true;
            DataDeSaida.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDeSaida.Width = 70;
            // 
            // DataDeCarregamento
            // 
            DataDeCarregamento.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDeCarregamento.DataPropertyName = "DataDeCarregamento";
            dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle6.Format = "dd/MM/yy";
            DataDeCarregamento.DefaultCellStyle = dataGridViewCellStyle6;
            DataDeCarregamento.HeaderText = "Data_Carregamento";
            DataDeCarregamento.Name = "DataDeCarregamento";
            DataDeCarregamento.ReadOnly = true;
            DataDeCarregamento.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDeCarregamento.Width = 80;
            // 
            // NumeroNotaFiscal
            // 
            NumeroNotaFiscal.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NumeroNotaFiscal.DataPropertyName = "NumeroNotaFiscal";
            dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle7.Format = "####";
            dataGridViewCellStyle7.NullValue = null;
            NumeroNotaFiscal.DefaultCellStyle = dataGridViewCellStyle7;
            NumeroNotaFiscal.HeaderText = "Número";
            NumeroNotaFiscal.Name = "NumeroNotaFiscal";
            NumeroNotaFiscal.ReadOnly = true;
            NumeroNotaFiscal.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroNotaFiscal.Width = 50;
            // 
            // SerieNotaFiscal
            // 
            SerieNotaFiscal.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            SerieNotaFiscal.DataPropertyName = "SerieNotaFiscal";
            dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SerieNotaFiscal.DefaultCellStyle = dataGridViewCellStyle8;
            SerieNotaFiscal.HeaderText = "Série";
            SerieNotaFiscal.Name = "SerieNotaFiscal";
            SerieNotaFiscal.ReadOnly = true;
            SerieNotaFiscal.SortMode = DataGridViewColumnSortMode.NotSortable;
            SerieNotaFiscal.Width = 37;
            // 
            // AnoAgricola
            // 
            AnoAgricola.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            AnoAgricola.DataPropertyName = "AnoAgricola";
            dataGridViewCellStyle9.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AnoAgricola.DefaultCellStyle = dataGridViewCellStyle9;
            AnoAgricola.HeaderText = "Ano_Agrícola";
            AnoAgricola.Name = "AnoAgricola";
            AnoAgricola.ReadOnly = true;
            AnoAgricola.SortMode = DataGridViewColumnSortMode.NotSortable;
            AnoAgricola.Visible = false;
            // 
            // NumeroDoPedido
            // 
            NumeroDoPedido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NumeroDoPedido.DataPropertyName = "NumeroDoPedido";
            dataGridViewCellStyle10.Alignment = DataGridViewContentAlignment.MiddleCenter;
            NumeroDoPedido.DefaultCellStyle = dataGridViewCellStyle10;
            NumeroDoPedido.HeaderText = "Pedido";
            NumeroDoPedido.Name = "NumeroDoPedido";
            NumeroDoPedido.ReadOnly = true;
            NumeroDoPedido.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumeroDoPedido.Visible = false;
            // 
            // NomeDaEmpresa
            // 
            NomeDaEmpresa.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDaEmpresa.DataPropertyName = "NomeDaEmpresa";
            dataGridViewCellStyle11.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDaEmpresa.DefaultCellStyle = dataGridViewCellStyle11;
            NomeDaEmpresa.HeaderText = "Emitente";
            NomeDaEmpresa.Name = "NomeDaEmpresa";
            NomeDaEmpresa.ReadOnly = true;
            NomeDaEmpresa.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDaEmpresa.Visible = false;
            // 
            // NomeFantasiaDaEmpresa
            // 
            NomeFantasiaDaEmpresa.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeFantasiaDaEmpresa.DataPropertyName = "NomeFantasiaDaEmpresa";
            dataGridViewCellStyle12.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeFantasiaDaEmpresa.DefaultCellStyle = dataGridViewCellStyle12;
            NomeFantasiaDaEmpresa.HeaderText = "Nome Fantasia Emitente";
            NomeFantasiaDaEmpresa.Name = "NomeFantasiaDaEmpresa";
            NomeFantasiaDaEmpresa.ReadOnly = true;
            NomeFantasiaDaEmpresa.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeFantasiaDaEmpresa.Visible = false;
            // 
            // InscricaoEstadual
            // 
            InscricaoEstadual.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            InscricaoEstadual.DataPropertyName = "InscricaoEstadual";
            dataGridViewCellStyle13.Alignment = DataGridViewContentAlignment.MiddleLeft;
            InscricaoEstadual.DefaultCellStyle = dataGridViewCellStyle13;
            InscricaoEstadual.HeaderText = "Inscrição Estadual";
            InscricaoEstadual.Name = "InscricaoEstadual";
            InscricaoEstadual.ReadOnly = true;
            InscricaoEstadual.SortMode = DataGridViewColumnSortMode.NotSortable;
            InscricaoEstadual.Visible = false;
            // 
            // NomeDoTipo
            // 
            NomeDoTipo.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NomeDoTipo.DataPropertyName = "NomeDoTipo";
            dataGridViewCellStyle14.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDoTipo.DefaultCellStyle = dataGridViewCellStyle14;
            NomeDoTipo.HeaderText = "Tipo";
            NomeDoTipo.Name = "NomeDoTipo";
            NomeDoTipo.ReadOnly = true;
            NomeDoTipo.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDoTipo.Visible = false;
            // 
            // NaturezaDaOperacao
            // 
            NaturezaDaOperacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NaturezaDaOperacao.DataPropertyName = "NaturezaDaOperacao";
            dataGridViewCellStyle15.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NaturezaDaOperacao.DefaultCellStyle = dataGridViewCellStyle15;
            NaturezaDaOperacao.HeaderText = "Operação";
            NaturezaDaOperacao.Name = "NaturezaDaOperacao";
            NaturezaDaOperacao.ReadOnly = true;
            NaturezaDaOperacao.SortMode = DataGridViewColumnSortMode.NotSortable;
            NaturezaDaOperacao.Width = 60;
            // 
            // SituacaoNFe
            // 
            SituacaoNFe.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            SituacaoNFe.DataPropertyName = "SituacaoNFe";
            dataGridViewCellStyle16.Alignment = DataGridViewContentAlignment.MiddleCenter;
            SituacaoNFe.DefaultCellStyle = dataGridViewCellStyle16;
            SituacaoNFe.HeaderText = "Situação NFe";
            SituacaoNFe.Name = "SituacaoNFe";
            SituacaoNFe.ReadOnly = true;
            SituacaoNFe.SortMode = DataGridViewColumnSortMode.NotSortable;
            SituacaoNFe.Width = 76;
            // 
            // Cfops
            // 
            Cfops.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            Cfops.DataPropertyName = "Cfops";
            dataGridViewCellStyle17.Alignment = DataGridViewContentAlignment.MiddleCenter;
            Cfops.DefaultCellStyle = dataGridViewCellStyle17;
            Cfops.HeaderText = "Cfop";
            Cfops.Name = "Cfops";
            Cfops.ReadOnly = true;
            Cfops.SortMode = DataGridViewColumnSortMode.NotSortable;
            Cfops.Visible = false;
            // 
            // NomeDoCliente
            // 
            NomeDoCliente.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDoCliente.DataPropertyName = "NomeDoCliente";
            dataGridViewCellStyle18.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDoCliente.DefaultCellStyle = dataGridViewCellStyle18;
            NomeDoCliente.HeaderText = "Destinatário";
            NomeDoCliente.Name = "NomeDoCliente";
            NomeDoCliente.ReadOnly = true;
            NomeDoCliente.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDoCliente.Width = 71;
            // 
            // CnpjCpfDoCliente
            // 
            CnpjCpfDoCliente.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            CnpjCpfDoCliente.DataPropertyName = "CnpjCpfDoCliente";
            dataGridViewCellStyle19.Alignment = DataGridViewContentAlignment.MiddleLeft;
            CnpjCpfDoCliente.DefaultCellStyle = dataGridViewCellStyle19;
            CnpjCpfDoCliente.HeaderText = "CNPJ/CPF_Destinatário";
            CnpjCpfDoCliente.Name = "CnpjCpfDoCliente";
            CnpjCpfDoCliente.ReadOnly = true;
            CnpjCpfDoCliente.SortMode = DataGridViewColumnSortMode.NotSortable;
            CnpjCpfDoCliente.Visible = false;
            CnpjCpfDoCliente.Width = 150;
            // 
            // NomesDosLocaisDeArmazenagem
            // 
            NomesDosLocaisDeArmazenagem.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomesDosLocaisDeArmazenagem.DataPropertyName = "NomesDosLocaisDeArmazenagem";
            dataGridViewCellStyle20.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomesDosLocaisDeArmazenagem.DefaultCellStyle = dataGridViewCellStyle20;
            NomesDosLocaisDeArmazenagem.HeaderText = "Estoque";
            NomesDosLocaisDeArmazenagem.Name = "NomesDosLocaisDeArmazenagem";
            NomesDosLocaisDeArmazenagem.ReadOnly = true;
            NomesDosLocaisDeArmazenagem.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomesDosLocaisDeArmazenagem.Visible = false;
            // 
            // NomesDosProdutos
            // 
            NomesDosProdutos.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            NomesDosProdutos.DataPropertyName = "NomesDosProdutos";
            dataGridViewCellStyle21.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomesDosProdutos.DefaultCellStyle = dataGridViewCellStyle21;
            NomesDosProdutos.HeaderText = "Produto";
            NomesDosProdutos.Name = "NomesDosProdutos";
            NomesDosProdutos.ReadOnly = true;
            NomesDosProdutos.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomesDosProdutos.Width = 200;
            // 
            // AbreviaturaDaUnidadeDeMedida
            // 
            AbreviaturaDaUnidadeDeMedida.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            AbreviaturaDaUnidadeDeMedida.DataPropertyName = "AbreviaturaDaUnidadeDeMedida";
            dataGridViewCellStyle22.Alignment = DataGridViewContentAlignment.MiddleCenter;
            AbreviaturaDaUnidadeDeMedida.DefaultCellStyle = dataGridViewCellStyle22;
            AbreviaturaDaUnidadeDeMedida.HeaderText = "Unidade";
            AbreviaturaDaUnidadeDeMedida.Name = "AbreviaturaDaUnidadeDeMedida";
            AbreviaturaDaUnidadeDeMedida.ReadOnly = true;
            AbreviaturaDaUnidadeDeMedida.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // Quantidade
            // 
            Quantidade.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            Quantidade.DataPropertyName = "Quantidade";
            dataGridViewCellStyle23.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle23.Format = "#,##0.###";
            Quantidade.DefaultCellStyle = dataGridViewCellStyle23;
            Quantidade.HeaderText = "Quantidade";
            Quantidade.Name = "Quantidade";
            Quantidade.ReadOnly = true;
            Quantidade.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // QuantidadeConfirmada
            // 
            QuantidadeConfirmada.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            QuantidadeConfirmada.DataPropertyName = "QuantidadeConfirmada";
            dataGridViewCellStyle24.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle24.Format = "#,##0.###";
            QuantidadeConfirmada.DefaultCellStyle = dataGridViewCellStyle24;
            QuantidadeConfirmada.HeaderText = "Quantidade_Confirmada";
            QuantidadeConfirmada.Name = "QuantidadeConfirmada";
            QuantidadeConfirmada.ReadOnly = true;
            QuantidadeConfirmada.SortMode = DataGridViewColumnSortMode.NotSortable;
            QuantidadeConfirmada.Visible = false;
            // 
            // NumerosDosContratos
            // 
            NumerosDosContratos.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NumerosDosContratos.DataPropertyName = "NumerosDosContratos";
            dataGridViewCellStyle25.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NumerosDosContratos.DefaultCellStyle = dataGridViewCellStyle25;
            NumerosDosContratos.HeaderText = "Contrato";
            NumerosDosContratos.Name = "NumerosDosContratos";
            NumerosDosContratos.ReadOnly = true;
            NumerosDosContratos.SortMode = DataGridViewColumnSortMode.NotSortable;
            NumerosDosContratos.Width = 56;
            // 
            // ValorTotalDosProdutos
            // 
            ValorTotalDosProdutos.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorTotalDosProdutos.DataPropertyName = "ValorTotalDosProdutos";
            dataGridViewCellStyle26.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle26.Format = "N2";
            dataGridViewCellStyle26.NullValue = null;
            ValorTotalDosProdutos.DefaultCellStyle = dataGridViewCellStyle26;
            ValorTotalDosProdutos.HeaderText = "Valor Total_Produtos";
            ValorTotalDosProdutos.Name = "ValorTotalDosProdutos";
            ValorTotalDosProdutos.ReadOnly = true;
            ValorTotalDosProdutos.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorTotalDosProdutos.Visible = false;
            // 
            // ValorAcrescimosEDescontos
            // 
            ValorAcrescimosEDescontos.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorAcrescimosEDescontos.DataPropertyName = "ValorAcrescimosEDescontos";
            dataGridViewCellStyle27.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle27.Format = "N2";
            dataGridViewCellStyle27.NullValue = null;
            ValorAcrescimosEDescontos.DefaultCellStyle = dataGridViewCellStyle27;
            ValorAcrescimosEDescontos.HeaderText = "Acréscimos e_Descontos";
            ValorAcrescimosEDescontos.Name = "ValorAcrescimosEDescontos";
            ValorAcrescimosEDescontos.ReadOnly = true;
            ValorAcrescimosEDescontos.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorAcrescimosEDescontos.Visible = false;
            // 
            // ValorLiquido
            // 
            ValorLiquido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorLiquido.DataPropertyName = "ValorLiquido";
            dataGridViewCellStyle28.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle28.Format = "N2";
            dataGridViewCellStyle28.NullValue = null;
            ValorLiquido.DefaultCellStyle = dataGridViewCellStyle28;
            ValorLiquido.HeaderText = "Valor_Líquido";
            ValorLiquido.Name = "ValorLiquido";
            ValorLiquido.ReadOnly = true;
            ValorLiquido.SortMode = DataGridViewColumnSortMode.NotSortable;
            // 
            // TextoDispensaConfirmacao
            // 
            TextoDispensaConfirmacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            TextoDispensaConfirmacao.DataPropertyName = "TextoDispensaConfirmacao";
            dataGridViewCellStyle29.Alignment = DataGridViewContentAlignment.MiddleCenter;
            TextoDispensaConfirmacao.DefaultCellStyle = dataGridViewCellStyle29;
            TextoDispensaConfirmacao.HeaderText = "Dispensa_Confirmação";
            TextoDispensaConfirmacao.Name = "TextoDispensaConfirmacao";
            TextoDispensaConfirmacao.ReadOnly = true;
            TextoDispensaConfirmacao.SortMode = DataGridViewColumnSortMode.NotSortable;
            TextoDispensaConfirmacao.Visible = false;
            // 
            // DataDaConfirmacaoDeEntrega
            // 
            DataDaConfirmacaoDeEntrega.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataDaConfirmacaoDeEntrega.DataPropertyName = "DataDaConfirmacaoDeEntrega";
            dataGridViewCellStyle30.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle30.Format = "d";
            dataGridViewCellStyle30.NullValue = null;
            DataDaConfirmacaoDeEntrega.DefaultCellStyle = dataGridViewCellStyle30;
            DataDaConfirmacaoDeEntrega.HeaderText = "Data_Confirmação_Entrega";
            DataDaConfirmacaoDeEntrega.Name = "DataDaConfirmacaoDeEntrega";
            DataDaConfirmacaoDeEntrega.ReadOnly = true;
            DataDaConfirmacaoDeEntrega.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataDaConfirmacaoDeEntrega.Visible = false;
            DataDaConfirmacaoDeEntrega.Width = 80;
            // 
            // ValorLiquidoConfirmado
            // 
            ValorLiquidoConfirmado.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorLiquidoConfirmado.DataPropertyName = "ValorLiquidoConfirmado";
            dataGridViewCellStyle31.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle31.Format = "N2";
            dataGridViewCellStyle31.NullValue = null;
            ValorLiquidoConfirmado.DefaultCellStyle = dataGridViewCellStyle31;
            ValorLiquidoConfirmado.HeaderText = "Valor_Líquido_Confirmado";
            ValorLiquidoConfirmado.Name = "ValorLiquidoConfirmado";
            ValorLiquidoConfirmado.ReadOnly = true;
            ValorLiquidoConfirmado.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorLiquidoConfirmado.Visible = false;
            // 
            // IdsFaturas
            // 
            IdsFaturas.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            IdsFaturas.DataPropertyName = "IdsFaturas";
            dataGridViewCellStyle32.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle32.NullValue = null;
            IdsFaturas.DefaultCellStyle = dataGridViewCellStyle32;
            IdsFaturas.HeaderText = "Fatura";
            IdsFaturas.Name = "IdsFaturas";
            IdsFaturas.ReadOnly = true;
            IdsFaturas.SortMode = DataGridViewColumnSortMode.NotSortable;
            IdsFaturas.Width = 45;
            // 
            // ValorTotalDasDuplicatas
            // 
            ValorTotalDasDuplicatas.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorTotalDasDuplicatas.DataPropertyName = "ValorTotalDasDuplicatas";
            dataGridViewCellStyle33.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle33.Format = "N2";
            dataGridViewCellStyle33.NullValue = null;
            ValorTotalDasDuplicatas.DefaultCellStyle = dataGridViewCellStyle33;
            ValorTotalDasDuplicatas.HeaderText = "Valor_Duplicatas";
            ValorTotalDasDuplicatas.Name = "ValorTotalDasDuplicatas";
            ValorTotalDasDuplicatas.ReadOnly = true;
            ValorTotalDasDuplicatas.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorTotalDasDuplicatas.Visible = false;
            // 
            // ValorRecebido
            // 
            ValorRecebido.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorRecebido.DataPropertyName = "ValorRecebido";
            dataGridViewCellStyle34.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle34.Format = "N2";
            dataGridViewCellStyle34.NullValue = null;
            ValorRecebido.DefaultCellStyle = dataGridViewCellStyle34;
            ValorRecebido.HeaderText = "Valor_Recebido";
            ValorRecebido.Name = "ValorRecebido";
            ValorRecebido.ReadOnly = true;
            ValorRecebido.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorRecebido.Visible = false;
            // 
            // DataRecebimento
            // 
            DataRecebimento.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            DataRecebimento.DataPropertyName = "DataRecebimento";
            dataGridViewCellStyle35.Alignment = DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle35.Format = "dd/MM/yyyy";
            DataRecebimento.DefaultCellStyle = dataGridViewCellStyle35;
            DataRecebimento.HeaderText = "Data_Recebimento";
            DataRecebimento.Name = "DataRecebimento";
            DataRecebimento.ReadOnly = true;
            DataRecebimento.SortMode = DataGridViewColumnSortMode.NotSortable;
            DataRecebimento.Visible = false;
            // 
            // ValorTotalLiquidoDoFrete
            // 
            ValorTotalLiquidoDoFrete.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ValorTotalLiquidoDoFrete.DataPropertyName = "ValorTotalLiquidoDoFrete";
            dataGridViewCellStyle36.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle36.Format = "#,##0.00";
            ValorTotalLiquidoDoFrete.DefaultCellStyle = dataGridViewCellStyle36;
            ValorTotalLiquidoDoFrete.HeaderText = "Valor_Frete";
            ValorTotalLiquidoDoFrete.Name = "ValorTotalLiquidoDoFrete";
            ValorTotalLiquidoDoFrete.ReadOnly = true;
            ValorTotalLiquidoDoFrete.SortMode = DataGridViewColumnSortMode.NotSortable;
            ValorTotalLiquidoDoFrete.Visible = false;
            // 
            // NomeDaTransportadora
            // 
            NomeDaTransportadora.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NomeDaTransportadora.DataPropertyName = "NomeDaTransportadora";
            dataGridViewCellStyle37.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NomeDaTransportadora.DefaultCellStyle = dataGridViewCellStyle37;
            NomeDaTransportadora.HeaderText = "Transportadora";
            NomeDaTransportadora.Name = "NomeDaTransportadora";
            NomeDaTransportadora.ReadOnly = true;
            NomeDaTransportadora.SortMode = DataGridViewColumnSortMode.NotSortable;
            NomeDaTransportadora.Visible = false;
            // 
            // PlacaDoVeiculo
            // 
            PlacaDoVeiculo.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            PlacaDoVeiculo.DataPropertyName = "PlacaDoVeiculo";
            dataGridViewCellStyle38.Alignment = DataGridViewContentAlignment.MiddleCenter;
            PlacaDoVeiculo.DefaultCellStyle = dataGridViewCellStyle38;
            PlacaDoVeiculo.HeaderText = "Placa do_Veículo";
            PlacaDoVeiculo.Name = "PlacaDoVeiculo";
            PlacaDoVeiculo.ReadOnly = true;
            PlacaDoVeiculo.SortMode = DataGridViewColumnSortMode.NotSortable;
            PlacaDoVeiculo.Visible = false;
            // 
            // ChaveDeAcesso
            // 
            ChaveDeAcesso.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            ChaveDeAcesso.DataPropertyName = "ChaveDeAcesso";
            dataGridViewCellStyle39.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle39.Format = "N2";
            dataGridViewCellStyle39.NullValue = null;
            ChaveDeAcesso.DefaultCellStyle = dataGridViewCellStyle39;
            ChaveDeAcesso.HeaderText = "Chave de Acesso";
            ChaveDeAcesso.MinimumWidth = 6;
            ChaveDeAcesso.Name = "ChaveDeAcesso";
            ChaveDeAcesso.ReadOnly = true;
            ChaveDeAcesso.SortMode = DataGridViewColumnSortMode.NotSortable;
            ChaveDeAcesso.Visible = false;
            ChaveDeAcesso.Width = 300;
            // 
            // NumeroDoProtocoloDeAverbacao
            // 
            NumeroDoProtocoloDeAverbacao.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            NumeroDoProtocoloDeAverbacao.DataPropertyName = "NumeroDoProtocoloDeAverbacao";
            dataGridViewCellStyle40.Alignment = DataGridViewContentAlignment.MiddleLeft;
            NumeroDoProtocoloDeAverbacao.DefaultCellStyle = dataGridViewCellStyle40;
            NumeroDoProtocoloDeAverbacao.HeaderText = "Averbação_Exportação";
            NumeroDoProtocoloDeAverbacao.Name = "NumeroDoProtocoloDeAverbacao";
            NumeroDoProtocoloDeAverbacao.ReadOnly = true;
            NumeroDoProtocoloDeAverbacao.Resizable = DataGridViewTriState.True;
            NumeroDoProtocoloDeAverbacao.Visible = false;
            // 
            // bindingSource
            // 
            bindingSource.DataSource = typeof(GarraNo.ViewModels.NotasFiscaisDeSaidaViewModel.NotaVM);
            // 
            // imageList
            // 
            imageList.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, "filter.png");
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.ColumnCount = 1;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(panelFiltros, 0, 0);
            tableLayoutPanel1.Controls.Add(grid, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new Point(0, 50);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel1.Size = new Size(1117, 430);
            tableLayoutPanel1.TabIndex = 12;
            // 
            // panelFiltros
            // 
            panelFiltros.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelFiltros.AutoSize = true;
            panelFiltros.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelFiltros.Controls.Add(filtroDePeriodo);
            panelFiltros.Controls.Add(filtroDeEmpresas);
            panelFiltros.Controls.Add(filtroDeInscricoesEstaduais);
            panelFiltros.Controls.Add(filtroDeClientes);
            panelFiltros.Controls.Add(btAdicionarFiltro);
            panelFiltros.Controls.Add(panelBotoesDoFiltro);
            panelFiltros.Location = new Point(0, 0);
            panelFiltros.Margin = new Padding(0);
            panelFiltros.Name = "panelFiltros";
            panelFiltros.Padding = new Padding(4, 3, 4, 3);
            panelFiltros.Size = new Size(1117, 37);
            panelFiltros.TabIndex = 13;
            // 
            // filtroDePeriodo
            // 
            filtroDePeriodo.Anchor = AnchorStyles.Left;
            filtroDePeriodo.AutoSize = true;
            filtroDePeriodo.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            filtroDePeriodo.Location = new Point(4, 3);
            filtroDePeriodo.Margin = new Padding(0);
            filtroDePeriodo.Name = "filtroDePeriodo";
            filtroDePeriodo.Size = new Size(73, 30);
            filtroDePeriodo.TabIndex = 11;
            filtroDePeriodo.TextClick += new FilterButton.TextClickHandler(filtroDePeriodo_TextClick);
            // 
            // filtroDeEmpresas
            // 
            filtroDeEmpresas.Anchor = AnchorStyles.Left;
            filtroDeEmpresas.AutoSize = true;
            filtroDeEmpresas.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            filtroDeEmpresas.Location = new Point(77, 3);
            filtroDeEmpresas.Margin = new Padding(0);
            filtroDeEmpresas.Name = "filtroDeEmpresas";
            filtroDeEmpresas.Size = new Size(73, 30);
            filtroDeEmpresas.TabIndex = 9;
            filtroDeEmpresas.TextClick += new FilterButton.TextClickHandler(filtroDeEmpresas_TextClick);
            filtroDeEmpresas.CloseIconClick += new FilterButton.CloseIconClickHandler(filtroDeEmpresas_CloseIconClick);
            // 
            // filtroDeInscricoesEstaduais
            // 
            filtroDeInscricoesEstaduais.Anchor = AnchorStyles.Left;
            filtroDeInscricoesEstaduais.AutoSize = true;
            filtroDeInscricoesEstaduais.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            filtroDeInscricoesEstaduais.Location = new Point(150, 3);
            filtroDeInscricoesEstaduais.Margin = new Padding(0);
            filtroDeInscricoesEstaduais.Name = "filtroDeInscricoesEstaduais";
            filtroDeInscricoesEstaduais.Size = new Size(73, 30);
            filtroDeInscricoesEstaduais.TabIndex = 10;
            filtroDeInscricoesEstaduais.TextClick += new FilterButton.TextClickHandler(filtroDeInscricoesEstaduais_TextClick);
            filtroDeInscricoesEstaduais.CloseIconClick += new FilterButton.CloseIconClickHandler(filtroDeInscricoesEstaduais_CloseIconClick);
            // 
            // filtroDeClientes
            // 
            filtroDeClientes.Anchor = AnchorStyles.Left;
            filtroDeClientes.AutoSize = true;
            filtroDeClientes.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            filtroDeClientes.Location = new Point(223, 3);
            filtroDeClientes.Margin = new Padding(0);
            filtroDeClientes.Name = "filtroDeClientes";
            filtroDeClientes.Size = new Size(73, 30);
            filtroDeClientes.TabIndex = 13;
            filtroDeClientes.TextClick += new FilterButton.TextClickHandler(filtroDeClientes_TextClick);
            filtroDeClientes.CloseIconClick += new FilterButton.CloseIconClickHandler(filtroDeClientes_CloseIconClick);
            // 
            // btAdicionarFiltro
            // 
            btAdicionarFiltro.Anchor = AnchorStyles.Left;
            btAdicionarFiltro.AutoSize = true;
            btAdicionarFiltro.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btAdicionarFiltro.FlatAppearance.BorderSize = 0;
            btAdicionarFiltro.FlatStyle = FlatStyle.Flat;
            btAdicionarFiltro.Image = Resources.filter;
            btAdicionarFiltro.Location = new Point(299, 7);
            btAdicionarFiltro.Name = "btAdicionarFiltro";
            btAdicionarFiltro.Size = new Size(22, 22);
            btAdicionarFiltro.TabIndex = 1;
            btAdicionarFiltro.UseVisualStyleBackColor = true;
            btAdicionarFiltro.Click += new System.EventHandler(btAdicionarFiltro_Click);
            // 
            // panelBotoesDoFiltro
            // 
            panelBotoesDoFiltro.Anchor = AnchorStyles.Left;
            panelBotoesDoFiltro.AutoSize = true;
            panelBotoesDoFiltro.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelBotoesDoFiltro.Controls.Add(btAplicarFiltro);
            panelBotoesDoFiltro.Controls.Add(btCancelarFiltro);
            panelBotoesDoFiltro.Location = new Point(324, 3);
            panelBotoesDoFiltro.Margin = new Padding(0);
            panelBotoesDoFiltro.Name = "panelBotoesDoFiltro";
            panelBotoesDoFiltro.Size = new Size(101, 31);
            panelBotoesDoFiltro.TabIndex = 4;
            panelBotoesDoFiltro.WrapContents = false;
            // 
            // btAplicarFiltro
            // 
            btAplicarFiltro.AutoSize = true;
            btAplicarFiltro.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btAplicarFiltro.BackColor = SystemColors.MenuHighlight;
            btAplicarFiltro.FlatStyle = FlatStyle.Flat;
            btAplicarFiltro.ForeColor = Color.White;
            btAplicarFiltro.Location = new Point(3, 3);
            btAplicarFiltro.Margin = new Padding(3, 3, 1, 3);
            btAplicarFiltro.Name = "btAplicarFiltro";
            btAplicarFiltro.Size = new Size(32, 25);
            btAplicarFiltro.TabIndex = 0;
            btAplicarFiltro.Text = "Ok";
            btAplicarFiltro.UseVisualStyleBackColor = false;
            btAplicarFiltro.Click += new System.EventHandler(btAplicarFiltro_Click);
            // 
            // btCancelarFiltro
            // 
            btCancelarFiltro.AutoSize = true;
            btCancelarFiltro.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            btCancelarFiltro.BackColor = SystemColors.MenuHighlight;
            btCancelarFiltro.FlatStyle = FlatStyle.Flat;
            btCancelarFiltro.ForeColor = Color.White;
            btCancelarFiltro.Location = new Point(37, 3);
            btCancelarFiltro.Margin = new Padding(1, 3, 3, 3);
            btCancelarFiltro.Name = "btCancelarFiltro";
            btCancelarFiltro.Size = new Size(61, 25);
            btCancelarFiltro.TabIndex = 1;
            btCancelarFiltro.Text = "Cancelar";
            btCancelarFiltro.UseVisualStyleBackColor = false;
            btCancelarFiltro.Click += new System.EventHandler(btCancelarFiltro_Click);
            // 
            // tbLocalizar
            // 
            tbLocalizar.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            tbLocalizar.Location = new Point(841, 15);
            tbLocalizar.Margin = new Padding(0, 3, 0, 3);
            tbLocalizar.Name = "tbLocalizar";
            tbLocalizar.Size = new Size(273, 21);
            tbLocalizar.TabIndex = 11;
            tbLocalizar.TextChanged += new System.EventHandler(tbLocalizar_TextChanged);
            tbLocalizar.KeyDown += new KeyEventHandler(tbLocalizar_KeyDown);
            // 
            // label4
            // 
            label4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            label4.AutoSize = true;
            label4.BackColor = Color.LightSteelBlue;
            label4.Location = new Point(785, 19);
            label4.Margin = new Padding(3, 0, 0, 0);
            label4.Name = "label4";
            label4.Size = new Size(52, 13);
            label4.TabIndex = 10;
            label4.Text = "Localizar:";
            // 
            // ofArquivo
            // 
            ofArquivo.Filter = "Arquivos XML (.xml)|*.XML";
            // 
            // timer
            // 
            timer.Interval = 700;
            timer.Tick += new System.EventHandler(timer_Tick);
            // 
            // mnFiltros
            // 
            mnFiltros.ImageScalingSize = new Size(20, 20);
            mnFiltros.Items.AddRange(new ToolStripItem[] {
                miPeriodo,
                miEmpresas,
                miInscricoesEstaduais,
                miClientes});
            mnFiltros.Name = "mnAcoes";
            mnFiltros.Size = new Size(179, 92);
            mnFiltros.ItemClicked += new ToolStripItemClickedEventHandler(mnFiltros_ItemClicked);
            // 
            // miPeriodo
            // 
            miPeriodo.Name = "miPeriodo";
            miPeriodo.Size = new Size(178, 22);
            miPeriodo.Text = "Período";
            // 
            // miEmpresas
            // 
            miEmpresas.Name = "miEmpresas";
            miEmpresas.Size = new Size(178, 22);
            miEmpresas.Text = "Empresas";
            // 
            // miInscricoesEstaduais
            // 
            miInscricoesEstaduais.Name = "miInscricoesEstaduais";
            miInscricoesEstaduais.Size = new Size(178, 22);
            miInscricoesEstaduais.Text = "Inscrições estaduais";
            // 
            // miClientes
            // 
            miClientes.Name = "miClientes";
            miClientes.Size = new Size(178, 22);
            miClientes.Text = "Destinatários";
            // 
            // NotasFiscaisDeSaidaView
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(1117, 480);
            Controls.Add(tbLocalizar);
            Controls.Add(tableLayoutPanel1);
            Controls.Add(label4);
            Controls.Add(toolBar);
            Font = new Font("Tahoma", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            FormBorderStyle = FormBorderStyle.FixedSingle;
            KeyPreview = true;
            MinimizeBox = false;
            Name = "NotasFiscaisDeSaidaView";
            ShowInTaskbar = false;
            Text = "124 - Notas fiscais de saída";
            Load += new System.EventHandler(view_Load);
            KeyDown += new KeyEventHandler(view_KeyDown);
            toolBar.ResumeLayout(false);
            toolBar.PerformLayout();
            ((ISupportInitialize)grid).EndInit();
            ((ISupportInitialize)bindingSource).EndInit();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            panelFiltros.ResumeLayout(false);
            panelFiltros.PerformLayout();
            panelBotoesDoFiltro.ResumeLayout(false);
            panelBotoesDoFiltro.PerformLayout();
            mnFiltros.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private ToolStrip toolBar;
        private ToolStripButton btAlterar;
        private ToolStripDropDownButton btFiltrar;
        private ToolStripButton btAtualizar;
        private ToolStripSeparator toolStripSeparator3;
        private DataGridView grid;
        private BindingSource bindingSource;
        public ImageList imageList;
        private TableLayoutPanel tableLayoutPanel1;
        private TextBox tbLocalizar;
        private Label label4;
        private OpenFileDialog ofArquivo;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton btIncluir;
        private ToolStripButton btGerarFatura;
        private ToolStripDropDownButton btIncluirComOpcoes;
        private ToolStripMenuItem mnIncluirNotaFiscalFatura;
        private ToolStripMenuItem mnIncluirNotaFiscal;
        private ToolStripSeparator toolStripSeparator5;
        private FolderBrowserDialog folderBrowserDialog;
        private System.Windows.Forms.Timer timer;
        private ToolStripButton btCopiar;
        private FlowLayoutPanel panelFiltros;
        private FilterButton filtroDePeriodo;
        private FilterButton filtroDeEmpresas;
        private FilterButton filtroDeInscricoesEstaduais;
        private FilterButton filtroDeClientes;
        private Button btAdicionarFiltro;
        private FlowLayoutPanel panelBotoesDoFiltro;
        private Button btAplicarFiltro;
        private Button btCancelarFiltro;
        private ContextMenuStrip mnFiltros;
        private ToolStripMenuItem miPeriodo;
        private ToolStripMenuItem miEmpresas;
        private ToolStripMenuItem miInscricoesEstaduais;
        private ToolStripMenuItem miClientes;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripDropDownButton btExportar;
        private ToolStripMenuItem miExportarParaExcel;
        private ToolStripMenuItem miExportarParaPdf;
        private ToolStripDropDownButton btMaisAcoes;
        private ToolStripMenuItem miExcluir;
        private ToolStripMenuItem miConsultarLog;
        private ToolStripMenuItem miSelecionarColunas;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem miConsultarLancamentoContabilDaReceita;
        private ToolStripMenuItem miConsultarLancamentoContabilDaBaixaDeEstoque;
        private ToolStripMenuItem miConsultarLancamentoContabilDoFrete;
        private ToolStripSeparator toolStripMenuItem2;
        private ToolStripMenuItem miAnexarArquivos;
        private ToolStripMenuItem miConsultarAnexos;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem miAlterarParametrosDeEmail;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem miIncluirMovimentoDeRebanho;
        private ToolStripMenuItem miAlterarMovimentoDeRebanho;
        private ToolStripMenuItem miVincularMovimentoDeRebanho;
        private ToolStripMenuItem miDesvincularMovimentoDeRebanho;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem miLancarFrete;
        private ToolStripMenuItem miExcluirFrete;
        private ToolStripDropDownButton btNFe;
        private ToolStripMenuItem miTransmitirNFe;
        private ToolStripMenuItem miEmitirCartaDeCorreção;
        private ToolStripMenuItem miExportarXml;
        private ToolStripMenuItem miVisualizarDanfe;
        private ToolStripMenuItem miVisualizarPreviewDanfe;
        private ToolStripMenuItem miConsultarEventos;
        private ToolStripMenuItem miEnviarPorEmail;
        private ToolStripMenuItem miCancelar;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem miConsultar;
        private ToolStripDropDownButton btConfirmar;
        private ToolStripMenuItem miConfirmar;
        private ToolStripMenuItem miDispensar;
        private ToolStripMenuItem miImportarXml;
        private ToolStripSeparator toolStripMenuItem10;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem miConsultarLancamentoContabilDoEmbarqueDireto;
        private ToolStripMenuItem mnIncluirNotaDeDevolucao;
        private DataGridViewTextBoxColumn Id;
        private DataGridViewTextBoxColumn DataDeEmissao;
        private DataGridViewTextBoxColumn DataDeSaida;
        private DataGridViewTextBoxColumn DataDeCarregamento;
        private DataGridViewTextBoxColumn NumeroNotaFiscal;
        private DataGridViewTextBoxColumn SerieNotaFiscal;
        private DataGridViewTextBoxColumn AnoAgricola;
        private DataGridViewTextBoxColumn NumeroDoPedido;
        private DataGridViewTextBoxColumn NomeDaEmpresa;
        private DataGridViewTextBoxColumn NomeFantasiaDaEmpresa;
        private DataGridViewTextBoxColumn InscricaoEstadual;
        private DataGridViewTextBoxColumn NomeDoTipo;
        private DataGridViewTextBoxColumn NaturezaDaOperacao;
        private DataGridViewTextBoxColumn SituacaoNFe;
        private DataGridViewTextBoxColumn Cfops;
        private DataGridViewTextBoxColumn NomeDoCliente;
        private DataGridViewTextBoxColumn CnpjCpfDoCliente;
        private DataGridViewTextBoxColumn NomesDosLocaisDeArmazenagem;
        private DataGridViewTextBoxColumn NomesDosProdutos;
        private DataGridViewTextBoxColumn AbreviaturaDaUnidadeDeMedida;
        private DataGridViewTextBoxColumn Quantidade;
        private DataGridViewTextBoxColumn QuantidadeConfirmada;
        private DataGridViewTextBoxColumn NumerosDosContratos;
        private DataGridViewTextBoxColumn ValorTotalDosProdutos;
        private DataGridViewTextBoxColumn ValorAcrescimosEDescontos;
        private DataGridViewTextBoxColumn ValorLiquido;
        private DataGridViewTextBoxColumn TextoDispensaConfirmacao;
        private DataGridViewTextBoxColumn DataDaConfirmacaoDeEntrega;
        private DataGridViewTextBoxColumn ValorLiquidoConfirmado;
        private DataGridViewTextBoxColumn IdsFaturas;
        private DataGridViewTextBoxColumn ValorTotalDasDuplicatas;
        private DataGridViewTextBoxColumn ValorRecebido;
        private DataGridViewTextBoxColumn DataRecebimento;
        private DataGridViewTextBoxColumn ValorTotalLiquidoDoFrete;
        private DataGridViewTextBoxColumn NomeDaTransportadora;
        private DataGridViewTextBoxColumn PlacaDoVeiculo;
        private DataGridViewTextBoxColumn ChaveDeAcesso;
        private DataGridViewLinkColumn NumeroDoProtocoloDeAverbacao;
    }
}
