/*
 * Screen that lists delivery confirmations in a read-only grid and hands every user action to
 * ConfirmacoesDeEntregaViewModel. The view model is created with this form, so it can reach the
 * dialog methods of IConfirmacoesDeEntregaView defined below. On load the grid is bound to the
 * view model's Confirmacoes collection, and the filter chips are bound to view-model properties.
 * Each toolbar, menu and shortcut handler passes the selected grid row indexes, a column's
 * DataPropertyName or a flag to the view model. Search text is debounced by a timer (700 ms, set
 * in the designer) before it reaches the view model.
 */
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Interop;

namespace GarraNo.Views
{
    public partial class ConfirmacoesDeEntregaView : GenericFormChild, IConfirmacoesDeEntregaView
    {
        #region Variáveis locais
        /// <summary>
        /// Single view model for the form's lifetime; every handler and binding below reads from or
        /// writes to it.
        /// </summary>
        private readonly ConfirmacoesDeEntregaViewModel viewModel;
        #endregion

        #region Construtores
        public ConfirmacoesDeEntregaView()
        {
            InitializeComponent();
            // Created after InitializeComponent so the controls exist. Bindings are not attached
            // here but in view_Load.
            viewModel = new ConfirmacoesDeEntregaViewModel(this);
        }
        #endregion

        #region Métodos
        #region Herdados
        /// <summary>
        /// Atribui as coleções que servirão de fonte de dados para os componentes da tela
        /// </summary>
        public override void AtribuiDataSources()
        {
            // Replaces the designer's bindingSource as the grid's source. grid_CellPainting reads
            // viewModel.Confirmacoes by grid row index, so grid rows must stay in the same order
            // as this collection.
            grid.DataSource = viewModel.Confirmacoes;
        }

        /// <summary>
        /// Atribui os relacionamentos entre a tela e o modelo de visão
        /// </summary>
        public override void AtribuiDataBindings()
        {
            // The chip captions follow the view model's description strings. The Visible bindings
            // below show or hide the Ok/Cancel panel and three of the chips; the period chip has
            // no Visible binding.
            filtroDePeriodo.Text.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodo");
            filtroDeEmpresas.Text.DataBindings.Add("Text", viewModel, "NomesDasEmpresas");
            filtroDeInscricoesEstaduais.Text.DataBindings.Add("Text", viewModel, "NomesDasInscricoesEstaduais");
            filtroDeClientes.Text.DataBindings.Add("Text", viewModel, "NomesDosClientes");

            panelBotoesDoFiltro.DataBindings.Add("Visible", viewModel, "IsBotoesDoFiltroVisiveis");
            filtroDeEmpresas.DataBindings.Add("Visible", viewModel, "IsFiltrarEmpresas");
            filtroDeInscricoesEstaduais.DataBindings.Add("Visible", viewModel, "IsFiltrarInscricoesEstaduais");
            filtroDeClientes.DataBindings.Add("Visible", viewModel, "IsFiltrarClientes");
        }

        /// <summary>
        /// Atribui as permissões do usuário aos componentes da tela
        /// </summary>
        public override void AtribuiPermissoes()
        {
            // Without the confirmation permission, both the confirm button and the
            // waive-confirmation menu item are hidden. Note editing and invoicing are only
            // disabled.
            btConfirmarEntrega.Visible = viewModel.IsConfirmacaoDeEntregaHabilitada;
            miDispensarConfirmacao.Visible = viewModel.IsConfirmacaoDeEntregaHabilitada;
            btAlterar.Enabled = viewModel.IsAlteracaoDeNotaHabilitada;
            btGerarFatura.Enabled = viewModel.IsFaturamentoHabilitado;
        }
        #endregion

        #region Eventos e métodos para controle da interface externa da tela (exibir telas ou caixas de mensagem, definir o cursor, etc)
        /// <summary>
        /// Returns true only when the note dialog closes with OK.
        /// </summary>
        public bool EditaNota(NotaFiscalDeSaidaDTO nota, bool isModoConsulta)
        {
            NotaFiscalDeSaidaView frm = new NotaFiscalDeSaidaView(nota, isModoConsulta);
            return frm.ShowDialog() == DialogResult.OK;
        }

