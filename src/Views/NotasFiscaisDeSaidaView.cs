/*
 * Shows outbound invoices in a grid and hands nearly every user action to a
 * NotasFiscaisDeSaidaViewModel, which the constructor builds with the form itself as its
 * INotasFiscaisDeSaidaView. The view model calls back into the dialog methods here, which return
 * true only on OK and null or false on cancel. On Load the form binds the grid and the filter
 * buttons to the view model, applies permissions, removes columns, applies saved column
 * preferences, and builds the Filtrar drop-down from the columns that remain. Every
 * SelectionChanged pushes the selected row indexes to the view model, and most menu handlers also
 * pass grid.SelectedIndexes() directly. Search text goes through the timer, so a search runs only
 * after typing pauses.
 */
using Constants.VO;
using DataTransfer.DTO;
using Facilities.classes;
using Facilities.Caches;
using GRBase.cadastro.Views;
using GRBase.email;
using GRBase.faturamento.Views;
using GRBase.generico;
using GRBase.selecao;
using GRBase.Views;
using GRCompras.Views;
using GRPecuaria.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using Presentation.Infra.Context;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Interop;
using Infra.TypeExtension;
using ExcelUtility;
using GarraNo.Properties;
using static GarraNo.ViewModels.NotasFiscaisDeSaidaViewModel;

namespace GarraNo.Views
{
    public partial class NotasFiscaisDeSaidaView : GenericFormChild, INotasFiscaisDeSaidaView
    {
        /// <summary>
        /// The single view model for this form, holding the notes, the filter state and the
        /// permission flags that every handler below reads or calls.
        /// </summary>
        private readonly NotasFiscaisDeSaidaViewModel viewModel;

        public NotasFiscaisDeSaidaView()
        {
            InitializeComponent();

            // Built after InitializeComponent and given this form, so the view model can open the
            // modal dialogs below through the interface.
            viewModel = new NotasFiscaisDeSaidaViewModel(this);
        }

        public override void AtribuiDataSources()
        {
            // Replaces the designer's bindingSource as the grid's source; AutoGenerateColumns is
            // false, so only the designer columns appear, each filled through its
            // DataPropertyName.
            grid.DataSource = viewModel.Notas;
        }

        public override void AtribuiDataBindings()
        {
            // Bindings name view model properties by string, so renaming one of those properties
            // breaks only at run time, not at compile time.
            filtroDePeriodo.Text.DataBindings.Add("Text", viewModel, "DescricaoDoPeriodo");
            filtroDeEmpresas.Text.DataBindings.Add("Text", viewModel, "NomesDasEmpresas");
            filtroDeInscricoesEstaduais.Text.DataBindings.Add("Text", viewModel, "NomesDasInscricoesEstaduais");
            filtroDeClientes.Text.DataBindings.Add("Text", viewModel, "NomesDosClientes");
            // The Ok/Cancelar pair and the three removable filter buttons appear and disappear
            // through these bindings; the CloseIconClick handlers below only set the flag to false
            // and let the binding hide the button.
            panelBotoesDoFiltro.DataBindings.Add("Visible", viewModel, "IsBotoesDoFiltroVisiveis");
            filtroDeEmpresas.DataBindings.Add("Visible", viewModel, "IsFiltrarEmpresas");
            filtroDeInscricoesEstaduais.DataBindings.Add("Visible", viewModel, "IsFiltrarInscricoesEstaduais");
            filtroDeClientes.DataBindings.Add("Visible", viewModel, "IsFiltrarClientes");
        }

