/*
 * Lists sales freight items fetched from a REST endpoint in a read-only grid, and lets the user
 * filter, sort, export and authorize or cancel payment authorizations. On load it refreshes two
 * caches, selects the first listing option, applies saved column preferences, builds one filter
 * menu entry per column, sets button permissions and loads the data. carregaFretes wraps the items
 * in a new FilterManager held by the view model and binds its FilteredData to the grid.
 * calculaSumario then keeps one total row with Id 0 in that list, which the painting, formatting
 * and cancel handlers expect to find in the last grid row. Selection-based actions pass
 * grid.SelectedIndexes() to the view model.
 */
using DataTransfer.DTO;
using Domain.selectable;
using Domain.service;
using ExcelUtility;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using GRCompras.Views;
using GRPecuaria.Views;
using GarraNo.Interfaces;
using GarraNo.Properties;
using GarraNo.ViewModels;
using Infra.TypeExtension;
using Presentation.Infra.Context;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace GarraNo.Views {
    public partial class FretesDeVendasView : GenericFormChild, IFretesDeVendasView {

        /// <summary>
        /// Receives this view in its constructor, and holds the FilterManager that carregaFretes
        /// replaces on every load and that the filter, summary and cancel handlers read.
        /// </summary>
        private readonly FretesDeVendasViewModel viewModel;

        public FretesDeVendasView() {
            InitializeComponent();
            viewModel = new FretesDeVendasViewModel(this);
        }

        /// <summary>
        /// Called from view_Load before the first load, so the three buttons reflect the view
        /// model's flags from the start.
        /// </summary>
        public override void AtribuiPermissoes() {
            btAutorizarPagamento.Enabled = viewModel.IsAutorizacaoDePagamentoHabilitada;
            btCancelarAutorizacaoDePagamento.Enabled = viewModel.IsCancelamentoDeAutorizacaoDePagamentoHabilitada;
            btAlterarConhecimento.Enabled = viewModel.IsAlteracaoDeConhecimentoHabilitada;
        }

        /// <summary>
        /// Returns true only when the dialog closed with OK; Owner is assigned only after the modal
        /// dialog has returned.
        /// </summary>
        public bool EditaAutorizacaoDePagamento(AutorizacaoDePagamentoDeServicosDTO autorizacao) {
            var form = new AutorizacaoDePagamentoDeServicosView(autorizacao);
            form.ShowDialog();
            form.Owner = this;
            return form.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// DialogResult is read before Dispose, so the result is kept even though the form is
        /// released here.
        /// </summary>
        public bool EditaConhecimento(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta) {
            var formEditar = new ConhecimentoDeTransporteView(conhecimento, isEmbutido, isModoConsulta) {
                StartPosition = FormStartPosition.CenterParent
            };
            formEditar.ShowDialog();
            var retorno = formEditar.DialogResult == DialogResult.OK;
            formEditar.Dispose();

            return retorno;
        }

        #region Methods

        /// <summary>
        /// Any failure, including from the REST call, is reported through showMessage, and the
        /// finally block restores the cursor.
        /// </summary>
        private void carregaFretes() {
            try {
                // Index 0 gives (true, false), 1 gives (false, true) and 2 gives (true, true);
                // both flags are sent as arguments to the endpoint.
                bool somenteFretesSemPagamentoAutorizado = cbListar.SelectedIndex == 0 || cbListar.SelectedIndex == 2;
                bool somenteFretesComPagamentoAutorizado = cbListar.SelectedIndex == 1 || cbListar.SelectedIndex == 2;

                showWaitCursor();

                FretesDeVendasDTO fretes = RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", somenteFretesSemPagamentoAutorizado, somenteFretesComPagamentoAutorizado);

                // Each CPF/CNPJ is formatted in place before binding, so the grid and the exports
                // show the formatted text.
                foreach (FretesDeVendasDTO.Item frete in fretes.Itens) {
                    frete.CpfCnpjDaTransportadora = frete.CpfCnpjDaTransportadora.FormataCnpjCpf();
                }

                // A new manager is built over the fresh items, replacing the previous one along
                // with whatever filter state it held.
                this.viewModel.FilterManager = new Facilities.classes.FilterManager<FretesDeVendasDTO.Item>(fretes.Itens);
                this.grid.DataSource = this.viewModel.FilterManager.FilteredData;

                this.calculaSumario();
            } catch (Exception exception) {
                showMessage(exception);
            } finally {
                showDefaultCursor();
            }
        }

        /// <summary>
        /// Método que calcula o sumário do grid.
        /// </summary>
        private void calculaSumario() {
            // The total row is the item whose Id equals the int default, 0; real freights are told
            // apart by Id greater than zero.
            var sumario = this.viewModel.FilterManager.FilteredData.Where(frete => frete.Id == default(int)).FirstOrDefault();

            if (null == sumario) {
                sumario = new FretesDeVendasDTO.Item();
                this.viewModel.FilterManager.FilteredData.Add(sumario);
            }

            // Only rows with positive Id are summed, so the total row is never added into itself.
            var retentores = this.viewModel.FilterManager.FilteredData.Where(frete => frete.Id > 0).ToList();

            sumario.PesoLiquido = retentores.Sum(f => f.PesoLiquido);
            sumario.ValorTotalBruto = retentores.Sum(f => f.ValorTotalBruto);
            sumario.PesoBaseDesconto = retentores.Sum(f => f.PesoBaseDesconto);
            sumario.ValorDesconto = retentores.Sum(f => f.ValorDesconto);
            sumario.ValorTotalLiquido = retentores.Sum(f => f.ValorTotalLiquido);
            // This is a rate per ton from weights in kg, e.g. 1,500.00 over 30,000 kg gives 0.05,
            // times 1000 is 50.00; zero weight yields zero instead of dividing by zero.
            sumario.ValorPorTonelada = sumario.PesoLiquido == decimal.Zero ? decimal.Zero : decimal.Round((sumario.ValorTotalBruto / sumario.PesoLiquido) * 1000, 2);
            // This is a rate per kg, e.g. 90.00 discounted over 600 kg gives 0.15; it is rounded
            // to two places although the column format allows up to six decimals.
            sumario.PrecoDesconto = sumario.PesoBaseDesconto == decimal.Zero ? decimal.Zero : decimal.Round(sumario.ValorDesconto / sumario.PesoBaseDesconto, 2);

            // Raises a change notification for the last list position, where Add places a newly
            // created total row, so the grid redraws the totals.
            this.viewModel.FilterManager.FilteredData.ResetItem(this.viewModel.FilterManager.FilteredData.Count - 1);
        }

        #endregion

        #region Events

        /// <summary>
        /// The SelectedIndex set below does not raise SelectionChangeCommitted, which WinForms only
        /// raises on user changes, so the data is loaded explicitly at the end.
        /// </summary>
        private void view_Load(object sender, EventArgs e) {
            Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.UnidadeDeNegocioCache });

            /* Selecionar item default do ComboBox Listar */
            this.cbListar.SelectedIndex = 0; // Listar apenas fretes sem pagamento autorizado

            // Preferences are applied first; each filter menu item then keeps the column's
            // DataPropertyName in Tag, the key FilterManager uses.
            PreferenciasDeColunasCache.AplicaPreferencias(this.GetType().Name, this.grid.Columns);

            foreach (DataGridViewColumn column in grid.Columns) {
                this.btFiltrar.DropDownItems.Add(column.HeaderText).Tag = column.DataPropertyName;
            }

            AtribuiPermissoes();
            this.grid.WrapColumnHeaders();
            this.carregaFretes();
        }

        private void view_Shown(object sender, EventArgs e) {
            this.SortGrid<FretesDeVendasDTO.Item>(this.grid, 1);
        }

        /// <summary>
        /// KeyPreview is on, so F5 reaches the form even while the grid has focus.
        /// </summary>
        private void view_KeyDown(object sender, KeyEventArgs e) {
            if (e.KeyCode == Keys.F5) {
                btAtualizar_Click(this.btAtualizar, null);
            }
        }

        private void btAutorizarPagamento_Click(object sender, EventArgs e) {
            this.viewModel.AutorizaPagamento(this.grid.SelectedIndexes());
        }

        /// <summary>
        /// The checks run in this order: no selection, total row selected, any freight without
        /// authorization, then more than one authorization. The total row is checked before the
        /// null test because its authorization is also empty.
        /// </summary>
        private void btCancelarAutorizacaoDePagamento_Click(object sender, EventArgs e) {
            try {
                var itens = this.grid.SelectedRows.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as FretesDeVendasDTO.Item).ToList();

                if (this.grid.SelectedRows.Count == 0) {
                    this.showInfo("Para esta operação selecione um ou mais fretes!");
                    return;
                }
                if (this.grid.Rows[this.grid.Rows.Count - 1].Selected) {
                    this.showMessage("Linha de sumário selecionada!");
                    return;
                }
                if (itens.Any(nota => nota.IdAutorizacaoDePagamento == null)) {
                    this.showMessage("O pagamento não está autorizado!");

                    return;
                }
                if (itens.Select(nota => nota.IdAutorizacaoDePagamento).Distinct().Count() > 1) {
                    this.showInfo("Para esta operação selecione apenas fretes da mesma autorização!");

                    return;
                }

                // The previous check leaves exactly one distinct authorization, so the first item
                // stands for all of them.
                int idAutorizacao = itens.First().IdAutorizacaoDePagamento.Value;
                string text = string.Format("A(s) conta(s) a pagar da autorização {0} serão excluídas. Confirma o cancelamento?", idAutorizacao);
                if (!this.Confirma(text))
                    return;

                this.showWaitCursor();

                Financeiro.CancelaAutorizacaoDePagamentoDeServicos(Login.SessionId, idAutorizacao);

                // Instead of reloading, every row in the filtered list with this authorization is
                // cleared, including rows that were not selected; rows hidden by filters are not
                // touched.
                foreach (var frete in this.viewModel.FilterManager.FilteredData) {
                    if (frete.IdAutorizacaoDePagamento == idAutorizacao) {
                        frete.DataDeFechamento = null;
                        frete.IdAutorizacaoDePagamento = null;
                    }
                }

                this.viewModel.FilterManager.FilteredData.ResetBindings();
            } catch (Exception ex) {
                this.showMessage(ex);
            } finally {
                this.showDefaultCursor();
            }
        }

        private void btAtualizar_Click(object sender, EventArgs e) {
            Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.UnidadeDeNegocioCache });

            this.carregaFretes();
        }

        /// <summary>
        /// Sorts by the clicked column's DataPropertyName instead of the grid's own sorting.
        /// </summary>
        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e) {
            this.SortGrid<FretesDeVendasDTO.Item>(this.grid, this.grid.Columns[e.ColumnIndex].DataPropertyName, 1);
        }

        /// <summary>
        /// Marks the entries whose column currently has a filter with the first image of imageList.
        /// </summary>
        private void btFiltrar_DropDownOpening(object sender, EventArgs e) {
            foreach (ToolStripItem item in btFiltrar.DropDownItems) {
                item.Image = this.viewModel.FilterManager.IsFiltered(item.Tag as string) ? this.imageList.Images[0] : null;
            }
        }

        /// <summary>
        /// The dialog edits a clone, so Cancel leaves the options untouched; on OK the clone is
        /// copied back, filters are reapplied, the grid is rebound, totals are recalculated and the
        /// grid is sorted again.
        /// </summary>
        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
            SelectableList options = this.viewModel.FilterManager.GetOptions(e.ClickedItem.Tag as string);
            SelectableList clone = CloneObject<SelectableList>.Clone(options);

            FSelecionaOpcoes form = new FSelecionaOpcoes(clone);
            form.ShowDialog();

            if (form.DialogResult != DialogResult.OK)
                return;

            CloneObject<SelectableList>.Clone(clone, ref options);

            this.viewModel.FilterManager.ApplyFilters();

            this.grid.DataSource = this.viewModel.FilterManager.FilteredData;

            this.calculaSumario();

            this.SortGrid<FretesDeVendasDTO.Item>(this.grid, 1);
        }

        /// <summary>
        /// Header cells have negative row indexes and are skipped; only the last row is drawn in
        /// bold.
        /// </summary>
        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e) {
            if (e.RowIndex < 0)
                return;

            if (e.RowIndex == this.grid.Rows.Count - 1) {
                e.CellStyle.Font = Fontes.Bold;
            }
        }

        /// <summary>
        /// In the last row every cell is blanked except the seven total columns; the check uses
        /// column.Name, which matches DataPropertyName for these columns.
        /// </summary>
        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e) {
            if (e.RowIndex < this.grid.Rows.Count - 1)
                return;

            string[] propertyNames = { "PesoLiquido", "ValorTotalBruto", "ValorPorTonelada", "PesoBaseDesconto", "PrecoDesconto", "ValorDesconto", "ValorTotalLiquido" };

            DataGridViewColumn column = this.grid.Columns[e.ColumnIndex];

            if (propertyNames.Contains(column.Name))
                return;

            e.Value = "";
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e) {
            btAlterarConhecimento_Click(btAlterarConhecimento, null);
        }

        /// <summary>
        /// Only user changes of the listing option reload the data and return focus to the grid.
        /// </summary>
        private void cbListar_SelectionChangeCommitted(object sender, EventArgs e) {
            this.carregaFretes();
            this.grid.Focus();
        }

        /// <summary>
        /// Exports the grid as shown, total row included.
        /// </summary>
        private void mnExportarParaExcel_Click(object sender, EventArgs e) {
            try {
                XlsViewer.View(this.grid, Context.NomeDoAplicativo, this.Text);
            } catch (Exception exception) {
                showMessage(exception);
            }
        }

        private void mnExportarParaPdf_Click(object sender, EventArgs e) {
            try {
                this.exportToPdf(this.grid, this.Text, null, Context.NomeDoAplicativo, true);
            } catch (Exception exception) {
                showMessage(exception);
            }
        }

        private void mnConsultarLancamentoContabil_Click(object sender, EventArgs e) {
            this.viewModel.ConsultaLancamentoContabil(this.grid.SelectedIndexes());
        }

        private void mnConsultarLog_Click(object sender, EventArgs e) {
            this.viewModel.ConsultaLog(this.grid.SelectedIndexes());
        }

        /// <summary>
        /// The grid is refreshed only when the column dialog closes with OK.
        /// </summary>
        private void mnSelecionarColunas_Click(object sender, EventArgs e) {
            FSelecionaColunas form = new FSelecionaColunas(this.GetType().Name, this.grid.Columns);

            if (form.ShowDialog() != DialogResult.OK)
                return;

            this.grid.Refresh();
        }

        /// <summary>
        /// The selection and scroll position are saved before the edit and restored only when
        /// AlteraConhecimento returns true.
        /// </summary>
        private void btAlterarConhecimento_Click(object sender, EventArgs e) {
            var selectedRowIndex = grid.SelectedIndexes().FirstOrDefault();
            var firstDisplayedRowIndex = grid.FirstDisplayedScrollingRowIndex;

            if (!viewModel.AlteraConhecimento(grid.SelectedIndexes())) {
                return;
            }

            grid.SelectRow(selectedRowIndex);
            grid.FirstDisplayedScrollingRowIndex = firstDisplayedRowIndex;
        }
        #endregion
    }
}