        public bool EditaConfirmacaoEntrega(ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta)
        {
            var frm = new ConfirmacaoDeEntregaView(confirmacao, isModoConsulta);
            // ConfirmacaoDeEntregaView is handled through WindowInteropHelper and a nullable
            // DialogResult, as a WPF window is. Its owner is set to this form's handle so it stays
            // above this form.
            new WindowInteropHelper(frm).Owner = this.Handle;
            frm.ShowDialog();

            // A null DialogResult, such as when the window is closed without a result, yields
            // false.
            return frm.DialogResult.GetValueOrDefault();
        }

        public bool EditaFatura(FaturaDTO faturaDTO, bool modoConsulta)
        {
            // Shown without an owner; returns true only when the dialog result is OK.
            Form f = new GRBase.faturamento.Views.FaturaView(faturaDTO, modoConsulta);
            f.ShowDialog();
            return f.DialogResult == DialogResult.OK;
        }
        #endregion

        #region Eventos dos controles da interface
        /// <summary>
        /// Executado ao carregar a tela.
        /// Atribui os data sources e os data bindings, aplica as permissões do usuário e as preferências de colunas e monta o menu de filtros.
        /// </summary>
        private void view_Load(object sender, EventArgs e)
        {
            // Sources are assigned before bindings, and permissions are applied after both, all
            // from the already-built view model.
            AtribuiDataSources();
            AtribuiDataBindings();
            AtribuiPermissoes();

            // Hides the close icon, so the period chip cannot be removed by the user.
            filtroDePeriodo.CloseIcon.Visible = false;

            // Saved column preferences are keyed by the form's type name, the same key
            // miSelecionarColunas_Click passes to FSelecionaColunas.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);

            DataGridFacilities.WrapColumnHeaders(grid);

            foreach (DataGridViewColumn coluna in grid.Columns)
            {
                // Adds one Filtrar drop-down item per grid column, with line breaks in the header
                // text turned into spaces. The item's Tag holds the column's DataPropertyName,
                // which btFiltrar_DropDownOpening and btFiltrar_DropDownItemClicked read back.
                btFiltrar.DropDownItems.Add(coluna.HeaderText.Replace("\n", " ")).Tag = coluna.DataPropertyName;
            }
        }

        /// <summary>
        /// Trata teclas de atalho na view
        /// </summary>
        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            // F2, F3 and F5 call the button handlers directly. F6 and F7 reach the export menu
            // items through their ShortcutKeys; KeyPreview lets the form see keys first.
            switch (e.KeyCode)
            {
                case Keys.F2:
                    btAlterar_Click(btAlterar, e);
                    break;

                case Keys.F3:
                    btConfirmarEntrega_Click(btAlterar, e);
                    break;

                case Keys.F5:
                    btAtualizar_Click(btAtualizar, null);
                    break;
            }
        }


        /*
         * TOOLBAR
         */

        private void btAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                // Stores the top visible row so the grid can be scrolled back to it after the view
                // model's edit. Any exception from this block is discarded without a message.
                int rolagemDoGrid = grid.FirstDisplayedScrollingRowIndex;

                viewModel.AlteraNota(DataGridFacilities.SelectedIndexes(grid));

