/*
 * Edits one item of an outgoing invoice, with every control bound to
 * ItemDeNotaFiscalDeSaidaViewModel. The item covers the stock item, unit, quantity and values,
 * contracts, storage place, lot, crops of origin, accounting entries and tax data. The constructor
 * builds the controls, creates the view model with this form as its view, then sets the lists and
 * the bindings, in that order. Buttons, links and menu items only forward to the view model. The
 * IItemDeNotaFiscalDeSaidaView methods are the dialogs and pickers the form offers back to it,
 * including the WPF windows for IPI, IBS/CBS and IS. Panels show or hide through Visible bindings
 * to the view model's flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Interop;
using DataTransfer.DTO;
using DataTransfer.Proxy;
using Domain.selectable;
using GRBase.generico;
using GRIbsCbs.CalculadoraIbsCbs;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Rest;

namespace GarraNo.Views
{
    /// <summary>
    /// "124 - Item de nota fiscal de saída": the editor of one item of a sale note, over
    /// ItemDeNotaFiscalDeSaidaViewModel. OK closes it only when the view model accepts the item.
    /// </summary>
    public partial class ItemDeNotaFiscalDeSaidaView : GenericFormModal, IItemDeNotaFiscalDeSaidaView
    {
        /// <summary>
        /// Created in the constructor only after the controls exist, with this form as its view;
        /// the event handlers below forward to it.
        /// </summary>
        private readonly ItemDeNotaFiscalDeSaidaViewModel viewModel;
        /// <summary>
        /// Container released by the Dispose override when the form is disposed.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button btSelecionarContaCredito;
        private System.Windows.Forms.Button btSelecionarCentroDeCustoCredito;
        private System.Windows.Forms.Button btSelecionarUnidadeDeNegocioCredito;
        private System.Windows.Forms.Button btSelecionarImovelRural;
        /// <summary>
        /// Some click targets are PictureBoxes or Labels rather than buttons, such as this one and
        /// btAdicionarLavoura.
        /// </summary>
        private System.Windows.Forms.PictureBox btDesvincularContratoDeServicos;
        private System.Windows.Forms.PictureBox btDesvncularLocalDeArmazenagem;
        private System.Windows.Forms.Button btIncluirItemDeEstoque;
        private System.Windows.Forms.Button btIncluirUnidadeDeMedida;
        private System.Windows.Forms.PictureBox btDesvincularContratoDeVendaDeGraos;
        private System.Windows.Forms.Button btSelecionarContaDebito;
        private System.Windows.Forms.Button btSelecionarCentroDeCustoDebito;
        private System.Windows.Forms.Button btSelecionarUnidadeDeNegocioDebito;
        private System.Windows.Forms.Button btAtualizarItensDeEstoque;
        private System.Windows.Forms.Button btSelecionarLote;
        private System.Windows.Forms.LinkLabel lkLancarIS;
        private System.Windows.Forms.Button btAlterarIbsCbs;
        private System.Windows.Forms.Button btAlterarIpi;
        private System.Windows.Forms.Button btOk;
        private System.Windows.Forms.Button btCancelar;
        private System.Windows.Forms.Label lbContabilizacao;
        private System.Windows.Forms.Label lbContaCredito;
        private System.Windows.Forms.Label lbUnidadeDeNegocioCredito;
        private System.Windows.Forms.TextBox tbEspecificacoes;
        private GRBase.components.NumericTextBox tbQuantidade;
        /// <summary>
        /// The whole tax block; its Visible follows IsDadosFiscaisVisiveis.
        /// </summary>
        private System.Windows.Forms.Panel panelDadosFiscais;
        private System.Windows.Forms.FlowLayoutPanel panelNovosTributos;
        private System.Windows.Forms.Label label27;
        private GRBase.components.NumericTextBox tbAliquotaIcmsInterestadual;
        private GRBase.components.NumericTextBox tbValorIcmsUfDestino;
        private GRBase.components.NumericTextBox tbAliquotaIcmsUFDestino;
        private GRBase.components.NumericTextBox tbValorBcIcmsUfDestino;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Label lbPercDiferimentoIcms;
        private GRBase.components.NumericTextBox tbPercDiferimentoIcms;
        private System.Windows.Forms.Label label11;
        private GRBase.components.NumericTextBox tbPercReducaoBcIcms;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label lbCstIcms;
        private System.Windows.Forms.Label lbCsosn;
        private System.Windows.Forms.FlowLayoutPanel panelCstCson;
        private System.Windows.Forms.TextBox tbCsosn;
        private System.Windows.Forms.TextBox tbCstIcms;
        private System.Windows.Forms.TextBox tbCodigoBeneficioFiscalUF;
        private System.Windows.Forms.Label lbCodigoBeneficioFiscalUF;
        private GRBase.components.NumericTextBox tbAliquotaIcmsDesonerado;
        private GRBase.components.NumericTextBox tbValorBcIcmsDesonerado;
        private System.Windows.Forms.Button btSelecionarCfopSaida;
        private System.Windows.Forms.Button btSelecionarModalidadeBcIcmsSt;
        private System.Windows.Forms.TextBox tbModalidadeBcIcmsSt;
        private System.Windows.Forms.Button btSelecionarMotivoDesoneracaoIcms;
        private System.Windows.Forms.TextBox tbMotivoDesoneracaoIcms;
        private System.Windows.Forms.Label label25;
        private GRBase.components.NumericTextBox tbValorIcmsDesonerado;
        private GRBase.components.NumericTextBox tbAliquotaCofinsSt;
        private GRBase.components.NumericTextBox tbValorBcCofinsSt;
        private GRBase.components.NumericTextBox tbAliquotaCofins;
        private GRBase.components.NumericTextBox tbValorBcCofins;
        private System.Windows.Forms.Button btSelecionarCstCofins;
        private System.Windows.Forms.TextBox tbCstCofins;
        private GRBase.components.NumericTextBox tbAliquotaPisSt;
        private GRBase.components.NumericTextBox tbValorBcPisSt;
        private GRBase.components.NumericTextBox tbAliquotaPis;
        private GRBase.components.NumericTextBox tbValorBcPis;
        private System.Windows.Forms.Button btSelecionarCstPis;
        private System.Windows.Forms.TextBox tbCstPis;
        private System.Windows.Forms.Button btSelecionarModalidadeBcIcms;
        private System.Windows.Forms.TextBox tbModalidadeBcIcms;
        private System.Windows.Forms.Button btSelecionarCstCsosn;
        private GRBase.components.NumericTextBox tbAliquotaIcmsSt;
        private GRBase.components.NumericTextBox tbValorBcIcmsSt;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private GRBase.components.NumericTextBox tbAliquotaIcms;
        private GRBase.components.NumericTextBox tbValorBcIcms;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label lbDadosFiscais;
        private GRBase.components.NumericTextBox tbValorIcms;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label21;
        private GRBase.components.NumericTextBox tbValorIcmsSt;
        private System.Windows.Forms.Label label10;
        private GRBase.components.NumericTextBox tbValorCofinsSt;
        private System.Windows.Forms.Label label9;
        private GRBase.components.NumericTextBox tbValorPis;
        private GRBase.components.NumericTextBox tbValorPisSt;
        private System.Windows.Forms.Label label6;
        private GRBase.components.NumericTextBox tbValorCofins;
        private System.Windows.Forms.Label label4;
        private GRBase.components.NumericTextBox tbCfopSaida;
        private System.Windows.Forms.PictureBox pictureBox1;
        private GRBase.components.NumericTextBox tbValorIbsCbs;
        private System.Windows.Forms.Label lbValorIbsCbs;
        private System.Windows.Forms.Label lbTituloOrigem;
        private System.Windows.Forms.Label lbCalculoDoValorLiquido;
        private System.Windows.Forms.Label lbLocalDeArmazenagem;
        private GRBase.components.NumericTextBox tbValorIpi;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label19;
        private GRBase.components.NumericTextBox tbValorOutrasDespesas;
        private System.Windows.Forms.Label label18;
        private GRBase.components.NumericTextBox tbValorSeguro;
        private GRBase.components.NumericTextBox tbValorFrete;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label12;
        private GRBase.components.NumericTextBox tbValorLiquido;
        private System.Windows.Forms.Label label8;
        private GRBase.components.NumericTextBox tbValorDesconto;
        private System.Windows.Forms.Label label7;
        private GRBase.components.NumericTextBox tbValorTotal;
        private GRBase.components.NumericTextBox tbValorUnitario;
        private System.Windows.Forms.TableLayoutPanel layoutExterno;
        private System.Windows.Forms.Panel panelDados;
        private System.Windows.Forms.TableLayoutPanel layoutInterno;
        private System.Windows.Forms.TextBox tbInformacoesAdicionais;
        private System.Windows.Forms.Label lbInformacoesAdicionais;
        /// <summary>
        /// Holds the crops grid; its Visible follows IsLavourasVisiveis.
        /// </summary>
        private System.Windows.Forms.TableLayoutPanel panelLavouras;
        private System.Windows.Forms.DataGridView gridLavourasDeOrigem;
        /// <summary>
        /// Image column: a click on one of its cells removes that row's crop through
        /// gridLavourasDeOrigem_CellContentClick.
        /// </summary>
        private System.Windows.Forms.DataGridViewImageColumn BtRemover;
        private System.Windows.Forms.DataGridViewTextBoxColumn descricaoDataGridViewTextBoxColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn quantidadeDataGridViewTextBoxColumn;
        private System.Windows.Forms.BindingSource bindingSource;
        /// <summary>
        /// A Label used as a button; btAdicionarLavoura_Click asks the view model to add a crop.
        /// </summary>
        private System.Windows.Forms.Label btAdicionarLavoura;
        private System.Windows.Forms.Label lbLavouras;
        private System.Windows.Forms.Panel panelUnidadeDeNegocioDebito;
        private System.Windows.Forms.TextBox tbUnidadeDeNegocioDebito;
        private System.Windows.Forms.Panel panelCentroDeCustoDebito;
        private System.Windows.Forms.TextBox tbCentroDeCustoDebito;
        private System.Windows.Forms.Panel panelContaDebito;
        private System.Windows.Forms.TextBox tbContaDebito;
        private System.Windows.Forms.Label lbUnidadeDeNegocioDebito;
        private System.Windows.Forms.Label lbCentroDeCustoDebito;
        private System.Windows.Forms.Label lbContaDebito;
        private System.Windows.Forms.Panel panelImovelRural;
        private System.Windows.Forms.PictureBox btDesvincularImovelRural;
        private System.Windows.Forms.TextBox tbImovelRural;
        private System.Windows.Forms.Label lbImovelRural;
        private System.Windows.Forms.Panel panelUnidadeDeNegocioCredito;
        private System.Windows.Forms.TextBox tbUnidadeDeNegocioCredito;
        private System.Windows.Forms.Panel panelCentroDeCustoCredito;
        private System.Windows.Forms.TextBox tbCentroDeCustoCredito;
        private System.Windows.Forms.Label lbCentroDeCustoCredito;
        private System.Windows.Forms.Panel panelContaCredito;
        private System.Windows.Forms.TextBox tbContaCredito;
        private System.Windows.Forms.Panel panelValores;
        private System.Windows.Forms.Panel panelCalculoValores;
        private System.Windows.Forms.FlowLayoutPanel panelContratoDeServicos;
        /// <summary>
        /// Each LookupTextBox gets its list as DataSource and binds SelectedId to the matching id
        /// property of the view model.
        /// </summary>
        private GRBase.components.LookupTextBox lookupContratoDeServicos;
        private System.Windows.Forms.FlowLayoutPanel panelLocalDeArmazenagem;
        private System.Windows.Forms.ComboBox cbLocalDeArmazenagem;
        private System.Windows.Forms.Panel panel2;
        private GRBase.components.LookupTextBox lookupItemDeEstoque;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panelLote;
        private System.Windows.Forms.TextBox tbDescricaoDoLote;
        private System.Windows.Forms.FlowLayoutPanel panelRomaneio;
        private System.Windows.Forms.Label lbRomaneio;
        /// <summary>
        /// Shows the bound IdRomaneio. Actions on the romaneio go through the btAcoesRomaneio menu.
        /// </summary>
        private System.Windows.Forms.TextBox tbNumeroDoRomaneio;
        private System.Windows.Forms.Button btAcoesRomaneio;
        private System.Windows.Forms.Label lbLote;
        private GRBase.components.LookupTextBox lookupUnidadeDeMedida;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbContratoDeVendaDeGraos;
        private System.Windows.Forms.Panel panelContratoDeVendaDeGraos;
        private GRBase.components.LookupTextBox lookupContratoDeVendaDeGraos;
        private System.Windows.Forms.Label lbContratoDeServicos;
        private System.Windows.Forms.Panel panelBotoes;
        private System.Windows.Forms.CheckBox ckIsIsentoDeRetencoes;
        /// <summary>
        /// Menu opened under btAcoesRomaneio. The Name of each item, not its text, picks the action
        /// in mnRomaneio_ItemClicked, so an item whose Name changes no longer does anything.
        /// </summary>
        private System.Windows.Forms.ContextMenuStrip mnRomaneio;
        private System.Windows.Forms.ToolStripMenuItem miIncluirRomaneio;
        private System.Windows.Forms.ToolStripMenuItem miAlterarRomaneio;
        private System.Windows.Forms.ToolStripMenuItem miVincularRomaneio;
        private System.Windows.Forms.ToolStripMenuItem miDesvincularRomaneio;
        private System.Drawing.SizeF AutoScaleDimensions;
        private System.Drawing.Size ClientSize;
        private System.Drawing.Font Font;
        private System.Drawing.Size MaximumSize;
        private System.Drawing.Size MinimumSize;

        public ItemDeNotaFiscalDeSaidaView(NotaFiscalDeSaidaDTO.ItemDTO item, NotaFiscalDeSaidaDTO nota, InscricaoEstadualDTO inscricaoEstadual, bool modoConsulta)
        {
            // The controls must exist before the view model is built and before AtribuiDataSources
            // and AtribuiDataBindings touch them.
            InitializeComponent();
            // The view model receives this form as its view, the item, its note, the state
            // registration and the consultation flag.
            viewModel = new ItemDeNotaFiscalDeSaidaViewModel(this, item, nota, inscricaoEstadual, modoConsulta);
            // Lists go in before bindings, so a bound id such as IdLocalDeArmazenagem can be
            // matched against a list that is already in place.
            AtribuiDataSources();
            AtribuiDataBindings();
            // Consultation mode is applied last, once every control is filled and bound.
            if (modoConsulta)
                AplicaModoConsulta();
        }

        /// <summary>
        /// Disposes the components container only on an explicit Dispose, not on the finalizer
        /// path, then lets the base form release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Gives the lookups, the storage combo and the crops grid their lists from the view model.
        /// </summary>
        public override void AtribuiDataSources()
        {
            lookupItemDeEstoque.DataSource = viewModel.ItensDeEstoque;
            lookupUnidadeDeMedida.DataSource = viewModel.UnidadesDeMedida;
            lookupContratoDeVendaDeGraos.DataSource = viewModel.ContratosDeVendaDeGraos;
            lookupContratoDeServicos.DataSource = viewModel.ContratosDeServicos;
            // Display and value members are set before DataSource, so the combo binds with them
            // from the start and its SelectedValue is the Id of a storage place.
            cbLocalDeArmazenagem.DisplayMember = "Nome";
            cbLocalDeArmazenagem.ValueMember = "Id";
            cbLocalDeArmazenagem.DataSource = viewModel.LocaisDeArmazenagem;
            // AutoGenerateColumns is turned off before the DataSource is set, so the grid keeps
            // only the columns already defined on it, among them the BtRemover image column.
            gridLavourasDeOrigem.AutoGenerateColumns = false;
            gridLavourasDeOrigem.DataSource = viewModel.LavourasDeOrigem;
        }

        /// <summary>
        /// Every binding here has formatting on and writes to the view model whenever the control's
        /// property changes. For the NumericTextBox fields, formatting converts the text to and
        /// from the numeric property.
        /// </summary>
        public override void AtribuiDataBindings()
        {
            tbEspecificacoes.DataBindings.Add("Text", viewModel, "Especificacoes", true, DataSourceUpdateMode.OnPropertyChanged);
            tbQuantidade.DataBindings.Add("Text", viewModel, "Quantidade", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaIcmsInterestadual.DataBindings.Add("Text", viewModel, "AliquotaIcmsInterestadual", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIcmsUfDestino.DataBindings.Add("Text", viewModel, "ValorIcmsUfDestino", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaIcmsUFDestino.DataBindings.Add("Text", viewModel, "AliquotaIcmsUfDestino", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcIcmsUfDestino.DataBindings.Add("Text", viewModel, "ValorBcIcmsUfDestino", true, DataSourceUpdateMode.OnPropertyChanged);
            tbPercDiferimentoIcms.DataBindings.Add("Text", viewModel, "PercDiferimentoIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbPercReducaoBcIcms.DataBindings.Add("Text", viewModel, "PercReducaoBcIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCsosn.DataBindings.Add("Text", viewModel, "Csosn", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCstIcms.DataBindings.Add("Text", viewModel, "CstIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCodigoBeneficioFiscalUF.DataBindings.Add("Text", viewModel, "CodigoBeneficioFiscal", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaIcmsDesonerado.DataBindings.Add("Text", viewModel, "AliquotaIcmsDesonerado", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcIcmsDesonerado.DataBindings.Add("Text", viewModel, "ValorBcIcmsDesonerado", true, DataSourceUpdateMode.OnPropertyChanged);
            tbModalidadeBcIcmsSt.DataBindings.Add("Text", viewModel, "ModalidadeBcIcmsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbMotivoDesoneracaoIcms.DataBindings.Add("Text", viewModel, "MotivoDesoneracaoIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIcmsDesonerado.DataBindings.Add("Text", viewModel, "ValorIcmsDesonerado", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaCofinsSt.DataBindings.Add("Text", viewModel, "AliquotaCofinsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcCofinsSt.DataBindings.Add("Text", viewModel, "ValorBcCofinsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaCofins.DataBindings.Add("Text", viewModel, "AliquotaCofins", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcCofins.DataBindings.Add("Text", viewModel, "ValorBcCofins", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCstCofins.DataBindings.Add("Text", viewModel, "CstCofins", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaPisSt.DataBindings.Add("Text", viewModel, "AliquotaPisSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcPisSt.DataBindings.Add("Text", viewModel, "ValorBcPisSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaPis.DataBindings.Add("Text", viewModel, "AliquotaPis", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcPis.DataBindings.Add("Text", viewModel, "ValorBcPis", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCstPis.DataBindings.Add("Text", viewModel, "CstPis", true, DataSourceUpdateMode.OnPropertyChanged);
            tbModalidadeBcIcms.DataBindings.Add("Text", viewModel, "ModalidadeBcIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaIcmsSt.DataBindings.Add("Text", viewModel, "AliquotaIcmsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcIcmsSt.DataBindings.Add("Text", viewModel, "ValorBcIcmsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbAliquotaIcms.DataBindings.Add("Text", viewModel, "AliquotaIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorBcIcms.DataBindings.Add("Text", viewModel, "ValorBcIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIcms.DataBindings.Add("Text", viewModel, "ValorIcms", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIcmsSt.DataBindings.Add("Text", viewModel, "ValorIcmsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorCofinsSt.DataBindings.Add("Text", viewModel, "ValorCofinsSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorPis.DataBindings.Add("Text", viewModel, "ValorPis", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorPisSt.DataBindings.Add("Text", viewModel, "ValorPisSt", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorCofins.DataBindings.Add("Text", viewModel, "ValorCofins", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCfopSaida.DataBindings.Add("Text", viewModel, "CfopSaida", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIbsCbs.DataBindings.Add("Text", viewModel, "ValorIbsCbs", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorIpi.DataBindings.Add("Text", viewModel, "ValorIpi", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorOutrasDespesas.DataBindings.Add("Text", viewModel, "ValorOutrasDespesas", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorSeguro.DataBindings.Add("Text", viewModel, "ValorSeguro", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorFrete.DataBindings.Add("Text", viewModel, "ValorFrete", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorLiquido.DataBindings.Add("Text", viewModel, "ValorLiquido", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorDesconto.DataBindings.Add("Text", viewModel, "ValorDesconto", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorTotal.DataBindings.Add("Text", viewModel, "ValorTotal", true, DataSourceUpdateMode.OnPropertyChanged);
            tbValorUnitario.DataBindings.Add("Text", viewModel, "ValorUnitario", true, DataSourceUpdateMode.OnPropertyChanged);
            tbInformacoesAdicionais.DataBindings.Add("Text", viewModel, "InformacoesAdicionais", true, DataSourceUpdateMode.OnPropertyChanged);
            tbUnidadeDeNegocioDebito.DataBindings.Add("Text", viewModel, "UnidadeDeNegocioDebito", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCentroDeCustoDebito.DataBindings.Add("Text", viewModel, "CentroDeCustoDebito", true, DataSourceUpdateMode.OnPropertyChanged);
            tbContaDebito.DataBindings.Add("Text", viewModel, "ContaDebito", true, DataSourceUpdateMode.OnPropertyChanged);
            // The rural property box shows only a description, DescricaoDoImovelRural. Choosing or
            // unlinking the property goes through the view model's SelecionaImovelRural and
            // DesvinculaImovelRural.
            tbImovelRural.DataBindings.Add("Text", viewModel, "DescricaoDoImovelRural", true, DataSourceUpdateMode.OnPropertyChanged);
            tbUnidadeDeNegocioCredito.DataBindings.Add("Text", viewModel, "UnidadeDeNegocioCredito", true, DataSourceUpdateMode.OnPropertyChanged);
            tbCentroDeCustoCredito.DataBindings.Add("Text", viewModel, "CentroDeCustoCredito", true, DataSourceUpdateMode.OnPropertyChanged);
            tbContaCredito.DataBindings.Add("Text", viewModel, "ContaCredito", true, DataSourceUpdateMode.OnPropertyChanged);
            // Lookups bind SelectedId and the storage combo binds SelectedValue, so the view model
            // stores the id of the chosen entry, not the entry itself.
            lookupContratoDeServicos.DataBindings.Add("SelectedId", viewModel, "IdContratoDeServicos", true, DataSourceUpdateMode.OnPropertyChanged);
            cbLocalDeArmazenagem.DataBindings.Add("SelectedValue", viewModel, "IdLocalDeArmazenagem", true, DataSourceUpdateMode.OnPropertyChanged);
            lookupItemDeEstoque.DataBindings.Add("SelectedId", viewModel, "IdItemDeEstoque", true, DataSourceUpdateMode.OnPropertyChanged);
            tbDescricaoDoLote.DataBindings.Add("Text", viewModel, "DescricaoDoLote", true, DataSourceUpdateMode.OnPropertyChanged);
            // The romaneio box shows the id of the linked romaneio, not a description.
            tbNumeroDoRomaneio.DataBindings.Add("Text", viewModel, "IdRomaneio", true, DataSourceUpdateMode.OnPropertyChanged);
            lookupUnidadeDeMedida.DataBindings.Add("SelectedId", viewModel, "IdUnidadeDeMedida", true, DataSourceUpdateMode.OnPropertyChanged);
            lookupContratoDeVendaDeGraos.DataBindings.Add("SelectedId", viewModel, "IdContratoDeVendaDeGraos", true, DataSourceUpdateMode.OnPropertyChanged);
            ckIsIsentoDeRetencoes.DataBindings.Add("Checked", viewModel, "IsIsentoDeRetencoes", true, DataSourceUpdateMode.OnPropertyChanged);
            // Visible bindings use the default update mode, so the panels follow the view model's
            // flags and do not write back to them.
            panelDadosFiscais.DataBindings.Add("Visible", viewModel, "IsDadosFiscaisVisiveis");
            panelLavouras.DataBindings.Add("Visible", viewModel, "IsLavourasVisiveis");
            panelUnidadeDeNegocioDebito.DataBindings.Add("Visible", viewModel, "IsUnidadeDeNegocioDebitoVisivel");
            panelCentroDeCustoDebito.DataBindings.Add("Visible", viewModel, "IsCentroDeCustoDebitoVisivel");
            panelContaDebito.DataBindings.Add("Visible", viewModel, "IsContaDebitoVisivel");
            panelImovelRural.DataBindings.Add("Visible", viewModel, "IsImovelRuralVisivel");
            panelUnidadeDeNegocioCredito.DataBindings.Add("Visible", viewModel, "IsUnidadeDeNegocioCreditoVisivel");
            panelCentroDeCustoCredito.DataBindings.Add("Visible", viewModel, "IsCentroDeCustoCreditoVisivel");
            panelContaCredito.DataBindings.Add("Visible", viewModel, "IsContaCreditoVisivel");
            panelContratoDeServicos.DataBindings.Add("Visible", viewModel, "IsContratoDeServicosVisivel");
            panelLote.DataBindings.Add("Visible", viewModel, "IsLoteVisivel");
            panelRomaneio.DataBindings.Add("Visible", viewModel, "IsRomaneioVisivel");
            panelContratoDeVendaDeGraos.DataBindings.Add("Visible", viewModel, "IsContratoDeVendaDeGraosVisivel");
        }

        #region IItemDeNotaFiscalDeSaidaView

        /// <summary>
        /// Forwards the unit the view model passes to EditaUnidadeDeMedida and returns its answer.
        /// </summary>
        public bool ApresentaUnidadeDeMedida(UnidadeDeMedidaDTO unidade) => EditaUnidadeDeMedida(unidade);

        /// <summary>
        /// Opens the generic record editor for the stock item. Only after OK does it post the item
        /// to EstoqueAPI/SalvaItemDeEstoque and copy the returned Id into the same object, so the
        /// caller sees the new id on the item it passed. Any other result returns false and posts
        /// nothing.
        /// </summary>
        public bool ApresentaItemDeEstoque(ItemDeEstoqueDTO item)
        {
            using (var dialogo = new FEditaRegistro("Item de estoque", item, false))
            {
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return false;
                item.Id = RestClient.Post<IdentificadorDTO>("EstoqueAPI/SalvaItemDeEstoque", item).Id;
                return true;
            }
        }

        /// <summary>
        /// Picks one romaneio of classificacoes.Itens through Seleciona, keyed by Id and listed by
        /// Descricao.
        /// </summary>
        public ClassificacoesDeProdutosDTO.Item SelecionaRomaneio(ClassificacoesDeProdutosDTO classificacoes)
            => Seleciona("Selecione o romaneio", classificacoes.Itens, c => c.Id, c => c.Descricao);

        /// <summary>
        /// Opens the romaneio in the generic record editor with the given consultation flag; true
        /// only when it closes with OK.
        /// </summary>
        public bool EditaRomaneio(ClassificacaoDeProdutoDTO classificacao, bool isModoConsulta)
        {
            using (var dialogo = new FEditaRegistro("Romaneio", classificacao, isModoConsulta))
                return dialogo.ShowDialog(this) == DialogResult.OK;
        }

        /// <summary>
        /// Same picker over the given crops, keyed by Id and listed by Nome.
        /// </summary>
        public LavouraProxy SelecionaLavoura(List<LavouraProxy> lavouras)
            => Seleciona("Selecione a lavoura", lavouras, l => l.Id, l => l.Nome);

        /// <summary>
        /// Fetches the lots of the stock item from EstoqueAPI/Lotes on every call, passing the
        /// item's Id. Each lot is listed as its number followed by its expiry date in dd/MM/yyyy.
        /// </summary>
        public LoteDeEstoqueDTO SelecionaLoteDeEstoque(ItemDeEstoqueDTO itemDeEstoque)
            => Seleciona("Selecione o lote", RestClient.Get<List<LoteDeEstoqueDTO>>("EstoqueAPI/Lotes", itemDeEstoque.Id), l => l.Id, l => $"{l.Numero} - validade {l.DataDeValidade:dd/MM/yyyy}");

        /// <summary>
        /// IPI is edited in a WPF window. WindowInteropHelper makes this WinForms form its owner
        /// through Handle. ShowDialog returns a bool?, and only true counts as accepted; false or
        /// null return false.
        /// </summary>
        public bool EditaIpi(IpiDTO ipi, bool isModoConsulta)
        {
            var view = new IpiView(ipi, isModoConsulta);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        /// <summary>
        /// Same WPF pattern for IBS/CBS, with the calculation parameters passed to the window along
        /// with the tax and the consultation flag.
        /// </summary>
        public bool EditaIbsCbs(IbsCbsIsDTO.IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta)
        {
            var view = new IBSCBSView(imposto, parametrosCalculo, isModoConsulta);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        /// <summary>
        /// Same WPF pattern for IS; the window receives only the tax.
        /// </summary>
        public bool EditaIS(IbsCbsIsDTO.IsDTO imposto)
        {
            var view = new ISView(imposto);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Permissions are applied on Load, after the constructor has filled and bound every
        /// control.
        /// </summary>
        private void view_Load(object sender, EventArgs e) => AtribuiPermissoes();

        /// <summary>
        /// Writes the typed value into the view model before the next field is edited, so the
        /// totals shown follow each change.
        /// </summary>
        private void numericTextBox_Validating(object sender, CancelEventArgs e)
        {
            // sender is cast to Control, so this handler fits any control wired to it. It pushes
            // every binding of that control, not only the Text one.
            foreach (Binding binding in ((Control)sender).DataBindings)
                binding.WriteValue();
        }

        /// <summary>
        /// ValidateChildren runs the children's Validating handlers first, so values still being
        /// typed reach the view model before AplicaAlteracoes.
        /// </summary>
        private void btOk_Click(object sender, EventArgs e)
        {
            ValidateChildren();
            viewModel.AplicaAlteracoes();
        }

        /// <summary>
        /// Each of these handlers forwards to one view model method with no argument; the view
        /// model holds the item's state and decides what to open or change.
        /// </summary>
        private void btIncluirUnidadeDeMedida_Click(object sender, EventArgs e) => viewModel.IncluiUnidadeDeMedida();
        private void btIncluirItemDeEstoque_Click(object sender, EventArgs e) => viewModel.IncluiItemDeEstoque();
        private void btAtualizarItensDeEstoque_Click(object sender, EventArgs e) => viewModel.AtualizaItensDeEstoque();
        private void btDesvincularLocalDeArmazenagem_Click(object sender, EventArgs e) => viewModel.DesvinculaLocalDeArmazenagem();
        private void btDesvincularContratoDeVendaDeGraos_Click(object sender, EventArgs e) => viewModel.DesvinculaContratoDeVendaDeGraos();
        private void btDesvincularImovelRural_Click(object sender, EventArgs e) => viewModel.DesvinculaImovelRural();
        private void btSelecionarImovelRural_Click(object sender, EventArgs e) => viewModel.SelecionaImovelRural();
        private void btSelecionarLote_Click(object sender, EventArgs e) => viewModel.SelecionaLoteDeEstoque();
        private void btSelecionarCfopSaida_Click(object sender, EventArgs e) => viewModel.SelecionaCfopSaida();
        private void btSelecionarCstCsosn_Click(object sender, EventArgs e) => viewModel.SelecionaCstCsosn();
        private void btSelecionarModalidadeBcIcms_Click(object sender, EventArgs e) => viewModel.SelecionaModalidadeBcIcms();
        private void btSelecionarModalidadeBcIcmsSt_Click(object sender, EventArgs e) => viewModel.SelecionaModalidadeBcIcmsSt();
        private void btSelecionarMotivoDesoneracaoIcms_Click(object sender, EventArgs e) => viewModel.SelecionaMotivoDesoneracaoIcms();
        private void btSelecionarCstPis_Click(object sender, EventArgs e) => viewModel.SelecionaCstPis();
        private void btSelecionarCstCofins_Click(object sender, EventArgs e) => viewModel.SelecionaCstCofins();
        private void btSelecionarContaContabilCredito_Click(object sender, EventArgs e) => viewModel.SelecionaContaCredito();
        private void btSelecionarCentroDeCustosCredito_Click(object sender, EventArgs e) => viewModel.SelecionaCentroDeCustoCredito();
        private void btSelecionarUnidadeDeNegocioCredito_Click(object sender, EventArgs e) => viewModel.SelecionaUnidadeDeNegocioCredito();
        private void btSelecionarContaContabilDebito_Click(object sender, EventArgs e) => viewModel.SelecionaContaDebito();
        private void btSelecionarCentroDeCustosDebito_Click(object sender, EventArgs e) => viewModel.SelecionaCentroDeCustoDebito();
        private void btSelecionarUnidadeDeNegocioDebito_Click(object sender, EventArgs e) => viewModel.SelecionaUnidadeDeNegocioDebito();
        private void btAdicionarLavoura_Click(object sender, EventArgs e) => viewModel.AdicionaLavoura();
        private void btAlterarIpi_Click(object sender, EventArgs e) => viewModel.AlteraIpi();
        private void btAlterarIbsCbs_Click(object sender, EventArgs e) => viewModel.AlteraIbsCbs();
        private void lkLancarIS_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) => viewModel.LancaIs();

        /// <summary>
        /// The image column of the crops' grid removes the crop of its row.
        /// </summary>
        private void gridLavourasDeOrigem_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex >= 0 skips the header row, whose index is -1. A click in any image column
            // passes the row index to RemoveLavoura, for example 2 for the third row of the grid.
            if (e.RowIndex >= 0 && gridLavourasDeOrigem.Columns[e.ColumnIndex] is DataGridViewImageColumn)
                viewModel.RemoveLavoura(e.RowIndex);
        }

        /// <summary>
        /// Opens the romaneio menu at the button's lower-left corner: the point (0, Height) in the
        /// button's own coordinates.
        /// </summary>
        private void btAcoesRomaneio_Click(object sender, EventArgs e)
        {
            var botao = (Control)sender;
            mnRomaneio.Show(botao, 0, botao.Height);
        }

        private void mnRomaneio_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The menu is closed before the action runs, so it is not left open over any dialog
            // that action shows.
            mnRomaneio.Close();
            // Items are matched by Name; a click on an item whose Name is not listed here does
            // nothing.
            switch (e.ClickedItem.Name)
            {
                case "miIncluirRomaneio": viewModel.IncluiClassificacao(); break;
                case "miAlterarRomaneio": viewModel.AlteraClassificacao(); break;
                case "miVincularRomaneio": viewModel.VinculaClassificacao(); break;
                case "miDesvincularRomaneio": viewModel.DesvinculaClassificacao(); break;
            }
        }

        #endregion
    }
}
