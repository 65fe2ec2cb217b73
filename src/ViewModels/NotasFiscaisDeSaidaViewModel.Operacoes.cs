/*
 * Handles the user actions on the outgoing invoice list: reading and returning invoices, billing,
 * delivery confirmation, filtering and linking herd movements. Each public method wraps its work
 * in try/catch and reports failures through view.showMessage. Most also restore the default cursor
 * in a finally block. The grid collection Notas keeps a summary row as its last item, so index
 * checks stop at Notas.Count - 2 and insertions go before that row. Filter edits change Filtro in
 * place and show the filter buttons; AplicaFiltro then saves a clone for CancelaFiltro to restore.
 */
using DataTransfer.DTO;
using Domain.selectable;
using Domain.service;
using DTO = DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    public partial class NotasFiscaisDeSaidaViewModel : VmBase
    {
        public void ConsultaNota()
        {
            try
            {
                view.showWaitCursor();
                // The list row gives only the Id; the full invoice is fetched from the REST
                // endpoint by that Id before it is shown.
                var notaVM = this.extraiNotaSelecionada();
                var nota = RestClient.Get<NotaFiscalDeSaidaDTO>(
                    "VendasAPI/NotasFiscaisDeSaida/Nota",
                    notaVM.Id.Value
                );
                view.ApresentaNota(nota, true);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void EmiteNotaDeDevolucao()
        {
            try
            {
                // Two exits: the user can cancel the purchase-invoice picker, or it can report
                // success with no invoice. Either way nothing is built.
                if (!view.SelecionaNotaDeCompra(out NotaFiscalDeCompraDTO notaDeOrigem))
                    return;
                if (notaDeOrigem == null)
                    return;
                var nfs = montaNotaDeDevolucao(notaDeOrigem);
                // The new return invoice is added to the grid only if the user confirms it in the
                // view.
                if (!view.ApresentaNota(nfs, false))
                    return;
                var nota = new NotaVM(new NotasFiscaisDeSaidaDTO.Nota());
                nota.Atualiza(nfs);
                // Inserting at Count - 1 keeps the summary row last. For example, with 5 invoices
                // plus the summary (Count 6), the new row goes to index 5 and the summary moves to
                // 6. An ArgumentOutOfRangeException from these steps ends the action silently.
                Notas.InsertNewItem(Notas.Count - 1, nota);
                // After the insert, the last item is again the summary row, so notifying it
                // refreshes the totals.
                Notas.LastOrDefault()?.NotifyAll();
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void GeraFatura()
        {
            try
            {
                // Silently does nothing when billing is not enabled, so callers need not check the
                // flag first.
                if (!this.IsFaturamentoHabilitado)
                    return;
                this.view.showWaitCursor();
                var notas = this.extraiNotasSelecionadas();
                var ids = notas.Select(n => n.Id).ToArray();
                var idsContratos = new List<int>();
                // Gathers the contract ids of all selected invoices and drops duplicates. For
                // example, {7}, {7} and no contract give [7], so the bill is tied to contract 7;
                // {7} and {9} give two ids and raise the error below.
                foreach (var nota in notas)
                    if (nota.IdsContratos != null && nota.IdsContratos.Any())
                        idsContratos.AddRange(nota.IdsContratos);
                idsContratos = idsContratos.Distinct().ToList();
                if (idsContratos.Count > 1)
                    throw new Exception("Para esta operação seleciona apenas notas de um único contrato de venda!");
                // Invoices without a contract add nothing, so a selection with no contracts bills
                // with a null contract id.
                int? idDoContrato = idsContratos.Any() ? idsContratos.First() : (int?)null;
                var fatura = Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, ids, idDoContrato);
                fatura.Observing = true;
                // The cursor is reset before the bill dialog so the user is not left under a wait
                // cursor while editing.
                this.view.showDefaultCursor();
                if (!this.view.ApresentaFatura(fatura, false))
                    return;
                // The local rows get the new bill id and duplicate total only when the dialog is
                // confirmed; if it is cancelled, the rows are left as they were.
                foreach (var nota in notas)
                {
                    nota.IdFatura = fatura.Id;
                    nota.ValorTotalDasDuplicatas = fatura.ValorTotalDasDuplicatas;
                }
                Notas.ResetBindings();
            }
            catch (Exception e) { this.view.showMessage(e); }
            finally { this.view.showDefaultCursor(); }
        }

        public void ConfirmaEntrega()
        {
            try
            {
                if (!IsConfirmacaoDeEntregaHabilitada)
                    return;
                var nota = this.extraiNotaSelecionada();
                this.view.showWaitCursor();
                var conf = Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, nota.Id.Value);
                // Without the permission checked here, the confirmation opens read-only.
                bool permiteSomenteVisualizacao = !Login.PodeAcessar(535);
                if (!this.view.EditaConfirmacaoEntrega(conf, permiteSomenteVisualizacao))
                    return;
                // A confirmation Id of zero or less counts as none recorded, so the date and
                // totals are cleared. Otherwise the totals add up the item values, treating null
                // as zero; for example, item quantities 10, null and 5 give 15.
                nota.Nota.DataDaConfirmacaoDeEntrega = conf.Id <= 0 ? (DateTime?)null : conf.DataDaEntrega;
                nota.Nota.QuantidadeConfirmada = conf.Id <= 0 ? 0m : conf.Itens.Sum(i => i.QuantidadeEntrada.GetValueOrDefault());
                nota.Nota.ValorLiquidoConfirmado = conf.Id <= 0 ? 0m : conf.Itens.Sum(i => i.ValorTotalEntrada.GetValueOrDefault());
                // Recording or clearing a confirmation also lifts any earlier dispensation on the
                // row.
                nota.Nota.DispensaConfirmacao = false;
                nota.NotifyAll();
                Notas.ResetBindings();
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void DispensaConfirmacaoDeEntrega(int[] indices)
        {
            try
            {
                if (!IsConfirmacaoDeEntregaHabilitada)
                    return;
                // Passing Notas.Count - 2 keeps the trailing summary row out of range, so only
                // real invoices can be dispensed.
                ValidadorDeIndices.Valida(indices, Notas.Count - 2);
                // This query is deferred, so it runs once when the ids are built and again in the
                // loop, both times over the same indices.
                var notasVMs = indices.Select(i => Notas[i]);
                if (!view.Confirma("Confirma a dispensa?"))
                    return;
                int[] ids = notasVMs.Select(n => n.Id.Value).ToArray();
                this.view.showWaitCursor();
                // The service call comes before the local flags change, so if it throws, the rows
                // keep their old state.
                Vendas.DispensaConfirmacaoDeEntrega(Login.SessionId, ids);
                foreach (var nota in notasVMs)
                {
                    nota.Nota.DispensaConfirmacao = true;
                    nota.NotifyAll();
                }
                Notas.ResetBindings();
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception e) { view.showMessage(e); }
            finally { this.view.showDefaultCursor(); }
        }

        public void ConsultaHistoricoDaNota()
        {
            try
            {
                // Unlike the other actions, this one sets no wait cursor and has no finally block,
                // because it only opens a view.
                var nota = this.extraiNotaSelecionada();
                string titulo = $"Nota fiscal de saída {nota.Id.Value}";
                view.ApresentaHistoricoDeTransacoes("NOTAS FISCAIS DE SAÍDA", nota.Id.Value, titulo);
            }
            catch (Exception e) { view.showMessage(e); }
        }

        public void ConsultaLancamentoContabilDaNota(string origem)
        {
            try
            {
                var notaVM = this.extraiNotaSelecionada();
                view.showWaitCursor();
                // The origin string from the caller and the invoice Id together identify the
                // accounting entry.
                var lancamento = ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(
                    Login.SessionId,
                    origem,
                    notaVM.Id.Value
                );
                // A missing entry is turned into an exception so the shared catch shows the
                // message and the finally still resets the cursor.
                if (lancamento == null)
                    throw new Exception("Lançamento não encontrado!");
                view.ApresentaLancamentoContabil(lancamento);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void OrdenaNotas(string nomeDaPropriedade)
        {
            // The totals row stays last.
            this.Notas.Sort(nomeDaPropriedade, ListSortDirection.Descending, 1);
        }

        public void AplicaFiltro()
        {
            try
            {
                this.IsBotoesDoFiltroVisiveis = false;
                // The clone is taken once the filter is applied and becomes the state that
                // CancelaFiltro restores.
                this.cloneDoFiltro = this.Filtro.Clona();
                // The filter is saved as a JSON preference before the reload, so it is kept even
                // if loading the invoices fails.
                Login.SetPreferencia("FiltroDeNotasFiscaisDeSaida", JsonConvert.SerializeObject(this.Filtro));
                // The data is fetched with recuperaNotas and then loaded into the grid with
                // carregaNotas, in that order.
                this.recuperaNotas();
                this.carregaNotas();
            }
            catch (Exception e) { view.showMessage(e); }
        }

        public void CancelaFiltro()
        {
            this.IsBotoesDoFiltroVisiveis = false;
            // Copia overwrites the live Filtro in place, so bound controls do not see the change
            // by themselves; the notifications below raise every filter-derived property shown on
            // screen.
            FiltroDeNotasFiscaisDeSaidaDTO.Copia(this.cloneDoFiltro, this.Filtro);
            this.notify("IsFiltrarEmpresas");
            this.notify("IsFiltrarInscricoesEstaduais");
            this.notify("IsFiltrarClientes");
            this.notify("DescricaoDoPeriodo");
            this.notify("NomesDasEmpresas");
            this.notify("NomesDasInscricoesEstaduais");
            this.notify("NomesDosClientes");
        }

        public void SelecionaPeriodo()
        {
            try
            {
                view.showWaitCursor();
                // The user edits a copy of the period, so cancelling leaves Filtro.Periodo
                // untouched; the edited values are copied back only on confirmation.
                var periodo = Filtro.Periodo.Clone();
                if (!this.view.EditaPeriodo(periodo))
                    return;
                BasicPeriodoDTO.Copy(periodo, Filtro.Periodo);
                this.notify("DescricaoDoPeriodo");
                this.IsBotoesDoFiltroVisiveis = true;
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void SelecionaEmpresas()
        {
            try
            {
                view.showWaitCursor();
                var empresas = view.SelecionaEmpresas(Empresas, Filtro.IdsEmpresas);
                // A null result means the user cancelled, so the filter keeps its current
                // companies and the filter buttons stay hidden.
                if (empresas == null)
                    return;
                Filtro.IdsEmpresas = empresas.Select(e => e.Id).ToList();
                Filtro.IsFiltrarEmpresas = true;
                this.notify("NomesDasEmpresas");
                this.IsBotoesDoFiltroVisiveis = true;
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void SelecionaInscricoesEstaduais()
        {
            try
            {
                view.showWaitCursor();
                // Each state registration becomes an option with a caption built from the company
                // name, number and invoice series. The options are sorted by caption and
                // pre-marked with the ids already in the filter.
                ExtendedSelectableList options = new ExtendedSelectableList();
                foreach (var ie in InscricoesEstaduais)
                {
                    SelectableItem option = new SelectableItem
                    {
                        Caption = $"{ie.NomeDaEmpresa} - {ie.Numero} - Série {ie.SerieNF}",
                        Id = ie.Id,
                        Objeto = ie
                    };
                    options.Add(option);
                }
                options.Sort("Caption");
                options.ApplySelectedIds(Filtro.IdsInscricoesEstaduais);
                var ids = view.SelecionaMultiplosItens("Selecione as inscrições estaduais", options, Filtro.IdsInscricoesEstaduais, true);
                // A null result means the dialog was cancelled; any other result, even an empty
                // list, replaces the selection and turns the filter on.
                if (ids == null)
                    return;
                Filtro.IdsInscricoesEstaduais = ids;
                Filtro.IsFiltrarInscricoesEstaduais = true;
                this.notify("NomesDasInscricoesEstaduais");
                this.IsBotoesDoFiltroVisiveis = true;
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void SelecionaClientes()
        {
            try
            {
                view.showWaitCursor();
                var ids = view.SelecionaClientesFornecedores(Clientes, Filtro.IdsClientes);
                // Cancelling returns null and leaves the client filter unchanged.
                if (ids == null)
                    return;
                Filtro.IdsClientes = ids;
                Filtro.IsFiltrarClientes = true;
                this.notify("NomesDosClientes");
                this.IsBotoesDoFiltroVisiveis = true;
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void FiltraNotasComAutoFiltro(string nomeDaPropriedade)
        {
            try
            {
                SelectableList opcoes = filterManager.GetOptions(nomeDaPropriedade);
                // The dialog works on a clone, so cancelling leaves the manager's options as they
                // were. On confirmation the clone is copied back into the original instance the
                // manager holds.
                SelectableList clone = CloneObject<SelectableList>.Clone(opcoes);
                if (!view.SelecionaOpcoesDeAutoFiltro(clone))
                    return;
                CloneObject<SelectableList>.Clone(clone, ref opcoes);
                filterManager.ApplyFilters();
                // Replacing the grid contents drops the old summary row, so a new SumarioVM is
                // built over the filtered rows and added last. The search text is then cleared.
                Notas.Replace(filterManager.FilteredData.ToList());
                Notas.AddItem(new SumarioVM(Notas));
                this.TextoParaBusca = String.Empty;
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public bool FiltroAtivado(string nomeDaPropriedade)
        {
            // Returns false until a filter manager exists, so column headers can be queried before
            // any data is loaded.
            return filterManager != null ?
                filterManager.IsFiltered(nomeDaPropriedade) :
                false;
        }

        public void IncluiMovimentoDeRebanho(int[] indices)
        {
            try
            {
                if (!IsEdicaoDeMovimentoDeRebanhoVisivel)
                    return;
                // Only the first selected index is used; the range check again leaves out the
                // summary row at the end.
                ValidadorDeIndices.Valida(indices, Notas.Count - 2, freeIndexAtTheEnd: true);
                var primeiroNotaVM = Notas[indices.First()];
                // The new movement is pre-filled from the selected invoice: its number, its Id and
                // a price unit of "Kg", with an empty item list. It is handed to the editor
                // unsaved.
                var novoMovimento = new MovimentoDeRebanhoDTO();
                novoMovimento.NumeroDocumento = primeiroNotaVM.Nota.NumeroNotaFiscal;
                novoMovimento.IdNotaFiscalDeSaida = primeiroNotaVM.Id;
                novoMovimento.UnidadeDoPreco = "Kg";
                novoMovimento.Itens = new List<MovimentoDeRebanhoDTO.Item>();
                this.view.EditaMovimentoDeRebanho(novoMovimento, false);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void AlteraMovimentoDeRebanho(int[] indices)
        {
            try
            {
                if (!IsEdicaoDeMovimentoDeRebanhoVisivel)
                    return;
                ValidadorDeIndices.Valida(indices, Notas.Count - 2, freeIndexAtTheEnd: true);
                var primeiroNotaVM = Notas[indices.First()];
                view.showWaitCursor();
                var movimentos = PecuariaService.ListaMovimentosDeRebanhoVinculadosANotaDeSaida(
                    Login.SessionId,
                    primeiroNotaVM.Id.Value
                );
                if (!movimentos.Any())
                {
                    view.showInfo("Não há movimentos vinculados a essa nota!");
                    return;
                }
                // A single linked movement opens directly; with several, the user picks one, and
                // cancelling returns null.
                var movimentoSelecionado = movimentos.Count == 1 ? movimentos.First() : view.SelecionaMovimentoDeRebanho(movimentos.ToList());
                if (movimentoSelecionado == null)
                    return;
                // The movement is fetched again by IdMovimento from the REST endpoint, and that
                // fetched object is what gets edited.
                var movimentoAEditar = RestClient.Get<MovimentoDeRebanhoDTO>("PecuariaAPI/MovimentosDeRebanho/Movimento", movimentoSelecionado.IdMovimento);
                this.view.EditaMovimentoDeRebanho(movimentoAEditar, false);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void VinculaMovimentoDeRebanho(int[] indices)
        {
            try
            {
                if (!IsEdicaoDeMovimentoDeRebanhoVisivel)
                    return;
                ValidadorDeIndices.Valida(indices, Notas.Count - 2, freeIndexAtTheEnd: true);
                var primeiroNotaVM = Notas[indices.First()];
                view.showWaitCursor();
                // Searches outgoing movements in a window of 120 days on each side of the
                // invoice's exit date; an invoice leaving on day D searches from D - 120 to D +
                // 120.
                var movimentosDeSaidaSemVinculo = PecuariaService.ListaMovimentosDeRebanhoPorNaturezaEPeriodo(
                    Login.SessionId,
                    "Saída",
                    primeiroNotaVM.Nota.DataDeSaida.AddDays(-120),
                    primeiroNotaVM.Nota.DataDeSaida.AddDays(120)
                );
                var movimentoSelecionado = view.SelecionaMovimentoDeRebanho(movimentosDeSaidaSemVinculo.ToList());
                if (movimentoSelecionado == null)
                    return;
                // Links the chosen movement to the invoice on the server; the grid is not
                // refreshed afterwards.
                PecuariaService.VinculaMovimentoDeRebanhoANotaDeSaida(Login.SessionId, movimentoSelecionado.IdMovimento, primeiroNotaVM.Id.Value);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }

        public void DesvinculaMovimentoDeRebanho(int[] indices)
        {
            try
            {
                if (!IsEdicaoDeMovimentoDeRebanhoVisivel)
                    return;
                ValidadorDeIndices.Valida(indices, Notas.Count - 2, freeIndexAtTheEnd: true);
                var primeiroNotaVM = Notas[indices.First()];
                view.showWaitCursor();
                var movimentos = PecuariaService.ListaMovimentosDeRebanhoVinculadosANotaDeSaida(Login.SessionId, primeiroNotaVM.Id.Value);
                if (!movimentos.Any())
                {
                    view.showInfo("Não há movimentos vinculados a essa nota!");
                    return;
                }
                // Unlike AlteraMovimentoDeRebanho, the picker opens even when only one movement is
                // linked, so the user always confirms which link to remove.
                var movimentoSelecionado = view.SelecionaMovimentoDeRebanho(movimentos.ToList());
                if (movimentoSelecionado == null)
                    return;
                PecuariaService.DesvinculaMovimentoDeRebanhoDeNotaDeSaida(Login.SessionId, movimentoSelecionado.IdMovimento);
            }
            catch (Exception e) { view.showMessage(e); }
            finally { view.showDefaultCursor(); }
        }
    }
}