        /// <summary>
        /// Runs once from view_Load, so the flags are read a single time and later changes in the
        /// view model do not reach these items. Visible decides whether an item appears at all, and
        /// Enabled decides whether it can be used.
        /// </summary>
        public override void AtribuiPermissoes()
        {
            btIncluir.Visible = viewModel.IsInclusaoVisivel;
            btIncluirComOpcoes.Visible = viewModel.IsInclusaoComOpcoesVisivel;
            miConfirmar.Visible = viewModel.IsConfirmacaoDeEntregaHabilitada;
            miDispensar.Visible = viewModel.IsConfirmacaoDeEntregaHabilitada;
            btGerarFatura.Visible = viewModel.IsFaturamentoVisivel;
            miConsultarLancamentoContabilDaReceita.Visible = viewModel.IsConsultaDeLancamentosContabeisHabilitada;
            miConsultarLancamentoContabilDaBaixaDeEstoque.Visible = viewModel.IsConsultaDeLancamentosContabeisHabilitada;
            // The embarque direto entry has its own flag, while the other three accounting entries
            // share IsConsultaDeLancamentosContabeisHabilitada.
            miConsultarLancamentoContabilDoEmbarqueDireto.Visible = viewModel.IsConsultaDeLancamentoContabilDoEmbarqueDiretoHabilitada;
            miConsultarLancamentoContabilDoFrete.Visible = viewModel.IsConsultaDeLancamentosContabeisHabilitada;
            miIncluirMovimentoDeRebanho.Visible = viewModel.IsEdicaoDeMovimentoDeRebanhoVisivel;
            miAlterarMovimentoDeRebanho.Visible = viewModel.IsEdicaoDeMovimentoDeRebanhoVisivel;
            miVincularMovimentoDeRebanho.Visible = viewModel.IsEdicaoDeMovimentoDeRebanhoVisivel;
            miDesvincularMovimentoDeRebanho.Visible = viewModel.IsEdicaoDeMovimentoDeRebanhoVisivel;

            // miConsultarEventos reuses the NF-e issuing flag, so events can be browsed only where
            // transmission is allowed.
            miImportarXml.Enabled = viewModel.IsImportacaoHabilitada;
            btIncluir.Enabled = viewModel.IsInclusaoHabilitada;
            btIncluirComOpcoes.Enabled = viewModel.IsInclusaoComOpcoesHabilitada;
            btCopiar.Enabled = viewModel.IsCopiaHabilitada;
            btAlterar.Enabled = viewModel.IsAlteracaoHabilitada;
            miExcluir.Enabled = viewModel.IsExclusaoHabilitada;
            btGerarFatura.Enabled = viewModel.IsFaturamentoHabilitado;
            miTransmitirNFe.Enabled = viewModel.IsEmissaoDeNFeHabilitada;
            miCancelar.Enabled = viewModel.IsCancelamentoDeNFeHabilitado;
            miConsultarEventos.Enabled = viewModel.IsEmissaoDeNFeHabilitada;
            miEnviarPorEmail.Enabled = viewModel.IsEnvioPorEmailHabilitado;
            miAlterarParametrosDeEmail.Enabled = viewModel.IsAlteracaoDeParametrosDeEmailHabilitada;
            miLancarFrete.Enabled = viewModel.IsLancamentoDeConhecimentosDeTransporteHabilitado;
            miExcluirFrete.Enabled = viewModel.IsExclusaoDeConhecimentosDeTransporteHabilitado;
            miAnexarArquivos.Enabled = viewModel.IsAnexacaoDeArquivosHabilitada;
            miConsultarAnexos.Enabled = viewModel.IsConsultaDeAnexosHabilitada;
        }

        /// <summary>
        /// Removes columns rather than hiding them, so they also drop out of the Filtrar menu, the
        /// column selector and the exports, which all read grid.Columns. Columns.Remove by name
        /// throws when the column is absent, so a second call would fail once the columns are gone.
        /// </summary>
        public void AtribuiVisibilidadeDasColunas()
        {
            if (!viewModel.IsPedidosVisiveis)
            {
                grid.Columns.Remove("NumeroDoPedido");
            }

            if (!viewModel.IsDataDeCarregamentoVisivel)
            {
                grid.Columns.Remove("DataDeCarregamento");
            }

            if (!viewModel.IsVerticalAgricola)
            {
                grid.Columns.Remove("NomeDoTipo");
                grid.Columns.Remove("DataDaConfirmacaoDeEntrega");
                grid.Columns.Remove("ValorLiquidoConfirmado");
                grid.Columns.Remove("TextoDispensaConfirmacao");
                grid.Columns.Remove("AnoAgricola");
                grid.Columns.Remove("NumerosDosContratos");
            }
        }

