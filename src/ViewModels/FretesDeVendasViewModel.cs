/*
 * Backs a screen of sales freight items that are shown through a FilterManager, where each action
 * receives selected row indices into FilterManager.FilteredData. Each action checks the indices
 * with ValidadorDeIndices and then works through the IFretesDeVendasView for cursors,
 * confirmations, editors and messages. Failures are raised as exceptions and reported by
 * view.showMessage. AutorizaPagamento fetches the selected freights again from the server and
 * checks them. It then builds a single-installment payment authorization, and only after the
 * editor accepts it does it stamp the closing date and authorization id onto the local rows.
 */
namespace GarraNo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Facilities.Caches;
    using Facilities.classes;
    using DataTransfer.DTO;
    using GRBase.viewModel;
    using Interfaces;

    public class FretesDeVendasViewModel : VmBase
    {
        private readonly IFretesDeVendasView view;
        /// <summary>
        /// Backing field for FilterManager; the actions below assume it has been set before they
        /// run.
        /// </summary>
        private FilterManager<FretesDeVendasDTO.Item> aif;
        /// <summary>
        /// These three flags call Login.PodeAcessar on every read, so a permission change is picked
        /// up without recreating the view model.
        /// </summary>
        public bool IsAutorizacaoDePagamentoHabilitada => Login.PodeAcessar(983);
        public bool IsCancelamentoDeAutorizacaoDePagamentoHabilitada => Login.PodeAcessar(984);
        public bool IsAlteracaoDeConhecimentoHabilitada => Login.PodeAcessar(979);
        /// <summary>
        /// The change notification is skipped when the same instance, or an equal one, is assigned
        /// again.
        /// </summary>
        public FilterManager<FretesDeVendasDTO.Item> FilterManager { get => aif; set { if (Equals(aif, value)) { return; } aif = value; NotifyThisPropertyChanged(); } }

        public FretesDeVendasViewModel(IFretesDeVendasView view) => this.view = view;

        public void AutorizaPagamento(IEnumerable<int> indices)
        {
            try
            {
                if (!IsAutorizacaoDePagamentoHabilitada)
                {
                    throw new Exception("Sem permissão!");
                }

                ValidadorDeIndices.Valida(indices, FilterManager.FilteredData.Count - 2);
                // This is a lazy query, so it reads FilteredData at these indices again each time
                // it is enumerated: for the ids, for the sum and for the final loop.
                var fretes = indices.Select(i => FilterManager.FilteredData[i]);

                view.showWaitCursor();
                var ids = fretes.Select(f => f.Id).ToList();
                // The checks below run on the server's current copies of the selected freights
                // rather than on the rows held locally.
                var fretesChecados = WebserviceClients.Rest.RestClient.Post<FretesDeVendasDTO>("VendasAPI/ListaFretesDeVendasIdentificados", ids);
                view.showDefaultCursor();

                // The selection is rejected if any freight is already closed or has no accounting
                // account name, if the freights span more than one carrier or company, or if a
                // delivery that needs confirmation is unconfirmed.
                if (fretesChecados.Itens.Any(f => f.DataDeFechamento.HasValue))
                {
                    throw new Exception("Para esta operação selecione apenas fretes com pagamento ainda não autorizado!");
                }

                if (fretesChecados.Itens.Any(f => string.IsNullOrWhiteSpace(f.NomeDaContaContabil)))
                {
                    throw new Exception("Um ou mais fretes ainda não foram contabilizados!");
                }

                if (fretesChecados.Itens.Select(f => f.IdTransportadora).Distinct().Count() > 1)
                {
                    throw new Exception("Para esta operação selecione apenas fretes da mesma transportadora!");
                }

                if (fretesChecados.Itens.Select(f => f.IdEmpresa).Distinct().Count() > 1)
                {
                    throw new Exception("Para esta operação selecione apenas fretes do mesmo destinatário!");
                }

                if (fretesChecados.Itens.Any(f => f.IsExigeConfirmacaoDeEntrega && !f.IsEntregaConfirmada))
                {
                    throw new Exception("Para esta operação seleciona apenas fretes com entrega confirmada!");
                }

                // After the carrier check, the first item's carrier stands for all of them. If the
                // server returned no items, every check passes and First throws, and the catch
                // shows that as a message.
                var transportadora = Cache.ClienteFornecedorCache.Consulta(fretesChecados.Itens.First().IdTransportadora);
                if (transportadora == null)
                {
                    throw new Exception("Transportadora não encontrada!");
                }

                // The local sum is compared with the server's sum. For example, a local 100.00
                // against a server 150.00 shows both values, and declining the prompt leaves
                // everything unchanged.
                var somaAntes = fretes.Sum(f => f.ValorTotalLiquido);
                var somaDepois = fretesChecados.Itens.Sum(f => f.ValorTotalLiquido);
                if (somaDepois != somaAntes)
                {
                    var msg = $"O valor foi recém alterado por outro usuário.\nValor antigo: {somaAntes:#,##0.00}\nValor atualizado: {somaDepois:#,##0.00}\nContinuar com a autorização?";
                    if (!view.Confirma(msg))
                    {
                        return;
                    }
                }

                // Company and carrier are the same for every item by now, so the first item
                // supplies the names and ids for the authorization.
                var primeiro = fretesChecados.Itens.First();

                // The authorization is dated today and has one installment, due today, for the
                // whole server-side total.
                var autorizacao = new AutorizacaoDePagamentoDeServicosDTO
                                      {
                                          Data = DateTime.Today,
                                          IdEmpresa = primeiro.IdEmpresa,
                                          IdFornecedor = primeiro.IdTransportadora,
                                          NomeDaEmpresa = primeiro.NomeDaEmpresa,
                                          NomeDoFornecedor = primeiro.NomeDaTransportadora,
                                          TipoDeServico = "Frete de Venda",
                                          ValorAutorizado = fretesChecados.Itens.Sum(f => f.ValorTotalLiquido),
                                          IdsOrigens = fretesChecados.Itens.Select(f => f.Id).ToList(),
                                          NumeroDeParcelas = 1,
                                          FormaDeCobranca = transportadora.FormaDeCobranca,
                                          Parcelas =
                                              new List<AutorizacaoDePagamentoDeServicosDTO.Parcela>
                                                  {
                                                      new AutorizacaoDePagamentoDeServicosDTO.Parcela
                                                          {
                                                              NumeroParcela = 1,
                                                              DataVencimento = DateTime.Today,
                                                              Valor = fretesChecados.Itens.Sum(f => f.ValorTotalLiquido)
                                                          }
                                                  }
                                      };

                // If the editor returns false, nothing local is touched. autorizacao.Id is only
                // read after the editor returns true.
                if (!view.EditaAutorizacaoDePagamento(autorizacao))
                {
                    return;
                }

                // The local rows are updated rather than the fetched copies, because the grid is
                // bound to the local rows.
                foreach (var item in fretes)
                {
                    item.DataDeFechamento = autorizacao.Data;
                    item.IdAutorizacaoDePagamento = autorizacao.Id;
                }

                // The grid is refreshed once after all of the rows have changed.
                this.FilterManager.FilteredData.ResetBindings();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Only the first selected index is used. The finally block restores the cursor even when
        /// the lookup fails or finds nothing.
        /// </summary>
        public void ConsultaLancamentoContabil(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, FilterManager.FilteredData.Count - 2, true);
                var item = FilterManager.FilteredData[indices.First()];

                view.showWaitCursor();
                var lancamento = WebserviceClients.Services.ContabilidadeGerencial.ConsultaLancamentoContabilPorOrigem(Login.SessionId, "FreteDeVenda", item.Id);
                if (lancamento == null)
                {
                    throw new Exception("Lançamento não encontrado!");
                }

                view.ApresentaLancamentoContabil(lancamento);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Opens the transaction history for the first selected freight, with its id used both as
        /// the key and in the detail text.
        /// </summary>
        public void ConsultaLog(IEnumerable<int> indices)
        {
            try
            {
                ValidadorDeIndices.Valida(indices, FilterManager.FilteredData.Count - 2, true);
                var item = FilterManager.FilteredData[indices.First()];
                var detalhe = $"Conhecimento de transporte {item.Id}";
                this.view.ApresentaHistoricoDeTransacoes("CONHECIMENTOS DE TRANSPORTE", item.Id, detalhe);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Returns true only when the editor reports a change. It returns false silently when the
        /// user lacks permission, and returns false after showing a message on any error.
        /// </summary>
        public bool AlteraConhecimento(IEnumerable<int> indices)
        {
            try
            {
                view.showWaitCursor();

                if (!IsAlteracaoDeConhecimentoHabilitada)
                {
                    return false;
                }

                ValidadorDeIndices.Valida(indices, FilterManager.FilteredData.Count - 2, true);
                var item = FilterManager.FilteredData[indices.First()];

                // Freights that already have a closing date, meaning their payment has been
                // authorized, cannot be edited.
                if (item.DataDeFechamento.HasValue)
                {
                    throw new Exception("Operação não permitida para fretes com pagamento autorizado!");
                }

                view.showWaitCursor();
                var conhecimento = WebserviceClients.Services.Compras.ConsultaConhecimentoDeTransporte(Login.SessionId, item.Id);
                if (conhecimento == null)
                {
                    throw new Exception("Conhecimento não encontrado!");
                }
                view.showDefaultCursor();

                // Whether the document already has a payment authorization is passed to the editor
                // as its third argument, while the second argument is fixed at false.
                var cteEnviado = conhecimento.IdAutorizacaoDePagamento.HasValue;
                return view.EditaConhecimento(conhecimento, false, cteEnviado);
            }
            catch (Exception ex)
            {
               view.showMessage(ex);
                return false;
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
    }
}
