/*
 * Lays out a read-only grid of the view model's Eventos with four chosen columns. Each of the
 * three toolbar buttons passes the selected row's index to the view model. It also serves the
 * interface's request for an export folder.
 */
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GarraNo.Interfaces;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// The SEFAZ events of a sale note (authorisation, cancellation, correction letters), over
    /// EventosDeNotaFiscalDeSaidaViewModel: view or download an event's XML, or open a
    /// correction letter as a PDF.
    /// </summary>
    public class EventosDeNotaFiscalDeSaidaView : GenericFormModal, IEventosDeNotaFiscalDeSaidaView
    {
        readonly EventosDeNotaFiscalDeSaidaViewModel viewModel;

        public EventosDeNotaFiscalDeSaidaView(NotaFiscalDeSaidaDTO nota)
        {
            viewModel = new EventosDeNotaFiscalDeSaidaViewModel(this, nota);
            Text = viewModel.Titulo;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(760, 320);
            // With AutoGenerateColumns off, only the columns added below appear. Single row
            // selection means the grid has at most one selected row, whose index the buttons pass
            // on.
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, MultiSelect = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false, RowHeadersVisible = false
            };
            // Each pair names a property of the event items and its header, and each column sizes
            // to its content.
            foreach (var (propriedade, titulo) in new[] { ("DataEHora", "Data e hora"), ("NomeEvento", "Evento"), ("CodigoSituacao", "Situação"), ("NumeroProtocolo", "Protocolo") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = propriedade, HeaderText = titulo, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells });
            grid.DataSource = viewModel.Eventos;
            var btXml = new ToolStripButton("&Visualizar XML");
            var btPdf = new ToolStripButton("Visualizar &PDF");
            var btBaixar = new ToolStripButton("&Baixar XML");
            // The index is read when the button is clicked, so the action uses the row selected at
            // that moment.
            btXml.Click += (s, e) => viewModel.VisualizaXml(grid.SelectedIndex());
            btPdf.Click += (s, e) => viewModel.VisualizaPdf(grid.SelectedIndex());
            btBaixar.Click += (s, e) => viewModel.BaixaXml(grid.SelectedIndex());
            var toolbar = new ToolStrip();
            toolbar.Items.AddRange(new ToolStripItem[] { btXml, btPdf, btBaixar });
            Controls.Add(grid);
            Controls.Add(toolbar);
        }

        public string SelecionaPastaParaExportacao()
        {
            // Gives the folder chosen, or null if the dialog ends without OK. The dialog is owned
            // by this form and disposed after use.
            using (var dialogo = new FolderBrowserDialog { Description = "Selecione a pasta de destino" })
                return dialogo.ShowDialog(this) == DialogResult.OK ? dialogo.SelectedPath : null;
        }
    }
}