        public bool ApresentaNota(NotaFiscalDeSaidaDTO nota, bool isModoConsulta)
        {
            NotaFiscalDeSaidaView notaFiscalDeSaidaView = new NotaFiscalDeSaidaView(nota, isModoConsulta);
            // True only when the note dialog closes with OK; any other close counts as not saved.
            return notaFiscalDeSaidaView.ShowDialog() == DialogResult.OK;
        }

        public bool ApresentaFatura(FaturaDTO faturaDTO, bool isModoConsulta)
        {
            Form fatura = new FaturaView(faturaDTO, isModoConsulta);
            fatura.ShowDialog();

            return fatura.DialogResult == DialogResult.OK;
        }

        /// <summary>
        /// The dialog is a WPF window, so WindowInteropHelper makes this WinForms form its owner to
        /// keep it modal and on top. Its DialogResult is a nullable bool, and a window closed
        /// without a result gives false.
        /// </summary>
        public bool EditaConfirmacaoEntrega(ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta)
        {
            System.Windows.Window view = new ConfirmacaoDeEntregaView(confirmacao, isModoConsulta);
            new WindowInteropHelper(view).Owner = Handle;
            view.ShowDialog();

            return view.DialogResult.GetValueOrDefault();
        }

        public UnidadeDeMedidaDTO SelecionaUnidade(List<UnidadeDeMedidaDTO> unidades)
        {
            FSelecionaUnidadeDeMedida fSelecionaUnidadeDeMedida = new FSelecionaUnidadeDeMedida(unidades);
            fSelecionaUnidadeDeMedida.ShowDialog();

            // Only an explicit Cancel returns null; any other result returns UnidadeSelecionada,
            // unlike the other selectors here, which require OK.
            if (fSelecionaUnidadeDeMedida.DialogResult == DialogResult.Cancel)
            {
                return null;
            }

            return fSelecionaUnidadeDeMedida.UnidadeSelecionada;
        }

        public bool EditaCliente(ClienteFornecedorDTO cliente)
        {
            Form clienteView = new ClienteFornecedorView(cliente, false);
            clienteView.ShowDialog();

            return clienteView.DialogResult == DialogResult.OK;
        }

        public string ExibeMensagemDeUnidadeNaoCadastrada(string mensagem)
        {
            // This local btIncluir hides the toolbar field of the same name inside this method; it
            // is also passed as the default button of FMensagem.
            var btIncluir = new Button { Text = "Incluir no cadastro...", AutoSize = true, DialogResult = DialogResult.OK };
            var btUtilizarUnidade = new Button { Text = "Utilizar outra já cadastrada...", AutoSize = true, DialogResult = DialogResult.No };
            var btCancelar = new Button { Text = "Cancelar", AutoSize = true, DialogResult = DialogResult.Cancel };

            var botoes = new List<Button> { btIncluir, btUtilizarUnidade, btCancelar };

            Form mensagemView = new FMensagem(mensagem, botoes, btIncluir);
            mensagemView.ShowDialog();

            // The returned strings are what callers compare against. Closing the window or any
            // result other than OK or No falls to "Cancelar".
            switch (mensagemView.DialogResult)
            {
                case DialogResult.OK:
                    return "Incluir no cadastro";
                case DialogResult.No:
                    return "Utilizar unidade já cadastrada";
                case DialogResult.Cancel:
                default:
                    return "Cancelar";
            }
        }

        public MovimentosDeRebanhoDTO.Movimento SelecionaMovimentoDeRebanho(List<MovimentosDeRebanhoDTO.Movimento> movimentos)
        {
            SelecionaMovimentoDeRebanhoView view = new SelecionaMovimentoDeRebanhoView(movimentos);

            view.ShowDialog();

            // Null unless OK, so closing the window counts as no selection.
            if (view.DialogResult != DialogResult.OK)
            {
                return null;
            }

            return view.MovimentoSelecionado;
        }

        public bool EditaMovimentoDeRebanho(MovimentoDeRebanhoDTO movimento, bool isModoConsulta)
        {
            Form view = new MovimentoDeRebanhoView(movimento, isModoConsulta);
            view.ShowDialog();

            return view.DialogResult == DialogResult.OK;
        }

