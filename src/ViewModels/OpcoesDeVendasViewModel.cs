/*
 * Drives actions on a filtered list of sales options held by the injected FilterManager, each
 * addressed by a row index supplied by the view. Cancellation and exercise dates exclude each
 * other: each date method reloads the option from Services.Vendas, refuses if the other date is
 * already set, asks the view for a date, sends it, and replaces the row through SetItem.
 * Receivable forecasts are built by criaContaAReceber from cached unit, client, account and
 * currency data, shown for editing, and their amount is added to the row's running total. The view
 * supplies every prompt, message and cursor change, and Login supplies the session id and the
 * permission checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GRBase.generico;
using GRBase.viewModel;
using GarraNo.Interfaces;
using WebserviceClients;

namespace GarraNo.ViewModels
{
    public class OpcoesDeVendasViewModel : VmBase
    {
        #region Campos

        private readonly IOpcoesDeVendasView view;
        /// <summary>
        /// Every public method reads FilteredData by the index the view passes in, and the two date
        /// methods write the updated option back through SetItem.
        /// </summary>
        private readonly Facilities.classes.FilterManager<DataTransfer.DTO.OpcaoDeVendaDTO> filterManager;

        #endregion

        #region Propriedades

        /// <summary>
        /// Gates LancaEmContasAReceber; Login.PodeAcessar is asked again on each read, not cached.
        /// </summary>
        public bool IsInclusaoDePrevisaoHabilitada
        {
            get
            {
                return Login.PodeAcessar(1215);
            }
        }

        /// <summary>
        /// Gates ConsultaContasAReceber in the same way.
        /// </summary>
        public bool IsConsultaDeContasAReceberHabilitada
        {
            get
            {
                return Login.PodeAcessar(42);
            }
        }

        #endregion

        #region Construtores

        public OpcoesDeVendasViewModel(IOpcoesDeVendasView view, FilterManager<DataTransfer.DTO.OpcaoDeVendaDTO> filterManager)
        {
            this.view = view;
            this.filterManager = filterManager;
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Returns without action when indice is the last filtered row.
        /// </summary>
        public void LancaDataDoCancelamento(int indice)
        {
            if (indice == filterManager.FilteredData.Count - 1)
                return;

            var opcao = filterManager.FilteredData[indice];
            view.showWaitCursor();
            // Reloads the option so the exercise check and the date offered for editing come from
            // the server's current state rather than from the possibly older row.
            opcao = Services.Vendas.ConsultaOpcaoDeVenda(Login.SessionId, opcao.Id);
            view.showDefaultCursor();
            // An exercised option cannot be cancelled; LancaDataDoExercicio applies the mirror
            // rule to cancelled options.
            if (opcao.DataDoExercicio.HasValue)
            {
                view.showInfo("A opção já foi exercida!");
                return;
            }
            var data = view.EditaDataAnulavel("Informe a data do cancelamento", opcao.DataDoCancelamento);
            // A null result means no date was given, so nothing is sent to the service.
            if (!data.HasValue)
                return;

            view.showWaitCursor();
            try
            {
                var result = Services.Vendas.AlteraDataDeCancelamentoDeOpcaoDeVenda(Login.SessionId, opcao.Id, data);
                // Copying the returned TimeStamp onto the reloaded option before SetItem keeps the
                // row in step with the server for the next change.
                opcao.TimeStamp = result.TimeStamp;
                opcao.DataDoCancelamento = data;
                filterManager.SetItem(indice, opcao);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Same flow as LancaDataDoCancelamento with the roles swapped: it refuses a cancelled
        /// option and edits DataDoExercicio.
        /// </summary>
        public void LancaDataDoExercicio(int indice)
        {
            if (indice == filterManager.FilteredData.Count - 1)
                return;

            var opcao = filterManager.FilteredData[indice];
            view.showWaitCursor();
            opcao = Services.Vendas.ConsultaOpcaoDeVenda(Login.SessionId, opcao.Id);
            view.showDefaultCursor();
            if (opcao.DataDoCancelamento.HasValue)
            {
                view.showInfo("A opção está cancelada!");
                return;
            }
            var data = view.EditaDataAnulavel("Informe a data do exercício", opcao.DataDoExercicio);
            if (!data.HasValue)
                return;

            view.showWaitCursor();
            try
            {
                var result = Services.Vendas.AlteraDataDeExercicioDeOpcaoDeVenda(Login.SessionId, opcao.Id, data);
                opcao.TimeStamp = result.TimeStamp;
                opcao.DataDoExercicio = data;
                filterManager.SetItem(indice, opcao);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void LancaEmContasAReceber(int indice)
        {
            try
            {
                // The early returns still pass through finally, which resets the cursor.
                if (!IsInclusaoDePrevisaoHabilitada)
                    return;

                if (indice >= filterManager.FilteredData.Count)
                    return;

                var opcao = filterManager.FilteredData[indice];
                if (opcao.DataDoCancelamento.HasValue)
                {
                    view.showInfo("A opção está cancelada!");
                    return;
                }
                // With a null ValorContasAReceber the lifted >= yields false, so an option with
                // nothing launched continues; 0 launched against 1000 projected also continues,
                // while 1000 against 1000 stops here.
                if (opcao.ValorContasAReceber >= opcao.ValorLiquidoProjetado)
                {
                    view.showInfo("Contas a receber já lançadas!");
                    return;
                }
                // The client's IdContaCliente selects the accounting account that the forecast
                // entry debits.
                var unidadeDeNegocio = Cache.UnidadeDeNegocioCache.Consulta(opcao.IdUnidadeDeNegocio);
                var cliente = Cache.ClienteFornecedorCache.Consulta(opcao.IdComprador);
                var contaDeCliente = Cache.ContaContabilCache.ConsultaContaPorId(cliente.IdContaCliente);
                var moeda = Cache.MoedaCache.Consulta(opcao.IdMoeda);
                var previsao = criaContaAReceber(opcao, unidadeDeNegocio, cliente, contaDeCliente, moeda);
                // Only a confirmed edit counts; when EditaContaAReceber returns false the row's
                // total is left untouched.
                if (!view.EditaContaAReceber(previsao))
                    return;

                // Null is treated as zero: null plus 500 gives 500, and a later forecast of 300
                // brings it to 800.
                opcao.ValorContasAReceber = opcao.ValorContasAReceber.GetValueOrDefault() + previsao.ValorPrincipal;
            }
            catch (IndexOutOfRangeException)
            {
                //ignora.
            }
            catch (Exception e)
            {
                // Any other failure, including the missing-quote exception from criaContaAReceber,
                // is shown to the user instead of propagating.
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ConsultaContasAReceber(int indice)
        {
            try
            {
                if (!IsConsultaDeContasAReceberHabilitada)
                    return;

                if (indice >= filterManager.FilteredData.Count)
                    return;

                var opcao = filterManager.FilteredData[indice];
                // After the view call returns, the row's total is refreshed from the financial
                // service below.
                view.ConsultaContasAReceber("Opção de Venda", opcao.Id);

                //atualiza tabela.
                view.showWaitCursor();
                var result = Services.Financeiro2.ConsultaContasAReceberDeOrigemIdentificada(Login.SessionId, "Opção de Venda", opcao.Id);
                // A zero or negative total is stored as null, so LancaEmContasAReceber then sees
                // the option as having nothing launched.
                opcao.ValorContasAReceber = result.ValorPrincipal > 0m ? result.ValorPrincipal : (decimal?)null;
            }
            catch (IndexOutOfRangeException)
            {
                //ignora.
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void ConsultaLog(int indice)
        {
            try
            {
                // Like the date methods, skips the last filtered row; the catch below reports an
                // out-of-range index as no item selected.
                if (indice == filterManager.FilteredData.Count - 1)
                    return;

                var opcao = filterManager.FilteredData[indice];
                var desc = $"Opção de venda {opcao.Id}";
                view.ApresentaHistoricoDeTransacoes("OPÇÕES DE VENDA", opcao.Id, desc);
            }
            catch (ArgumentOutOfRangeException)
            {
                view.showInfo("Nenhum item selecionado!");
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
        }

        /// <summary>
        /// Builds the forecast receivable and its accounting entry from one option and its cached
        /// lookups; throws when a foreign currency has no quote date.
        /// </summary>
        private ContaAReceber criaContaAReceber(DataTransfer.DTO.OpcaoDeVendaDTO opcao, DataTransfer.DTO.UnidadeDeNegocioDTO unidadeDeNegocio, DataTransfer.DTO.ClienteFornecedorDTO cliente, DataTransfer.DTO.ContaContabilDTO contaDebito, DataTransfer.DTO.MoedaDTO moeda)
        {
            // All three dates take DataDoExercicio when set, otherwise DataDaOpcao. When IdMoeda
            // is 1 the principal is the projected net value itself; any other currency starts at 0
            // and is filled in by the conversion below.
            var parcela = new ContaAReceber
            {
                Tipo = "Previsao",
                IdMoeda = opcao.IdMoeda,
                IdEmpresa = opcao.IdVendedor,
                IdCliente = opcao.IdComprador,
                ValorPrincipal = opcao.IdMoeda == 1 ? opcao.ValorLiquidoProjetado : 0m,
                IdAnoAgricola = opcao.IdAnoAgricola,
                DataEmissao = opcao.DataDoExercicio ?? opcao.DataDaOpcao,
                DataVencimento = opcao.DataDoExercicio ?? opcao.DataDaOpcao,
                DataFluxoDeCaixa = opcao.DataDoExercicio ?? opcao.DataDaOpcao,
                NomeDoCliente = cliente?.Nome,
                Origem = "Opção de Venda",
                IdOrigem = opcao.Id,
                NumeroDocumento = $"Opção de Venda {opcao.Id}",
                IdUnidadeDeNegocio = opcao.IdUnidadeDeNegocio,
                NomeDaUnidadeDeNegocio = unidadeDeNegocio?.Nome,
                NomeFantasiaDoCliente = cliente?.NomeFantasia,
                NomeDaMoeda = moeda.Nome,
                RazaoSocialENomeFantasiaDoCliente = cliente.NomeENomeFantasia,
                SimboloDaMoeda = moeda.Simbolo
            };
            if (opcao.IdMoeda != 1)
            {
                // Without DataDaUltimaCotacao no conversion is possible, so the whole launch
                // aborts and the caller shows this message.
                if (!moeda.DataDaUltimaCotacao.HasValue)
                    throw new Exception("Moeda sem cotação no sistema!");

                // Initial and final exchange data both use the last purchase quote, so the
                // document opens with a single rate in an open exchange situation; its principal
                // is the amount in the foreign currency.
                parcela.DocumentoEmMoedaEstrangeira = new DataTransfer.DTO.DocumentoEmMoedaEstrangeiraDTO
                {
                    TipoDeDocumento = "Conta a Receber",
                    DataDoCambioFinal = moeda.DataDaUltimaCotacao.Value,
                    DataDoCambioInicial = moeda.DataDaUltimaCotacao.Value,
                    IdDocumento = parcela.Id,
                    IdMoeda = moeda.Id,
                    TaxaDeCambioFinal = moeda.ValorDaUltimaCotacaoCompra.Value,
                    TaxaDeCambioInicial = moeda.ValorDaUltimaCotacaoCompra.Value,
                    SituacaoDoCambio = Constants.VO.SituacaoDeCambioVO.EmAberto,
                    ValorPrincipal = opcao.ValorLiquidoProjetado
                };
                parcela.DocumentoEmMoedaEstrangeira.Calcula();
                // Replaces the 0 placeholder with the converted amount; this must happen before
                // the accounting entry is built, since its value and both lines copy
                // parcela.ValorPrincipal.
                parcela.ValorPrincipal = parcela.DocumentoEmMoedaEstrangeira.ValorPrincipalAoCambioFinal;
            };
            // A balanced two-line forecast entry: the client's account is debited, and a second
            // line credits the same amount with no account set, only the label text in its name.
            parcela.LancamentoContabil = new DataTransfer.DTO.LancamentoContabilDTO
            {
                DataReferencia = opcao.DataDoExercicio ?? opcao.DataDaOpcao,
                IdAnoAgricola = opcao.IdAnoAgricola,
                IdEmpresa = opcao.IdVendedor,
                IsPrevisao = true,
                NumeroDocumento = $"Opção de Venda {opcao.Id}",
                Origem = "ContasAReceber",
                Valor = parcela.ValorPrincipal,
                Partidas = new System.ComponentModel.BindingList<DataTransfer.DTO.LancamentoContabilDTO.Partida>
                {
                    new DataTransfer.DTO.LancamentoContabilDTO.Partida
                    {
                        CodigoReduzidoDaContaContabil = contaDebito.CodigoReduzido,
                        IdClienteFornecedor = cliente.Id,
                        IdContaContabil = contaDebito.Id,
                        NomeDaContaContabil = $"{contaDebito.CodigoReduzido} - {contaDebito.Nome}",
                        NomeDoClienteFornecedor = $"{cliente.Id} - {cliente.Nome}",
                        ValorDebito = parcela.ValorPrincipal
                    },
                    new DataTransfer.DTO.LancamentoContabilDTO.Partida
                    {
                        NomeDaContaContabil = "<INFORME A CONTA>",
                        ValorCredito = parcela.ValorPrincipal
                    }
                }
            };

            return parcela;
        }

        #endregion
    }
}
