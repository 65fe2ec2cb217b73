/*
 * Lists the voiding requests in a read-only grid and drives them from a toolbar. Each button
 * passes the index of the selected row, as DataGridFacilities.SelectedIndex reports it, to
 * InutilizacoesDeNFesViewModel. The view model receives this form as IInutilizacoesDeNFesView,
 * through which it can open the single-request editor or a folder picker. The grid's data source
 * and the buttons' permissions are set on Load, and the search box and column headers feed
 * filtering and sorting to the view model.
 */
using System;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GarraNo.Interfaces;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// The requests to void ranges of NF-e numbers, over InutilizacoesDeNFesViewModel: include,
    /// alter, consult, delete, transmit to SEFAZ and download the XML of a homologated one.
    /// </summary>
    public class InutilizacoesDeNFesView : GenericFormChild, IInutilizacoesDeNFesView
    {
        readonly InutilizacoesDeNFesViewModel viewModel;
        /// <summary>
        /// Read-only, with no added or deleted rows and one full row selected at a time, so a
        /// selected index names one request. With AutoGenerateColumns off, only the columns added
        /// below appear.
        /// </summary>
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false, RowHeadersVisible = false
        };
        readonly ToolStripButton btIncluir = new ToolStripButton("&Incluir");
        readonly ToolStripButton btAlterar = new ToolStripButton("&Alterar");
        readonly ToolStripButton btExcluir = new ToolStripButton("&Excluir");
        readonly ToolStripButton btTransmitir = new ToolStripButton("&Transmitir");

        public InutilizacoesDeNFesView()
        {
            Text = "124 - Inutilizações de NF-e";
            Font = new System.Drawing.Font("Tahoma", 8.25F);
            ClientSize = new System.Drawing.Size(900, 450);
            KeyPreview = true;
            // Each tuple gives the bound property and the header. The property name also becomes
            // the column Name, so "Data" can be looked up below. Programmatic sorting leaves a
            // header click to Ordena, which receives that same property name.
            foreach (var (propriedade, titulo) in new[] { ("Id", "Id"), ("Data", "Data"), ("NomeDaEmpresa", "Empresa"), ("CnpjCpf", "CNPJ/CPF"),
                                                          ("NumeroDaInscricaoEstadual", "Inscrição estadual"), ("SerieNFe", "Série"), ("NumeroInicialNFe", "Número inicial"),
                                                          ("NumeroFinalNFe", "Número final"), ("Situacao", "Situação") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = propriedade, HeaderText = titulo, Name = propriedade, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells, SortMode = DataGridViewColumnSortMode.Programmatic });
            grid.Columns["Data"].DefaultCellStyle.Format = "dd/MM/yyyy";
            var btConsultar = new ToolStripButton("&Consultar");
            var btBaixarXml = new ToolStripButton("&Baixar XML");
            var btAtualizar = new ToolStripButton("Atuali&zar");
            var tbLocalizar = new ToolStripTextBox();
            var toolbar = new ToolStrip();
            toolbar.Items.AddRange(new ToolStripItem[] { btIncluir, btAlterar, btConsultar, btExcluir, new ToolStripSeparator(), btTransmitir, btBaixarXml,
                                                         new ToolStripSeparator(), btAtualizar, new ToolStripLabel("Localizar:"), tbLocalizar });
            Controls.Add(grid);
            Controls.Add(toolbar);

            viewModel = new InutilizacoesDeNFesViewModel(this);
            btIncluir.Click += (s, e) => viewModel.IncluiInutilizacao();
            btAlterar.Click += (s, e) => viewModel.AlteraInutilizacao(DataGridFacilities.SelectedIndex(grid));
            btConsultar.Click += (s, e) => viewModel.ConsultaInutilizacao(DataGridFacilities.SelectedIndex(grid));
            btExcluir.Click += (s, e) => viewModel.ExcluiInutilizacao(DataGridFacilities.SelectedIndex(grid));
            btTransmitir.Click += (s, e) => viewModel.TransmiteInutilizacao(DataGridFacilities.SelectedIndex(grid));
            btBaixarXml.Click += (s, e) => viewModel.BaixaArquivoXml(DataGridFacilities.SelectedIndex(grid));
            btAtualizar.Click += (s, e) => viewModel.Atualiza();
            tbLocalizar.TextChanged += (s, e) => viewModel.TextoParaBusca = tbLocalizar.Text;
            grid.ColumnHeaderMouseClick += (s, e) => viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
            grid.CellDoubleClick += (s, e) => viewModel.AlteraInutilizacao(DataGridFacilities.SelectedIndex(grid));
            // Data source and permissions wait for Load, after the constructor has attached every
            // handler.
            Load += (s, e) => { AtribuiDataSources(); AtribuiPermissoes(); };
        }

        public override void AtribuiDataSources() => grid.DataSource = viewModel.Inutilizacoes;

        /// <summary>
        /// Only Incluir, Excluir and Transmitir depend on the view model's permissions here; the
        /// other toolbar items are not touched.
        /// </summary>
        public override void AtribuiPermissoes()
        {
            btIncluir.Enabled = viewModel.IsInclusaoPermitida;
            btExcluir.Enabled = viewModel.IsExclusaoPermitida;
            btTransmitir.Enabled = viewModel.IsTransmissaoPermitida;
        }

        /// <summary>
        /// Shows the single-request editor modally over this list and returns true only when it
        /// closes with OK; the editor is disposed either way.
        /// </summary>
        public bool EditaInutilizacaoDeNFes(InutilizacaoDeNFesDTO inutilizacao, bool isModoConsulta)
        {
            using (var editor = new InutilizacaoDeNFesView(inutilizacao, isModoConsulta))
                return editor.ShowDialog(this) == DialogResult.OK;
        }

        /// <summary>
        /// Returns the chosen folder, or null when the dialog is cancelled.
        /// </summary>
        public string SelecionaPastaParaExportacao()
        {
            using (var dialogo = new FolderBrowserDialog { Description = "Selecione a pasta de destino" })
                return dialogo.ShowDialog(this) == DialogResult.OK ? dialogo.SelectedPath : null;
        }
    }
}