        public string SelecionaPastaParaExportacao()
        {
            // Null on cancel; otherwise the folder the user picked.
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
            {
                return null;
            }

            return folderBrowserDialog.SelectedPath;
        }

        public string EditaJustificativaDeCancelamentoDeNFe()
        {
            JustificativaDeCancelamentoDeNFeView justificativaDeCancelamentoDeNFeView = new JustificativaDeCancelamentoDeNFeView();
            justificativaDeCancelamentoDeNFeView.ShowDialog();

            // Null, not an empty string, signals a cancelled justification, so callers can tell
            // cancel apart from blank text.
            if (justificativaDeCancelamentoDeNFeView.DialogResult != DialogResult.OK)
            {
                return null;
            }

            return justificativaDeCancelamentoDeNFeView.Justificativa;
        }

        public string EditaTextoDeCartaDeCorrecaoDeNFe()
        {
            TextoDeCartaDeCorrecaoDeNFeView textoDeCartaDeCorrecaoDeNFeView = new TextoDeCartaDeCorrecaoDeNFeView();
            textoDeCartaDeCorrecaoDeNFeView.ShowDialog();

            // Same rule as the cancellation justification: null means the user did not confirm.
            if (textoDeCartaDeCorrecaoDeNFeView.DialogResult != DialogResult.OK)
            {
                return null;
            }

            return textoDeCartaDeCorrecaoDeNFeView.Texto;
        }

        public void ConsultaEventos(NotaFiscalDeSaidaDTO nota)
        {
            EventosDeNotaFiscalDeSaidaView eventosDeNotaDeSaidaView = new EventosDeNotaFiscalDeSaidaView(nota);
            eventosDeNotaDeSaidaView.ShowDialog();
        }

        public bool EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis)
        {
            ModeloDeEmailView modeloDeEmail = new ModeloDeEmailView(contasDeEmail, modelo, variaveis);
            modeloDeEmail.ShowDialog();

            // The result is read before Dispose, because a form shown with ShowDialog is not
            // disposed on close and its state must be captured first.
            bool OK = modeloDeEmail.DialogResult == DialogResult.OK;
            modeloDeEmail.Dispose();

            return OK;
        }

        public bool EditaConhecimentoDeTransporte(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta)
        {
            ConhecimentoDeTransporteView view = new ConhecimentoDeTransporteView(conhecimento, isEmbutido, isModoConsulta);
            // CenterParent places the dialog over this form; the result is captured before Dispose
            // in the same way as EditaModeloDeEmail.
            view.StartPosition = FormStartPosition.CenterParent;
            view.ShowDialog();

            bool OK = view.DialogResult == DialogResult.OK;
            view.Dispose();

            return OK;
        }

        public bool EditaJustificativa(JustificativaDTO justificativa)
        {
            System.Windows.Window view = new JustificativaView(justificativa);
            new WindowInteropHelper(view).Owner = Handle;
            view.ShowDialog();

            // WPF dialog like EditaConfirmacaoEntrega; a null DialogResult counts as false.
            return view.DialogResult.GetValueOrDefault();
        }

        public bool SelecionaNotaDeCompra(out NotaFiscalDeCompraDTO nota)
        {
            // The selector opens on purchase notes from the last 30 days up to now. Example: run
            // on the 31st of a month, it starts on the 1st.
            SelecaoDeNotaFiscalDeCompraView view = new SelecaoDeNotaFiscalDeCompraView(DateTime.Now.AddDays(-30), DateTime.Now);
            new WindowInteropHelper(view).Owner = Handle;
            bool dialogResult = view.ShowDialog().GetValueOrDefault();

            // The out value is null whenever the dialog was not confirmed, so callers can check
            // either the return value or the note.
            nota = dialogResult ? view.NotaSelecionada : null;

            return dialogResult;
        }

        #region "Eventos"

