/*
 * Code-behind for the sales report window: it wires the designer's controls to a view model and
 * sends every user action to it. On load it applies saved column preferences, drops the
 * harvest-year column when the view model hides it, and builds the filter menu from the remaining
 * columns. Only then does it bind the grid and the period label. The search box is debounced
 * through the designer's 750 ms timer, and both exports read straight from the grid as it is
 * currently shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;
using GRBase.selecao;
using Presentation.Infra.Context;
using Facilities.classes;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using ExcelUtility;
using PdfUtility;

namespace GarraNo.Views
{
    public partial class RelatorioDeVendasView : GenericFormChild, IRelatorioDeVendasView
    {
        /// <summary>
        /// Created once in the constructor and shared by every handler. Receives this view so it
        /// can call back into it.
        /// </summary>
        readonly RelatorioDeVendasViewModel viewModel;

        public RelatorioDeVendasView() : base()
        {
            InitializeComponent();
            viewModel = new RelatorioDeVendasViewModel(this);
        }

        public override void AtribuiDataSources()
        {
            // Replaces the designer's BindingSource. Because AutoGenerateColumns is false, only
            // the designer's columns appear, each matched to the data by its DataPropertyName.
            grid.DataSource = viewModel.Detalhes;
        }

        public override void AtribuiDataBindings()
        {
            lbDescricaoDoPeriodo.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodo", true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private void view_Load(object sender, EventArgs e)
        {
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);

            if (!viewModel.IsAnoAgricolaVisivel)
            {
                // The column is matched by data property rather than by column name.
                // FirstOrDefault yields null when no column matches, which the null check below
                // handles.
                var colunaAnoAgricola = grid.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.DataPropertyName == nameof(RelatorioDeVendasViewModel.Detalhe.AnoFormatado));

                if (colunaAnoAgricola != null)
                {
                    grid.Columns.Remove(colunaAnoAgricola);
                }
            }
            
            foreach (DataGridViewColumn c in grid.Columns)
            {
                // Menu text is the header with underscores turned into spaces, so "Data_Emissão"
                // becomes "Data Emissão". The Tag keeps the DataPropertyName that Filtra and
                // FiltroAtivado receive. Since this runs after the removal above, a removed column
                // gets no filter entry.
                btFiltrar.DropDownItems.Add
                (
                    c.HeaderText.Replace("_", " ")
                ).Tag = c.DataPropertyName;
            }

            DataGridFacilities.WrapColumnHeaders(grid);

            // Data source and bindings are assigned last, once the column set is final.
            AtribuiDataSources();
            AtribuiDataBindings();
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape: Close(); break;
                // The form has KeyPreview on, so F5 reaches this handler even when a child control
                // has focus. It reuses the refresh button handler.
                case Keys.F5: btAtualizar_Click(btAtualizar, null); break;
            }
        }

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();

                XlsViewer.View(grid, Context.NomeDoAplicativo, Text);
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

        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                var dlg = new FConfiguraImpressao();
                if (dlg.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // The wait cursor appears only after the dialog is accepted. The finally block
                // still resets the cursor on cancel.
                showWaitCursor();

                int papel = dlg.cbPapel.SelectedIndex;
                // Any orientation text other than "Paisagem" yields portrait.
                bool ehPaisagem = (dlg.cbOrientacao.Text == "Paisagem");

                // The PDF is built from the grid's current columns and rows plus the view model's
                // filter descriptions. It is written to a file, and the returned path is then
                // opened.
                string caminho = FileWriter.Write(PdfBuilder.Build(papel, grid, Text, viewModel.DescricoesDosFiltros, Context.NomeDoAplicativo, ehPaisagem, false));

                PdfViewer.View(caminho);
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

        private void btAtualizar_Click(object sender, EventArgs e)
        {
            viewModel.AtualizaView();
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            viewModel.Ordena(grid.Columns[e.ColumnIndex].DataPropertyName);
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Every row except the last returns early, so only the last row is drawn bold. With 10
            // rows, indices 0 to 8 return and index 9 gets the bold font.
            if (e.RowIndex < grid.RowCount -1)
            {
                return;
            }
            e.CellStyle.Font = Fontes.Bold;
        }

        private void btFiltrar_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in btFiltrar.DropDownItems)
            {
                // Image 0 is the "filter.png" entry from the designer. It marks each column whose
                // filter is active, and the mark is recalculated every time the menu opens.
                item.Image = viewModel.FiltroAtivado(item.Tag as string) ? imageList.Images[0] : null;
            }
        }

        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string dataPropertyName = e.ClickedItem.Tag as string;

            viewModel.Filtra(dataPropertyName);
        }

        private void lbDescricaoDoPeriodo_Click(object sender, EventArgs e)
        {
            viewModel.AlteraPeriodo();
        }

        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Restarting on each keystroke means the search runs only after 750 ms without typing.
            timer.Stop();
            timer.Start();
        }

        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Down)
            {
                grid.Focus();
            }
            // Leaves the key unhandled, so the text box still processes it normally after focus
            // moves.
            e.Handled = false;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so each pause in typing produces exactly one search.
                timer.Stop();

                showWaitCursor();

                viewModel.TextoBusca = tbLocalizar.Text;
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

        private void btSelecionarColunas_Click(object sender, EventArgs e)
        {
            var dialog = new FSelecionaColunas(GetType().Name, grid.Columns);
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            // The grid is repainted only when the dialog returns OK.
            grid.Refresh();
        }
    }
}
