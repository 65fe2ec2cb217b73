/*
 * Lists the grain sales contracts of one agricultural year and lets the user create, edit, delete,
 * filter, export and attach documents to them. Contracts come from a REST call into filterManager,
 * whose FilteredData is bound to the grid, and calculaTotais then appends a synthetic totals row
 * with Id 0 as the last item. Most handlers read the selected row's bound Contrato and treat the
 * last grid row as that totals row, skipping or blanking it. The selected year lives in a login
 * preference exposed by IdAnoAgricola; changing it through the combo reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Constants;
using DataTransfer.DTO;
using Domain.selectable;
using ExcelUtility;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.selecao;
using GRBase.servicos;
using GarraNo.Properties;
using GarraNo.Views;
using Presentation.Infra.Context;
using Presentation.Infra.Images;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using static Constants.Constants;
using Contrato = DataTransfer.DTO.ContratosDeVendaDeGraosDTO.Contrato;

namespace GarraNo
{
    public partial class FContratosDeVendaDeGraos : GenericFormChild
    {        
        public FContratosDeVendaDeGraos()
        {
            // Only builds the designer controls; caches, bindings and data are set up later by
            // view_Load.
            InitializeComponent();
        }     

        /// <summary>
        /// Gates both the enabled state of the menu item and a second check inside
        /// mnGerarPrevisoes_Click.
        /// </summary>
        public bool IsInclusaoDePrevisoesPermitida => Login.PodeAcessar((int) Sessao.Processos.IncluirContasAReceber);

        #region Permissões
        /// <summary>
        /// Each toolbar button is enabled by its own permission code. The keyboard shortcuts in
        /// view_KeyDown test Enabled, so they follow the same rules.
        /// </summary>
        public override void AtribuiPermissoes()
        {            
            btIncluir.Enabled = Login.PodeAcessar(215);
            btAlterar.Enabled = Login.PodeAcessar(216);
            btExcluir.Enabled = Login.PodeAcessar(217);
            btListarFixacoes.Enabled = Login.PodeAcessar(218);
            btConsultarBalanco.Enabled = Login.PodeAcessar(374);
            mnGerarPrevisoes.Enabled = IsInclusaoDePrevisoesPermitida;
        }
        #endregion        
                
        #region Inicialização        
        private void inicializa()
        {
            try
            {
                // Refreshes the caches before anything reads them; the year combo below binds to
                // AnoAgricolaCache.
                Cache.Atualiza(new List<CacheBase>() { Cache.EmpresaCache, Cache.ItemDeEstoqueCache, Cache.AnoAgricolaCache, Cache.UnidadeDeNegocioCache});                

                AtribuiPermissoes();
                // Saved column preferences must be applied before the headers are wrapped, so
                // wrapping sees the final column set.
                PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, grid.Columns);
                DataGridFacilities.WrapColumnHeaders(grid);
                showWaitCursor();
                cbAnosAgricolas.DataSource = Cache.AnoAgricolaCache.AnosAgricolas;
                cbAnosAgricolas.DisplayMember = "AnoFormatado";
                cbAnosAgricolas.ValueMember = "Id";
                // Two-way binding of the combo's SelectedValue to IdAnoAgricola, updated on every
                // change, so picking a year runs the property setter, which stores the preference
                // and reloads the grid.
                cbAnosAgricolas.DataBindings.Add("SelectedValue", this, "IdAnoAgricola", true, DataSourceUpdateMode.OnPropertyChanged);

                foreach (DataGridViewColumn c in grid.Columns)
                {
                    // Adds one filter entry per grid column. Header line breaks become spaces, and
                    // the Tag keeps the DataPropertyName that filterManager uses to identify the
                    // column.
                    btFiltrar.DropDownItems.Add(c.HeaderText.Replace('\n', ' ')).Tag = c.DataPropertyName;
                }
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
        #endregion               

        #region Informações dos grids
        public int IdAnoAgricola
        {
            get
            {
                // Falls back to the first year in the cache list when no preference is stored, so
                // the cache must be filled and non-empty before the first read.
                return Login.GetPreferenciaAsInt("ID_ANO_AGRICOLA", Cache.AnoAgricolaCache.AnosAgricolas[0].Id);
            }
            set
            {
                // Skips the reload and notification when the binding pushes back the value already
                // stored.
                if (IdAnoAgricola == value)
                    return;
                Login.SetPreferencia("ID_ANO_AGRICOLA", value);
                carregaContratos();
                NotifyPropertyChanged();
            }
        }
        #endregion

        #region Carrega dados
        private void carregaContratos()
        {
            try
            {
                showWaitCursor();                
                // Fetches every contract of the selected year in one call; the response replaces
                // the data held by filterManager.
                var response = RestClient.Get<ContratosDeVendaDeGraosDTO>("VendasAPI/ContratosDeVendaDeGraos", IdAnoAgricola);
                filterManager.ReplaceOriginalData(response.Contratos);                
                grid.ClearSelection();                
                // Rebinding is needed because filterManager may hand out a new FilteredData list
                // after the data is replaced.
                grid.DataSource = filterManager.FilteredData;
                calculaTotais();
                // calculaTotais always adds the totals row, so at least one row exists here.
                grid.Rows[0].Selected = true;
                grid.Focus();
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

        /// <summary>
        /// Finds or creates the totals row (Id 0, labelled "TOTAIS" in the delivery-location
        /// column), then recomputes its sums from every row with Id greater than 0. Creating it
        /// only when missing lets this run after inserts, deletes and filtering without duplicating
        /// it.
        /// </summary>
        private void calculaTotais()
        {
            var totais = filterManager.FilteredData.Where(contrato => contrato.Id == 0).FirstOrDefault();
            if (totais == null)
            {
                totais = new Contrato() { Id = 0, LocalDeEntrega = "TOTAIS" };
                filterManager.FilteredData.Add(totais);
            }

            // Only real contracts are summed; the Id filter keeps the totals row from adding
            // itself in.
            var contratos = filterManager.FilteredData.Where(contrato => contrato.Id > 0).ToList();
            totais.VolumeNegociado = contratos.Sum(c => c.VolumeNegociado);            
            totais.VolumeEntregue = contratos.Sum(c => c.VolumeEntregue);            
            totais.VolumeEmTransito = contratos.Sum(c => c.VolumeEmTransito);
            totais.VolumeFaturado = contratos.Sum(c => c.VolumeFaturado);            
            totais.ValorAdiantamentos = contratos.Sum(c => c.ValorAdiantamentos);
            totais.ValorBrutoFaturado = contratos.Sum(c => c.ValorBrutoFaturado);
            totais.ValorPrincipalRecebido = contratos.Sum(c => c.ValorPrincipalRecebido);
            // A null ValorNegociado counts as 0. For example, values 1000, null and 500 give 1500.
            totais.ValorNegociadoParaResumo = contratos.Sum(c => c.ValorNegociado.GetValueOrDefault());            
            // Raises a change for the last index only, which assumes the totals row is still the
            // last item.
            filterManager.FilteredData.ResetItem(filterManager.FilteredData.Count - 1);            
        }

        /// <summary>
        /// Copies the edited DTO into the grid row object, so the grid shows the saved values
        /// without reloading.
        /// </summary>
        private void adapta(ContratoDeVendaDeGraosDTO contrato, Contrato item)
        {
            item.Criterio = contrato.Criterio;
            item.Custos = contrato.Custos;
            // Delivery dates ignore entries whose DataInicial is DateTime.MinValue. Example:
            // deliveries 01/03–15/03, MinValue–20/03 and 10/04–30/04 give a start of 01/03 and an
            // end of 30/04. With no valid entry both dates are null.
            item.DataDeEntregaInicial = contrato.Entregas.Any(e => e.DataInicial > DateTime.MinValue) ? contrato.Entregas.Where(e => e.DataInicial > DateTime.MinValue).Min(e => e.DataInicial) : (DateTime?)null;
            // The end date is the largest DataFinal among the same entries filtered by
            // DataInicial, so a delivery with an unset start never sets the end.
            item.DataDeEntregaFinal = contrato.Entregas.Any(e => e.DataInicial > DateTime.MinValue) ? contrato.Entregas.Where(e => e.DataInicial > DateTime.MinValue).Max(e => e.DataFinal) : (DateTime?)null;
            // Due dates come from the installments and skip any date equal to DateTime.MinValue.
            // With none left, both due dates are null.
            item.DataDeVencimentoInicial = contrato.Parcelas.Any(p => p.Data > DateTime.MinValue) ? contrato.Parcelas.Where(p => p.Data > DateTime.MinValue).Min(p => p.Data) : (DateTime?)null;
            item.DataDeVencimentoFinal = contrato.Parcelas.Any(p => p.Data > DateTime.MinValue) ? contrato.Parcelas.Where(p => p.Data > DateTime.MinValue).Max(p => p.Data) : (DateTime?)null;
            item.DataDoContrato = contrato.DataDoContrato;
            item.DispensaFatura = contrato.DispensaFatura;
            item.Id = contrato.Id;
            item.IdAnoAgricola = contrato.IdAnoAgricola;
            item.IdCliente = contrato.IdCliente;
            item.IdCorretor = contrato.IdCorretor;
            item.IdEmpresa = contrato.IdEmpresa;
            item.IdItemDeEstoque = contrato.IdItemDeEstoque;
            item.IdUnidadeDeNegocio = contrato.IdUnidadeDeNegocio;            
            item.LocalDeEntrega = contrato.LocalDeEntrega;
            item.NomeDaEmpresa = contrato.NomeDaEmpresa;
            item.NomeDoAnoAgricola = contrato.NomeDoAnoAgricola;
            item.NomeDoCliente = contrato.NomeDoCliente;
            item.NomeDoCorretor = contrato.NomeDoCorretor;
            item.NomeDoItemDeEstoque = contrato.NomeDoItemDeEstoque;
            item.NomeDoProduto = contrato.NomeDoProduto;
            item.Numero = contrato.Numero;
            item.NumeroDoContratoDoCliente = contrato.NumeroDoContratoDoCliente;
            item.Observacoes = contrato.Observacoes;
            item.PrecoDeVenda = contrato.PrecoDeVenda;
            item.ResponsabilidadeDoFrete = contrato.ResponsabilidadeDoFrete;
            item.Situacao = contrato.Situacao;
            item.TimeStamp = contrato.TimeStamp;
            item.Tipo = contrato.Tipo;
            item.VolumeNegociado = contrato.VolumeNegociado;            
        }
        #endregion

        #region Controle de teclas
        private void view_Load(object sender, EventArgs e)
        {
            try
            {
                inicializa();
                // Initialization must run first, because carregaContratos reads IdAnoAgricola,
                // which reads the cache that inicializa refreshes.
                carregaContratos();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void view_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Insert:
                    if (btIncluir.Enabled)
                        btIncluir_Click(btIncluir, e);
                    break;
                case Keys.F2:
                    if (btAlterar.Enabled)
                        btAlterar_Click(btAlterar, e);
                    break;
                case Keys.Delete:
                    // Delete acts only while the grid has focus, so the Delete key in other
                    // controls never removes a contract.
                    if (grid.Focused && btExcluir.Enabled)
                        btExcluir_Click(btExcluir, e);
                    break;
                case Keys.F5:
                    // F5 has no permission check; refreshing is always allowed.
                    btAtualizar_Click(btAtualizar, e);
                    break;
                case Keys.Escape:
                    Close();
                    break;
            }
        }
        #endregion

        #region ToolStrip Direita Superior
        private void btIncluir_Click(object sender, EventArgs e)
        {            
            try
            {                
                // The default company and year come from stored preferences. A stored 0 means
                // none, so the first active entry is used instead, and a null lookup leaves Id 0
                // and a null name.
                var IdEmpresa = Login.GetPreferenciaAsInt("ID_EMPRESA", 0);
                var empresa = IdEmpresa == 0 ? Cache.EmpresaCache.EmpresasAtivas.FirstOrDefault() : Cache.EmpresaCache.Consulta(IdEmpresa);
                var IdAnoAgricola = Login.GetPreferenciaAsInt("ID_ANO_AGRICOLA", 0);
                var anoAgricola = IdAnoAgricola == 0 ? Cache.AnoAgricolaCache.AnosAgricolasAtivos.FirstOrDefault() : Cache.AnoAgricolaCache.Consulta(IdAnoAgricola);

                var contrato = new ContratoDeVendaDeGraosDTO()
                {
                    DataDoContrato = DateTime.Today,
                    IdAnoAgricola = anoAgricola?.Id ?? 0,
                    IdEmpresa = empresa?.Id ?? 0,
                    NomeDaEmpresa = empresa?.RazaoSocial,
                    NomeDoAnoAgricola = anoAgricola?.AnoFormatado,
                    Entregas = new List<ContratoDeVendaDeGraosDTO.Entrega>(),
                    Parcelas = new List<ContratoDeVendaDeGraosDTO.Parcela>(),
                    ComprasVinculadas = new List<ContratoDeVendaDeGraosDTO.CompraVinculada>(),
                    Situacao = "Aguardando",
                    Tipo = TipoDeContratoDeVendaDeGraos.PrecoFixo
                };

                // The dialog edits this same DTO instance, and adapta reads it afterwards to build
                // the new grid row.
                var view = new ContratoDeVendaDeGraosView(contrato, false);
                if (view.ShowDialog() != DialogResult.OK)
                    return;

                Contrato item = new Contrato();
                adapta(contrato, item);
                // Inserts before the totals row. For example, with 5 contracts plus totals (6
                // rows) the new item goes to index 5 and the totals row moves to index 6.
                filterManager.Insert(grid.Rows.Count - 1, item);
                calculaTotais();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }        

        private void btAlterar_Click(object sender, EventArgs e)
        {
            try
            {
                // With nothing selected, SelectedRows[0] throws ArgumentOutOfRangeException, which
                // the catch below ignores.
                int i = grid.SelectedRows[0].Index;
                var item = grid.Rows[i].DataBoundItem as Contrato;
                // Loads the full contract from the service, since the grid row holds only summary
                // fields.
                var contrato = Vendas.ConsultaContrato(Login.SessionId, item.Id);
                var view = new ContratoDeVendaDeGraosView(contrato, false);
                if (view.ShowDialog() != DialogResult.OK)
                    return;
                // Updates the same object bound to the row, then refreshes the totals so the sums
                // match the edit.
                adapta(contrato, item);
                calculaTotais();
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void btExcluir_Click(object sender, EventArgs e)
        {
            try
            {
                int i = grid.SelectedRows[0].Index;                
                var contrato = grid.Rows[i].DataBoundItem as Contrato;
                // The index and item are read before the prompt, so an empty selection exits
                // through the ignored exception without asking.
                if (!Confirma("Confirma exclusão?"))
                    return;
                showWaitCursor();                
                Vendas.ExcluiContrato(Login.SessionId, contrato.Id);
                // Removes the item from the local list only after the service call returns, so a
                // failed delete keeps the row.
                filterManager.Remove(contrato);
                calculaTotais();
                // Reselects the same index, which now holds the next row or the totals row.
                DataGridFacilities.SelectRow(grid, i);
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }       
        #endregion

        #region Mais Ações
        private void mnExportarParaPdf_Click(object sender, EventArgs e)
        {
            try
            {
                exportToPdf(grid, Text, null, Context.NomeDoAplicativo, true);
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
        #endregion

        #region DataGridView
        private void grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                // Sorts by the clicked column's bound property. Errors are ignored, so a column
                // that cannot be sorted just leaves the order unchanged.
                SortGrid<Contrato>(grid, grid.Columns[e.ColumnIndex].DataPropertyName);
            }
            catch
            {
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Opens the editor when editing is allowed; otherwise it falls back to the read-only
            // view.
            if (btAlterar.Enabled)
                btAlterar_Click(btAlterar, null);
            else
                mnConsultar_Click(mnConsultar, null);            
        }

        /// <summary>
        /// Keeps the loaded contracts and the filtered list bound to the grid. It also decides, per
        /// column name, which values are filtered out.
        /// </summary>
        private readonly FilterManager<Contrato> filterManager = new FilterManager<Contrato>();
        private void btFiltrar_DropDownOpening(object sender, EventArgs e)
        {
            foreach (ToolStripItem item in btFiltrar.DropDownItems)
            {
                // Marks each column that has an active filter with the first image of imageList
                // and clears the mark from the rest.
                item.Image = filterManager.IsFiltered(item.Tag as string) ? imageList.Images[0] : null;
            }
        }

        private void btFiltrar_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {            
            var options = filterManager.GetOptions(e.ClickedItem.Tag as string);
            // The dialog works on a clone, so cancelling leaves the filter options untouched.
            var list = Domain.service.CloneObject<SelectableList>.Clone(options);
            var view = new FSelecionaOpcoes(list);
            view.ShowDialog();
            if (view.DialogResult != DialogResult.OK)
                return;
            // On OK the edited selections are copied back into the options filterManager owns, and
            // then the filters are reapplied.
            Domain.service.CloneObject<SelectableList>.Clone(list, ref options);            
            filterManager.ApplyFilters();
            grid.DataSource = filterManager.FilteredData;
            // Recomputes the totals after refiltering, so the totals row sums only the contracts
            // still visible.
            calculaTotais();
        }

        private void mnExportarParaExcel_Click(object sender, EventArgs e)
        {
            try
            {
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

        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            try
            {

                // The first column shows an attachment icon for contracts with files. The totals
                // row always gets a transparent image.
                if (e.ColumnIndex == 0)
                {
                    if (e.RowIndex == grid.Rows.Count - 1)
                        e.Value = TransparentBitmap.Bitmap;
                    else if (e.RowIndex >= 0)
                    {
                        var contrato = (Contrato)grid.Rows[e.RowIndex].DataBoundItem;
                        e.Value = contrato.NumeroDeArquivos > 0 ? Resources.attach : TransparentBitmap.Bitmap;
                    }
                }

                // Every row except the last stops here; the steps below only blank named columns
                // of the totals row.
                if (e.RowIndex < grid.Rows.Count - 1)
                    return;

                var column = grid.Columns[e.ColumnIndex];
                if (column.Name == "DataDoContrato" || column.Name == "PeriodoDeEntrega"
                    || column.Name == "ValorMedioCBOT" || column.Name == "ValorMedioPremio"
                    || column.Name == "ValorMedioCustos" || column.Name == "ValorMedioCambio"
                    || column.Name == "ValorMedioFlatDolares" || column.Name == "ValorMedioFlatReais")
                    e.Value = "";
            }
            catch(ArgumentOutOfRangeException)
            {

            }

            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Draws the last row, the totals row, in bold.
            if (e.RowIndex == grid.Rows.Count - 1)
            {
                e.CellStyle.Font = Fontes.Bold;
            }
        }
        #endregion

        #region Fixações
        private void btListarFixacoes_Click(object sender, EventArgs e)
        {            
            try
            {                
                int i = grid.SelectedRows[0].Index;
                var item = grid.Rows[i].DataBoundItem as Contrato;
                // Price fixations only apply to contracts whose type is PrecoAFixar; other types
                // get an info message and stop.
                if (item.Tipo != TipoDeContratoDeVendaDeGraos.PrecoAFixar)
                {
                    showInfo("Para esta operação selecione apenas contratos com preço a fixar!");
                    return;
                }
                showWaitCursor();
                var contrato = Vendas.ConsultaContrato(Login.SessionId, item.Id);                
                showDefaultCursor();
                var view = new FFixacoesDePreco(contrato);
                view.ShowDialog();                
                // Reselects the row after the dialog closes so the selection is kept.
                grid.Rows[i].Selected = true;                
            }
            catch (ArgumentOutOfRangeException)
            {
                // Here an empty selection shows a message instead of being silently ignored.
                showMessage("Nenhum item selecionado!");
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }
        #endregion

        #region Consultar balanco 
        private void btConsultarBalanco_Click(object sender, EventArgs e)
        {
            try
            {                
                // Returns without action when nothing is selected or when the totals row is
                // selected.
                if (grid.SelectedRows.Count == 0 || grid.SelectedRows[0].Index == grid.Rows.Count - 1)
                    return;

                var selectedId = (grid.SelectedRows[0].DataBoundItem as Contrato).Id;

                showWaitCursor();
                var view = new FBalancoDeContratoDeVendaDeGraos(Vendas.ConsultaContrato(Login.SessionId, selectedId));
                view.ShowDialog();            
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
        #endregion
        
        #region ToolstripMenuItem Mais Acoes
        private void mnSelecionarColunas_Click(object sender, EventArgs e)
        {
            // The dialog gets the form's type name, the same key PreferenciasDeColunasCache uses
            // in inicializa.
            var view = new FSelecionaColunas(GetType().Name, grid.Columns);
            if (view.ShowDialog() != DialogResult.OK)
                return;
            grid.Refresh();
        }        

        private void mnConsultar_Click(object sender, EventArgs e)
        {
            try
            {
                int i = grid.SelectedRows[0].Index;
                // Ignores the totals row, which has no contract behind it.
                if (i == grid.Rows.Count - 1)
                    return;                
                var item = grid.Rows[i].DataBoundItem as Contrato;
                var contrato = Vendas.ConsultaContrato(Login.SessionId, item.Id);
                // The true argument opens the contract view that btAlterar_Click opens with false.
                var view = new ContratoDeVendaDeGraosView(contrato, true);
                view.ShowDialog();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        private void mnGerarPrevisoes_Click(object sender, EventArgs e)
        {
            try
            {                
                // Repeats the permission check, because this handler can run even if the menu
                // state is stale.
                if (!IsInclusaoDePrevisoesPermitida)
                    throw new Exception("Sem permissão!");

                int i = grid.SelectedRows[0].Index;
                if (i == grid.Rows.Count - 1)
                    return;                
                var contrato = grid.Rows[i].DataBoundItem as Contrato;
                if (!Confirma("Confirma a geração das previsões?"))
                    return;
                showWaitCursor();
                // Previsions are generated on the server; nothing in the grid changes, so no
                // reload or total recalculation follows.
                Vendas.GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos(Login.SessionId, contrato.Id);
                showDefaultCursor();
                showInfo("Concluído!");
            }
            catch (ArgumentOutOfRangeException)
            {                
                return;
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

        private void mnConsultarPrevisoes_Click(object sender, EventArgs e)
        {
            try
            {                
                int i = grid.SelectedRows[0].Index;
                if (i == grid.Rows.Count - 1)
                    return;                
                // Opens the receivables view for the selected contract's Id, skipping the totals
                // row above.
                var view = new ContasAReceberDeContratoDeVendaDeGraosView((grid.Rows[i].DataBoundItem as Contrato).Id);
                view.ShowDialog();
            }
            catch (ArgumentOutOfRangeException)
            {
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }       
        #endregion

        #region Anexar documentos
        private void mnAnexarDocumento_Click(object sender, EventArgs e)
        {
            try
            {
                var contrato = (Contrato)grid.SelectedRows[0].DataBoundItem;
                var importador = new ImportadorDeDocumentosCompartilhados(this);
                // Import returns false when nothing is attached, and then the row is left
                // unchanged.
                if (!importador.Importa(null, "Contrato de Venda de Grãos", contrato.Id))
                    return;

                // A null file count becomes 1, so CellFormatting shows the attachment icon; a
                // non-null count stays unchanged.
                contrato.NumeroDeArquivos = contrato.NumeroDeArquivos.GetValueOrDefault(1);
                grid.Refresh();
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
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

        private void mnConsultarAnexo_Click(object sender, EventArgs e)
        {
            try
            {
                var contrato = (Contrato)grid.SelectedRows[0].DataBoundItem;
                // Builds the description as "Contrato <Numero> - <NomeDoCliente>" for the
                // linked-documents view.
                var descricao = (string.Concat("Contrato ", contrato.Numero, " - ", contrato.NomeDoCliente));
                base.ConsultaDocumentosVinculados(descricao, "Contrato de Venda de Grãos", contrato.Id);
            }
            catch (ArgumentOutOfRangeException)
            {
                return;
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
        #endregion

        #region Atualizar
        private void btAtualizar_Click(object sender, EventArgs e)
        {
            try
            {
                Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache, Cache.ItemDeEstoqueCache, Cache.AnoAgricolaCache, Cache.UnidadeDeNegocioCache });
                // Clears the local delivery-location cache so it is loaded again on next use.
                CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos = null;
                // Reloads the year in IdAnoAgricola; the totals row is rebuilt by
                // carregaContratos.
                carregaContratos();
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }
        #endregion
    }
}