        private void view_Load(object sender, EventArgs e)
        {
            // Order matters: sources and bindings first, then permissions, then column removal, so
            // that preferences and the filter menu below see only the columns that remain.
            AtribuiDataSources();
            AtribuiDataBindings();
            AtribuiPermissoes();
            AtribuiVisibilidadeDasColunas();

            // The period filter keeps no close icon, so it can be changed but never removed.
            filtroDePeriodo.CloseIcon.Visible = false;

            // Saved column preferences are keyed by the form's type name, the same key
            // miSelecionarColunas_Click passes to FSelecionaColunas.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
            DataGridFacilities.WrapColumnHeaders(grid);

            foreach (DataGridViewColumn column in grid.Columns)
            {
                // One Filtrar entry per remaining column, hidden ones included. Line breaks in
                // header text become spaces in the caption, and the Tag carries the
                // DataPropertyName that the filter handlers use as the key.
                btFiltrar.DropDownItems.Add(column.HeaderText.Replace("\n", " ")).Tag = column.DataPropertyName;
            }
        }

        /// <summary>
        /// KeyPreview is set on the form, so these shortcuts fire even while the grid or the search
        /// box has focus.
        /// </summary>
        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    // Plain Insert prefers simple inclusion and falls back to the note-and-invoice
                    // option; Ctrl+Insert works only when the options button is shown. Ctrl+Insert
                    // with only simple inclusion visible does nothing.
                    if (!e.Control && viewModel.IsInclusaoVisivel)
                    {
                        btIncluir_Click(btIncluir, e);
                    }
                    else if (!e.Control && viewModel.IsInclusaoComOpcoesVisivel)
                    {
                        mnIncluirNotaFiscalFatura_Click(mnIncluirNotaFiscalFatura, null);
                    }
                    else if (e.Control && viewModel.IsInclusaoComOpcoesVisivel)
                    {
                        mnIncluirNotaFiscal_Click(mnIncluirNotaFiscal, null);
                    }
                    break;
                case Keys.F2:
                    if (viewModel.IsAlteracaoHabilitada)
                    {
                        btAlterar_Click(btAlterar, e);
                    }
                    break;
                case Keys.F5:
                    // F5 always refreshes, with no permission check.
                    btAtualizar_Click(btAtualizar, null);
                    break;
            }
        }

        /// <summary>
        /// After a successful insert, selects the row just above the last one, which
        /// grid_CellPainting draws bold. Example: 10 notes plus the bold row make 11 rows, and
        /// index 9 is selected.
        /// </summary>
        private void btIncluir_Click(object sender, EventArgs e)
        {
            if (viewModel.IncluiNota(TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura))
            {
                grid.SelectRow(grid.RowCount - 2);
            }
        }

        private void mnIncluirNotaFiscalFatura_Click(object sender, EventArgs e)
        {
            if (!viewModel.IncluiNota(TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura))
                return;
            grid.SelectRow(grid.RowCount - 2);
        }

        private void mnIncluirNotaFiscal_Click(object sender, EventArgs e)
        {
            if (!viewModel.IncluiNota(TipoDeNotaFiscalDeSaidaVO.NotaFiscal))
                return;
            grid.SelectRow(grid.RowCount - 2);
        }

        /// <summary>
        /// Keeps the scroll position so the grid does not jump after editing. Any exception,
        /// including from restoring an index that no longer exists, is discarded silently.
        /// </summary>
        private void btAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                int primeiroIndex = grid.FirstDisplayedScrollingRowIndex;

                viewModel.AlteraNota();

                grid.FirstDisplayedScrollingRowIndex = primeiroIndex;
            }
            catch { }
        }

        private void btCopiar_Click(object sender, EventArgs e)
        {
            if (viewModel.CopiaNota())
            {
                grid.SelectRow(grid.RowCount - 2);
            }
        }

        /// <summary>
        /// Layout is suspended while six shared caches are refreshed and three CacheLocal lists are
        /// cleared, all before the view model reloads the notes.
        /// </summary>
        private void btAtualizar_Click(object sender, EventArgs e)
        {
            grid.SuspendLayout();

            Cache.Atualiza(new List<CacheBase>
            {
                Cache.EmpresaCache,
                Cache.UnidadeDeMedidaCache,
                Cache.ItemDeEstoqueCache,
                Cache.AnoAgricolaCache,
                Cache.UnidadeDeNegocioCache,
                Cache.LocalDeArmazenagemCache
            });

            CacheLocal.FaturasPadrao = null;
            CacheLocal.NaturezasDeOperacoes = null;
            CacheLocal.InscricoesEstaduais = null;
            viewModel.Atualiza();

            grid.ResumeLayout();
        }

        /// <summary>
        /// Columns are NotSortable, so sorting goes through the view model by the clicked column's
        /// DataPropertyName.
        /// </summary>
        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            var propertyName = grid.Columns[e.ColumnIndex].DataPropertyName;

            viewModel.OrdenaNotas(propertyName);
        }

        /// <summary>
        /// Double-click edits when the Alterar button is enabled; otherwise it opens the note
        /// read-only through miConsultar.
        /// </summary>
        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (btAlterar.Enabled)
            {
                btAlterar_Click(btAlterar, e);
            }
            else
            {
                miConsultar_Click(miConsultar, e);
            }
        }

        /// <summary>
        /// Styles only text, through e.CellStyle. The last row is bold. Otherwise Cancelada is
        /// silver, Rejeitada is red, and a note with no status whose series converts to 920 through
        /// 960 is firebrick; for example, series "930" with no status paints firebrick. Any
        /// exception is discarded so painting falls back to the default style.
        /// </summary>
        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.RowIndex == grid.RowCount - 1)
                {
                    e.CellStyle.Font = Fontes.Bold;
                    return;
                }

                var nota = viewModel.Notas[e.RowIndex];
                switch (nota.SituacaoNFe)
                {
                    case "Cancelada":
                        e.CellStyle.ForeColor = Color.Silver;
                        break;
                    case "Rejeitada":
                        e.CellStyle.ForeColor = Color.Red;
                        break;
                    case null:
                        if (nota.SerieNotaFiscal.ToInt() >= 920 && nota.SerieNotaFiscal.ToInt() <= 960)
                        {
                            e.CellStyle.ForeColor = Color.Firebrick;
                        }
                        break;
                }
            }
            catch { }
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the view model's selection current for actions that take no indexes, such as
            // AlteraNota, ConsultaNota and ConfirmaEntrega.
            viewModel.IndicesDasNotasSelecionadas = grid.SelectedIndexes();
        }

        private void grid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // Header rows and the row-header column arrive with negative indexes and are ignored.
            if (e.RowIndex < 0)
                return;

            if (e.ColumnIndex < 0)
                return;

            // Only the averbação link column reacts; the row comes from CurrentCell, not from
            // e.RowIndex.
            if (grid.Columns[e.ColumnIndex].DataPropertyName != "NumeroDoProtocoloDeAverbacao")
                return;

            viewModel.VisualizaAverbacao(grid.CurrentCell.RowIndex);
        }

        private void btFiltrar_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in btFiltrar.DropDownItems)
            {
                // Items whose column has an active filter get the first imageList image; all
                // others have their image cleared each time the menu opens.
                item.Image = viewModel.FiltroAtivado(item.Tag as string) ? imageList.Images[0] : null;
            }
        }

        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // The Tag set in view_Load holds the column's DataPropertyName, which the view model
            // uses to filter.
            var propertyName = e.ClickedItem.Tag as string;
            viewModel.FiltraNotasComAutoFiltro(propertyName);
        }

        private void btGerarFatura_Click(object sender, EventArgs e)
        {
            viewModel.GeraFatura();
        }

        private void btConfirmarEntrega_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Up and Down move the grid selection while typing by focusing the grid and resending the
        /// key. An empty grid is skipped.
        /// </summary>
        private void tbLocalizar_KeyDown(object sender, KeyEventArgs e)
        {
            if (grid.RowCount == 0)
            {
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Up:
                    grid.Focus();
                    SendKeys.Send("{UP}");
                    break;
                case Keys.Down:
                    grid.Focus();
                    SendKeys.Send("{DOWN}");
                    break;
            }

            e.Handled = false;
        }

        private void tbLocalizar_TextChanged(object sender, EventArgs e)
        {
            // Restarting the 700 ms timer on each keystroke debounces the search. Typing "abc"
            // quickly produces a single search after the last key.
            timer.Stop();
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so each typing pause produces only one search, even if the search
                // itself is slow.
                timer.Stop();
                showWaitCursor();

                // Assigning TextoParaBusca is the only step taken here; errors are shown to the
                // user, and the cursor is always restored.
                viewModel.TextoParaBusca = tbLocalizar.Text;
            }
            catch (Exception exception)
            {
                showMessage(exception);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        #region "Botões do Filtro"

        private void filtroDePeriodo_TextClick(object sender, EventArgs e)
        {
            // Clicking a filter's text reopens its selector; the same selectors are reachable from
            // the mnFiltros menu.
            viewModel.SelecionaPeriodo();
        }

        private void filtroDeEmpresas_CloseIconClick(object sender, EventArgs e)
        {
            // Hides the empresas filter through the IsFiltrarEmpresas binding.
            viewModel.IsFiltrarEmpresas = false;
        }

        private void filtroDeEmpresas_TextClick(object sender, EventArgs e)
        {
            viewModel.SelecionaEmpresas();
        }

        private void btAplicarFiltro_Click(object sender, EventArgs e)
        {
            // Ok and Cancelar appear only while IsBotoesDoFiltroVisiveis is true; they apply or
            // discard the pending filter selections.
            viewModel.AplicaFiltro();
        }

        private void btCancelarFiltro_Click(object sender, EventArgs e)
        {
            viewModel.CancelaFiltro();
        }

        private void btAdicionarFiltro_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            // The menu opens directly below the button: the point (0, Height) is converted to
            // screen coordinates. Example: a 22-pixel button opens it 22 pixels under its top-left
            // corner.
            var pointToScreen = new Point(0, button.Height);
            pointToScreen = button.PointToScreen(pointToScreen);

            mnFiltros.Show(pointToScreen);
        }

        /// <summary>
        /// Menu items are matched by reference and map to the same selectors as the filter buttons;
        /// an unmatched item does nothing.
        /// </summary>
        private void mnFiltros_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem == miPeriodo)
            {
                viewModel.SelecionaPeriodo();
            }
            else if (e.ClickedItem == miEmpresas)
            {
                viewModel.SelecionaEmpresas();
            }
            else if (e.ClickedItem == miInscricoesEstaduais)
            {
                viewModel.SelecionaInscricoesEstaduais();
            }
            else if (e.ClickedItem == miClientes)
            {
                viewModel.SelecionaClientes();
            }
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
        #endregion

        #region "ExportarTabela"
        private void miExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
                showWaitCursor();
                // Exports the grid as it stands, so removed columns never appear in the file.
                XlsViewer.View(grid, true);
            }
            catch (Exception exception)
            {
                showMessage(exception);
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
                // The form title and the application name from Context are passed to the PDF
                // export.
                exportToPdf(grid, Text, null, Context.NomeDoAplicativo,true);
            }
            catch (Exception exception)
            {
                showMessage(exception);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void miSelecionarColunas_Click(object sender, EventArgs e)
        {
            var view = new FSelecionaColunas(GetType().Name, grid.Columns);

            if (view.ShowDialog() != DialogResult.OK)
                return;

            // The grid is repainted only when the user confirms the column selection.
            grid.Refresh();
        }
        #endregion

        #region "Outras Ações"
        private void miConsultarLog_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaHistoricoDaNota();
        }

        private void miExcluir_Click(object sender, EventArgs e)
        {
            viewModel.ExcluiNota();
        }

        private void miConsultarLancamentoContabilDaReceita_Click(object sender, EventArgs e)
        {
            // The three accounting queries differ only in the label string passed, which must
            // match what the view model expects.
            viewModel.ConsultaLancamentoContabilDaNota("Nota Fiscal de Saída");
        }

        private void miConsultarLancamentoContabilDaBaixaDeEstoque_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaLancamentoContabilDaNota("Baixa de Estoque NF Saída");
        }

        private void miConsultarLancamentoContabilDoEmbarqueDireto_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaLancamentoContabilDaNota("Embarque Direto NF Saída");
        }

        private void miConsultarLancamentoContabilDoFrete_Click(object sender, EventArgs e)
        {
            // Freight and the actions below pass the grid's current selection explicitly instead
            // of relying on the stored indexes.
            viewModel.ConsultaLancamentoContabilDoFrete(grid.SelectedIndexes());
        }

        private void miAnexarArquivos_Click(object sender, EventArgs e)
        {
            viewModel.AnexaArquivos(grid.SelectedIndexes());
        }

        private void miConsultarAnexos_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaAnexos(grid.SelectedIndexes());
        }

        private void miAlterarParametrosDeEmail_Click(object sender, EventArgs e)
        {
            viewModel.AlteraParametrosDeEmail();
        }

        private void miIncluirMovimentoDeRebanho_Click(object sender, EventArgs e)
        {
            viewModel.IncluiMovimentoDeRebanho(grid.SelectedIndexes());
        }

        private void miAlterarMovimentoDeRebanho_Click(object sender, EventArgs e)
        {
            viewModel.AlteraMovimentoDeRebanho(grid.SelectedIndexes());
        }

        private void miVincularMovimentoDeRebanho_Click(object sender, EventArgs e)
        {
            viewModel.VinculaMovimentoDeRebanho(grid.SelectedIndexes());
        }

        private void miDesvincularMovimentoDeRebanho_Click(object sender, EventArgs e)
        {
            viewModel.DesvinculaMovimentoDeRebanho(grid.SelectedIndexes());
        }

        private void miLancarFrete_Click(object sender, EventArgs e)
        {
            viewModel.LancaConhecimentoDeTransporte(grid.SelectedIndexes());
        }

        private void miExcluirFrete_Click(object sender, EventArgs e)
        {
            viewModel.ExcluiConhecimentoDeTransporte(grid.SelectedIndexes());
        }
        #endregion

        #region "Ações de NFe"
        private void miTransmitirNFe_Click(object sender, EventArgs e)
        {
            // Every NF-e action in this region acts on all selected rows, passed as indexes into
            // Notas.
            viewModel.TransmiteNFe(grid.SelectedIndexes());
        }

        private void miEmitirCartaDeCorreção_Click(object sender, EventArgs e)
        {
            viewModel.EmiteCartaDeCorrecao(grid.SelectedIndexes());
        }

        private void miExportarXml_Click(object sender, EventArgs e)
        {
            viewModel.BaixaArquivosXml(grid.SelectedIndexes());
        }

        private void miVisualizarDanfe_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaDanfe(grid.SelectedIndexes());
        }

        private void miVisualizarPreviewDanfe_Click(object sender, EventArgs e)
        {
            viewModel.ConsutaDanfePreview(grid.SelectedIndexes());
        }

        private void miConsultarEventos_Click(object sender, EventArgs e)
        {
            viewModel.ConsultaEventos(grid.SelectedIndexes());
        }

        private void miEnviarPorEmail_Click(object sender, EventArgs e)
        {
            viewModel.EnviaNotasPorEmail(grid.SelectedIndexes());
        }

        private void miCancelar_Click(object sender, EventArgs e)
        {
            viewModel.CancelaNFe(grid.SelectedIndexes());
        }
        #endregion

        private void miConsultar_Click(object sender, EventArgs e)
        {
            // Uses the selection stored by grid_SelectionChanged, not a fresh read from the grid.
            viewModel.ConsultaNota();
        }

        private void miConfirmar_Click(object sender, EventArgs e)
        {
            viewModel.ConfirmaEntrega();
        }

        private void miDispensar_Click(object sender, EventArgs e)
        {
            viewModel.DispensaConfirmacaoDeEntrega(grid.SelectedIndexes());
        }

        private void miImportarXml_Click(object sender, EventArgs e)
        {
            try
            {
                // A cancelled file dialog returns before any import; the filter admits only .xml
                // files, and errors are shown as a message.
                if (ofArquivo.ShowDialog() != DialogResult.OK)
                    return;

                string filename = ofArquivo.FileName;
                viewModel.ImportaNota(filename);
            }
            catch (Exception exc)
            {
                showMessage(exc);
            }
            finally
            {
                showDefaultCursor();
            }
        }

        private void mnIncluirNotaDeDevolucao_Click(object sender, EventArgs e)
        {
            // The designer creates this item hidden, and nothing in this form makes it visible.
            viewModel.EmiteNotaDeDevolucao();
        }
        #endregion
    }
}