                grid.FirstDisplayedScrollingRowIndex = rolagemDoGrid;
            }
            catch { }
        }

        private void btAtualizar_Click(object sender, EventArgs e)
        {
            // Layout is suspended while the shared caches reload and the view model refreshes,
            // then resumed once at the end.
            grid.SuspendLayout();

            Cache.Atualiza(new List<CacheBase>()
            {
                Cache.EmpresaCache,
                Cache.UnidadeDeMedidaCache,
                Cache.ItemDeEstoqueCache,
                Cache.AnoAgricolaCache,
                Cache.UnidadeDeNegocioCache,
                Cache.LocalDeArmazenagemCache
            });

            // Clears these three CacheLocal entries after the shared caches are updated.
            CacheLocal.FaturasPadrao = null;
            CacheLocal.NaturezasDeOperacoes = null;
            CacheLocal.InscricoesEstaduais = null;

            viewModel.Atualiza();

            grid.ResumeLayout();
        }

        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Every column is NotSortable in the designer, so ordering by header click happens
            // only through the view model, keyed by the column's DataPropertyName.
            string propriedade = grid.Columns[e.ColumnIndex].DataPropertyName;
            viewModel.OrdenaConfirmacoes(propriedade);
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Double-clicking a cell runs the same edit as the Alterar button.
            btAlterar_Click(btAlterar, e);
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                // Draws the last row bold. For example, with 10 rows, row index 9 is bold.
                if (e.RowIndex == (grid.RowCount - 1))
                    e.CellStyle.Font = Fontes.Bold;

                // Header cells arrive with RowIndex -1. They get an empty ConfirmacaoVM instead of
                // indexing the collection, so they can still be given the block background;
                // EnableHeadersVisualStyles is false, so that colour shows.
                var confirmacaoVM = e.RowIndex < 0 ? new ConfirmacoesDeEntregaViewModel.ConfirmacaoVM() : viewModel.Confirmacoes[e.RowIndex];

                // Background colour groups the columns into blocks. Identification and
                // confirmation columns are AliceBlue; exit quantity/value columns and both
                // difference columns are FloralWhite.
                switch (grid.Columns[e.ColumnIndex].DataPropertyName)
                {
                    //Colunas do bloco da saída
                    case "DataDeSaida":
                    case "NumeroNotaFiscal":
                    case "NomeDaEmpresa":
                    case "NumeroDaInscricaoEstadual":
                    case "NomeDoCliente":
                    case "CnpjCpfDoCliente":
                    case "NumeroDoContrato":
                    case "NumeroDoContratoDoCliente":
                    case "SerieNotaFiscal":
                    case "IdFatura":
                    case "NomeDaNaturezaDaOperacao":
                    case "NomeDoItemDeEstoque":
                    case "AbreviaturaDaUnidadeDeMedida":
                    case "CriterioPesoEClassificacao":
                    case "NomeDoLocalDeArmazenagem":
                    case "PlacaDoVeiculo":
                        e.CellStyle.BackColor = Color.AliceBlue;
                        break;

                    case "QuantidadeDescontosSaida":
                    case "QuantidadeBrutaSaida":
                    case "QuantidadeLiquidaSaida":
                    case "ValorLiquidoSaida":
                    case "PrecoUnitarioSaida":
                        e.CellStyle.BackColor = Color.FloralWhite;
                        break;

                    //Colunas do bloco da confirmação
                    case "DataDaConfirmacaoDeEntrega":
                    case "QuantidadeBrutaConfirmada":
                    case "QuantidadeDescontosConfirmada":
                    case "QuantidadeLiquidaConfirmada":
                    case "PrecoUnitarioConfirmado":
                    case "ValorLiquidoConfirmado":
                    case "IsDispensaConfirmacao":
                        e.CellStyle.BackColor = Color.AliceBlue;
                        break;

                    //Colunas do bloco das diferenças
                    case "DiferencaQuantidade":
                        e.CellStyle.BackColor = Color.FloralWhite;
                        // Header cells keep the default text colour. Data cells take the
                        // difference colour that the row's view model computes.
                        if (e.RowIndex < 0) break;
                        e.CellStyle.ForeColor = confirmacaoVM.CorDiferencaQuantidade;
                        break;

                    case "DiferencaValor":
                        e.CellStyle.BackColor = Color.FloralWhite;
                        if (e.RowIndex >= 0)
                            e.CellStyle.ForeColor = confirmacaoVM.CorDiferencaValor;
                        break;
                }
            }
            catch { }
        }

        #region filtros
        private void btFiltrar_DropDownOpening(object sender, EventArgs e)
        {
            // Marks each drop-down item with the first imageList image ("filter.png") when the
            // view model reports an active filter on that item's property. Otherwise the image is
            // cleared.
            foreach (ToolStripItem item in btFiltrar.DropDownItems)
                item.Image = viewModel.FiltroAtivado(item.Tag as string) ? imageList.Images[0] : null;
        }

        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            string coluna = e.ClickedItem.Tag as string;
            // The Tag is the DataPropertyName set in view_Load.
            viewModel.FiltraConfirmacoesComAutoFiltro(coluna);
        }
        #endregion

        private void btConfirmarEntrega_Click(object sender, EventArgs e)
        {
            viewModel.ConfirmaEntrega(DataGridFacilities.SelectedIndexes(grid));
        }

        private void btGerarFatura_Click(object sender, EventArgs e)
        {
            viewModel.GeraFatura(DataGridFacilities.SelectedIndexes(grid));
        }

        /// <summary>
        /// Trata eventos de pressionamento de teclas para setas para redirecionar a seleção nos resultados do grid.
        /// </summary>
        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            // With an empty grid, arrow keys stay in the text box.
            if (grid.RowCount == 0) return;

            switch (e.KeyCode)
            {
                case Keys.Up:
                    grid.Focus();
                    // Focus moves to the grid and the arrow key is re-sent, so the grid's
                    // selection moves one row up or down. Handled stays false, so the text box
                    // still processes the key.
                    SendKeys.Send("{UP}");
                    break;
                case Keys.Down:
                    grid.Focus();
                    SendKeys.Send("{DOWN}");
                    break;
            }

            e.Handled = false;
        }

        /// <summary>
        /// Inicia temporizador para buscar os resultados no modelo de visão.
        /// </summary>
        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Restarting on every change means the search runs only once typing pauses for the
            // timer interval. For example, keys at 0 ms and 500 ms give a single search at 1200
            // ms.
            timer.Stop();
            timer.Start();
        }

        /// <summary>
        /// Realiza a busca no modelo de visão.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so one pause produces one tick. Passing the text to TextoParaBusca
                // is what starts the view model's search.
                timer.Stop();
                showWaitCursor();

                viewModel.TextoParaBusca = tbLocalizar.Text;
            }
            catch (Exception erro)
            {
                showMessage(erro);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void filtroDePeriodo_TextClick(object sender, EventArgs e)
        {
            viewModel.SelecionaPeriodo();
        }

        private void filtroDeEmpresas_CloseIconClick(object sender, EventArgs e)
        {
            // Turning the flag off hides the chip through its Visible binding.
            viewModel.IsFiltrarEmpresas = false;
        }

        private void filtroDeEmpresas_TextClick(object sender, EventArgs e)
        {
            viewModel.SelecionaEmpresas();
        }

        private void btAplicarFiltro_Click(object sender, EventArgs e)
        {
            viewModel.AplicaFiltro();
        }

        private void btCancelarFiltro_Click(object sender, EventArgs e)
        {
            viewModel.CancelaFiltro();
        }

        private void btAdicionarFiltro_Click(object sender, EventArgs e)
        {
            var btAdicionarFiltro = (Button)sender;

            // Opens the filter menu just below the button's bottom-left corner. The point (0,
            // Height), e.g. (0, 22), is converted to screen coordinates.
            Point posicao = new Point(0, btAdicionarFiltro.Height);
            posicao = btAdicionarFiltro.PointToScreen(posicao);

            mnFiltros.Show(posicao);
        }

        private void mnFiltros_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Menu items are matched by reference to the designer fields.
            if (e.ClickedItem == miPeriodo)
                viewModel.SelecionaPeriodo();

            else if (e.ClickedItem == miEmpresas)
                viewModel.SelecionaEmpresas();

            else if (e.ClickedItem == miInscricoesEstaduais)
                viewModel.SelecionaInscricoesEstaduais();

            else if (e.ClickedItem == miClientes)
                viewModel.SelecionaClientes();
        }

        private void filtroDeInscricoesEstaduais_CloseIconClick(object sender, EventArgs e)
        {
            viewModel.IsFiltrarInscricoesEstaduais = false;
        }

        private void filtroDeInscricoesEstaduais_TextClick(object sender, EventArgs e)
        {
            viewModel.SelecionaInscricoesEstaduais();
        }

        private void filtroDeClientes_CloseIconClick(object sender, EventArgs e)
        {
            viewModel.IsFiltrarClientes = false;
        }

        private void filtroDeClientes_TextClick(object sender, EventArgs e)
        {
            viewModel.SelecionaClientes();
        }

        private void miExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();
                // Exports the grid as shown, passing the application name and this window's title.
                ExcelUtility.XlsViewer.View(grid, Presentation.Infra.Context.Context.NomeDoAplicativo, Text);
            }
            catch (Exception erro)
            {
                showMessage(erro);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void miExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();
                // Same export path for PDF. Errors are reported and the cursor is restored in all
                // cases.
                exportToPdf(grid, Text, null, Presentation.Infra.Context.Context.NomeDoAplicativo, true);
            }
            catch (Exception erro)
            {
                showMessage(erro);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void miDispensarConfirmacao_Click(object sender, EventArgs e)
        {
            viewModel.DispensaConfirmacaoDeEntrega(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miConsultarLog_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaHistoricoDaNota(DataGridFacilities.SelectedIndexes(grid));
        }

        private void miSelecionarColunas_Click(object sender, EventArgs e)
        {
            // Refreshes the grid only when the column dialog returns OK.
            FSelecionaColunas janela = new FSelecionaColunas(GetType().Name, grid.Columns);

            if (janela.ShowDialog() != DialogResult.OK)
                return;

            grid.Refresh();
        }
        #endregion
        #endregion
    }
}
