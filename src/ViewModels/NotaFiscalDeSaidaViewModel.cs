/*
 * Backs the outgoing invoice form: it holds the invoice DTO, fills its pick lists from the caches,
 * and rewrites the invoice's copied fields whenever a selection changes. Each edit runs through
 * the view's dialogs and changes the invoice only when the dialog confirms. Changes to items,
 * nature, instalments, withholdings or order end in atualizaTotais. That method runs the
 * business-rule classes in a fixed sequence, from item values to instalments, and then notifies
 * the form. Salva recomputes the totals a last time, sends the invoice to the sales service, and
 * stores the id and time stamp returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GRBase.BusinessRules;
using GRBase.viewModel;
using Infra.Type;
using Presentation.Infra.Collections;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using static Constants.Enumeration;
using ClienteFornecedorVM = GarraNo.ViewModels.CTeViewModel.ClienteFornecedorVM;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// ViewModel da tela de cadastro de nota fiscal de saída: the header (company, registration,
    /// client, nature, delivery place), the items through the item editor, the totals, the
    /// withholdings, the instalments, the order and the agricultural data; saved through the
    /// server.
    /// </summary>
    public class NotaFiscalDeSaidaViewModel : VmBase
    {
        /// <summary>
        /// Every dialog, message and cursor change goes through this view, so the view model itself
        /// opens no window.
        /// </summary>
        private readonly INotaFiscalDeSaidaView view;

        public NotaFiscalDeSaidaViewModel(INotaFiscalDeSaidaView view, NotaFiscalDeSaidaDTO nota, bool isModoConsulta)
        {
            this.view = view;
            Nota = nota;
            IsModoConsulta = isModoConsulta;

            // Lists and dates are normalized before any total is computed, because atualizaTotais
            // sums Retencoes and a null list would throw.
            nota.Retencoes = nota.Retencoes ?? new List<NotaFiscalDeSaidaDTO.RetencaoDTO>();
            nota.Duplicatas = nota.Duplicatas ?? new List<NotaFiscalDeSaidaDTO.DuplicataDTO>();
            nota.DataDeEmissao = nota.DataDeEmissao == default ? DateTime.Today : nota.DataDeEmissao;
            nota.DataDeSaida = nota.DataDeSaida == default ? DateTime.Today : nota.DataDeSaida;

            // An inactive company or client stays in the list when it is the one already on the
            // invoice, so an older invoice still shows its own values.
            Empresas = Cache.EmpresaCache.Empresas.Where(e => e.Ativa || e.Id == nota.IdEmpresa).OrderBy(e => e.RazaoSocial).ToList();
            Clientes = Cache.ClienteFornecedorCache.Clientes.Where(c => c.Ativo || c.Id == nota.IdCliente).OrderBy(c => c.Nome).ToList();
            // These loads read the invoice's current ids, so they must follow the assignment of
            // Nota above.
            carregaInscricoes();
            carregaNaturezas();
            carregaLocaisDeEntrega();
            // Runs without recalculating withholdings, so the values stored on a loaded invoice
            // are kept.
            atualizaTotais();
        }

        #region Propriedades

        /// <summary>
        /// The single DTO that every setter and action writes into; the form binds to it through
        /// notify(nameof(Nota)).
        /// </summary>
        public NotaFiscalDeSaidaDTO Nota { get; }

        public bool IsModoConsulta { get; }

        public List<EmpresaDTO> Empresas { get; }

        public List<ClienteFornecedorDTO> Clientes { get; }

        /// <summary>
        /// Filled only by carregaInscricoes, so it holds the registrations of the selected company
        /// alone.
        /// </summary>
        public ExtendedBindingList<InscricaoEstadualDTO> InscricoesEstaduais { get; } = new ExtendedBindingList<InscricaoEstadualDTO>();

        public ExtendedObservableCollection<NaturezaDeOperacaoDTO> NaturezasDeOperacoes { get; } = new ExtendedObservableCollection<NaturezaDeOperacaoDTO>();

        public ExtendedObservableCollection<ClienteFornecedorVM> OpcoesDeLocaisDeEntrega { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();

        /// <summary>
        /// Another company brings its first registration.
        /// </summary>
        public int IdEmpresa
        {
            get => Nota.IdEmpresa;
            set
            {
                // The guard keeps a repeated selection from reloading the registrations and
                // resetting the registration already chosen.
                if (Nota.IdEmpresa == value) return;
                var empresa = Cache.EmpresaCache.Consulta(value);
                Nota.IdEmpresa = value;
                Nota.NomeDaEmpresa = empresa?.RazaoSocial;
                Nota.CnpjCpfDaEmpresa = empresa?.CnpjCpf;
                carregaInscricoes();
                // Goes through the property setter, so the series and registration text follow.
                // When the company has no registration, the value becomes null.
                IdInscricaoEstadual = InscricoesEstaduais.FirstOrDefault()?.Id;
                notify();
            }
        }

        /// <summary>
        /// The registration gives the note its series.
        /// </summary>
        public int? IdInscricaoEstadual
        {
            get => Nota.IdInscricaoEstadual;
            set
            {
                if (Nota.IdInscricaoEstadual == value) return;
                var inscricao = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == value);
                Nota.IdInscricaoEstadual = value;
                Nota.NumeroDaInscricaoEstadual = inscricao?.Numero;
                Nota.DescricaoDaInscricaoEstadual = inscricao?.Descricao;
                // A registration without a series, or no registration at all, leaves the invoice's
                // current series unchanged.
                Nota.SerieNotaFiscal = inscricao?.SerieNF ?? Nota.SerieNotaFiscal;
                notify();
                // The series is shown through the invoice, so the invoice is announced as well as
                // this id.
                notify(nameof(Nota));
            }
        }

        public int? IdCliente
        {
            // The invoice stores 0 for "no client"; the property turns it into null for the form.
            get => Nota.IdCliente == 0 ? (int?)null : Nota.IdCliente;
            set
            {
                // The comparison uses the property, not the raw field. Setting null while the
                // invoice holds 0 therefore does nothing.
                if (IdCliente == value) return;
                var cliente = Cache.ClienteFornecedorCache.Consulta(value);
                // An id the cache doesn't know stores 0 and clears every client field. For
                // example, setting 57 when no client 57 exists makes IdCliente read back as null.
                Nota.IdCliente = cliente?.Id ?? 0;
                Nota.NomeDoCliente = cliente?.Nome;
                Nota.NomeFantasiaDoCliente = cliente?.NomeFantasia;
                Nota.CnpjCpfDoCliente = cliente?.CnpjCpf;
                Nota.NumeroDaInscricaoEstadualDoCliente = cliente?.InscricaoEstadual;
                Nota.MunicipioDoCliente = cliente?.Municipio;
                Nota.IdContaContabilDoCliente = cliente?.IdContaCliente;
                notify();
            }
        }

        /// <summary>
        /// The items take the taxes of the nature chosen, the note its withholdings and the
        /// accounts of its rules, as a copied note does.
        /// </summary>
        public int? IdNaturezaDeOperacao
        {
            get => Nota.NaturezaDeOperacao?.Id;
            set
            {
                if (IdNaturezaDeOperacao == value) return;
                // A clone is stored, so rules that change the invoice's nature leave the cached
                // one untouched.
                Nota.NaturezaDeOperacao = CacheLocal.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == value)?.Clona();
                Nota.IdNaturezaDeOperacao = Nota.NaturezaDeOperacao?.Id;
                // The tax, withholding and accounting rules run only for a real nature. Clearing
                // it still recalculates totals, withholdings included.
                if (Nota.NaturezaDeOperacao != null)
                {
                    NotaFiscalDeSaidaBR.CarregaParametrizacaoTributaria(Nota);
                    NotaFiscalDeSaidaBR.GeraRetencoes(Nota);
                    NotaFiscalDeSaidaBR.AplicaRegraDeContabilizacao(Nota);
                }
                atualizaTotais(true);
                notify();
            }
        }

        /// <summary>
        /// The delivery place is a client's address: the manifests read its town and CEP.
        /// </summary>
        public int? IdLocalDeEntrega
        {
            get => Nota.LocalDeEntrega?.Id;
            set
            {
                if (IdLocalDeEntrega == value) return;
                var local = Cache.ClienteFornecedorCache.Consulta(value);
                // Only the id, CEP and town are copied. Later edits to the register reach the
                // invoice only when the place is set again.
                Nota.LocalDeEntrega = local == null ? null : new NotaFiscalDeSaidaDTO.LocalDeEntregaDTO { Id = local.Id, Cep = local.Cep, Municipio = local.Municipio };
                notify();
            }
        }

        #endregion

        #region Ações

        public void IncluiNaturezaDeOperacao()
        {
            try
            {
                var natureza = new NaturezaDeOperacaoDTO { IsAtiva = true, IdTipo = TipoDeNaturezaDeOperacaoVO.Saida.Id };
                // The invoice changes only when the dialog confirms.
                if (!view.EditaNaturezaDeOperacao(natureza, false)) return;
                // The setter looks the new id up in CacheLocal.NaturezasDeOperacoes, so the
                // refresh must come first or the id would not be found and the nature would become
                // null.
                AtualizaNaturezasDeOperacoes();
                IdNaturezaDeOperacao = natureza.Id;
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        public void AlteraNaturezaDeOperacao()
        {
            try
            {
                var id = IdNaturezaDeOperacao ?? throw new Exception("Nenhuma natureza de operação selecionada!");
                // The nature is read from the server, not from the cache, so the dialog edits its
                // stored state.
                var natureza = RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", id);
                if (!view.EditaNaturezaDeOperacao(natureza, false)) return;
                AtualizaNaturezasDeOperacoes();
                // The same id would be ignored, so it is cleared first to bring the altered taxes.
                IdNaturezaDeOperacao = null;
                IdNaturezaDeOperacao = id;
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        public void AtualizaNaturezasDeOperacoes()
        {
            try
            {
                CacheLocal.NaturezasDeOperacoes = null;
                carregaNaturezas();
                // The list object was replaced, so the selection is announced again for the combo
                // to pick it.
                notify(nameof(IdNaturezaDeOperacao));
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        public void IncluiLocalDeEntrega()
        {
            try
            {
                var local = new ClienteFornecedorDTO { IsCliente = true, Ativo = true };
                if (!view.EditaCliente(local)) return;
                // Adding to the cache lets the setter's Consulta find the new place and lets the
                // options list include it.
                Cache.ClienteFornecedorCache.Adiciona(local);
                carregaLocaisDeEntrega();
                IdLocalDeEntrega = local.Id;
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        /// <summary>
        /// The place's register is edited; the note takes its altered address.
        /// </summary>
        public void AlteraLocalDeEntrega()
        {
            try
            {
                var id = IdLocalDeEntrega;
                var local = Cache.ClienteFornecedorCache.Consulta(id) ?? throw new Exception("Nenhum local de entrega selecionado!");
                // The dialog edits a clone, so cancelling leaves the cached register as it was.
                // Copia writes the confirmed values back into the cached object.
                var copia = local.Clona();
                if (!view.EditaCliente(copia)) return;
                ClienteFornecedorDTO.Copia(copia, local);
                carregaLocaisDeEntrega();
                // As in AlteraNaturezaDeOperacao, clearing first defeats the same-id guard, so the
                // invoice's address copy is rebuilt from the altered register.
                IdLocalDeEntrega = null;
                IdLocalDeEntrega = id;
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        public void AtualizaOpcoesDeLocaisDeEntrega()
        {
            try
            {
                // The whole client and supplier cache is reloaded before the options are rebuilt
                // from it.
                Cache.ClienteFornecedorCache.Carrega();
                carregaLocaisDeEntrega();
                notify(nameof(IdLocalDeEntrega));
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        /// <summary>
        /// The new item takes the taxes of the note's nature, as the others did when it was chosen.
        /// </summary>
        public void IncluiItem()
        {
            var item = new NotaFiscalDeSaidaDTO.ItemDTO { ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO() };
            if (Nota.NaturezaDeOperacao != null)
                NotaFiscalDeSaidaBR.CarregaParametrizacaoTributaria(Nota, item);
            // A new item is always editable, whatever the consulta mode, and it joins Itens only
            // after the dialog confirms.
            if (!view.EditaItem(item, Nota, inscricao(), false)) return;
            Nota.Itens.Add(item);
            atualizaTotais(true);
        }

        public void AlteraItem(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            // In consulta mode the dialog opens read-only. Totals are recomputed only when it
            // confirms.
            if (item == null || !view.EditaItem(item, Nota, inscricao(), IsModoConsulta)) return;
            atualizaTotais(true);
        }

        public void ExcluiItem(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            // An item not in the list makes Remove return false, and nothing is recalculated.
            if (item == null || !Nota.Itens.Remove(item)) return;
            atualizaTotais(true);
        }

        public void EditaRetencoes()
        {
            // The net value is passed as the base for the dialog. After it confirms, withholdings
            // aren't recalculated, so the edited values stay and only their sum is taken.
            if (view.EditaRetencoes(Nota.Retencoes, Nota.ValorLiquido, IsModoConsulta))
                atualizaTotais();
        }

        public void EditaDadosAgropecuarios()
        {
            try
            {
                // A new object is given to the dialog when the invoice has none, and it is
                // attached only on confirmation.
                var dados = Nota.DadosAgropecuarios ?? new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO();
                if (view.EditaDadosAgropecuarios(dados, IsModoConsulta))
                    Nota.DadosAgropecuarios = dados;
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        /// <summary>
        /// The amount receivable is split by the rule asked: the n-th instalment falls due n
        /// periods after the issue.
        /// </summary>
        public void EditaParcelamento()
        {
            try
            {
                // The dialog opens with a monthly rule and as many instalments as the invoice has
                // now, at least one. With no instalments it offers 1, and with 3 it offers 3.
                var regra = new RegraDeParcelamentoDTO
                {
                    NumeroDeParcelas = Math.Max(1, Nota.Duplicatas.Count),
                    FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Mensal,
                    FormaDeTratamentoDeDiasNaoUteis = FormasDeTratamentoDeDiasNaoUteisEnum.Postergar,
                    FormaDeAjusteDeRestoDeDivisao = FormasDeAjusteDeRestoDeDivisaoEnum.UltimaParcela
                };
                if (!view.EditaRegraDeParcelamento(regra)) return;
                // The split is based on the amount receivable and the issue date, so it follows
                // the current totals.
                var previsao = new ContaAReceber { ValorPrincipal = Nota.ValorTotalParaRecebimento, DataEmissao = Nota.DataDeEmissao };
                // The generated instalments replace the old list as a whole, tagged with the
                // invoice's id.
                Nota.Duplicatas = ParcelamentoDePrevisaoFinanceira.Parcela(previsao, regra)
                    .Select(p => new NotaFiscalDeSaidaDTO.DuplicataDTO { IdNota = Nota.Id, NumeroParcela = p.NumeroParcela, DataVencimento = p.DataVencimento, Valor = p.ValorPrincipal })
                    .ToList();
                atualizaTotais();
            }
            catch (Exception ex) { view.showMessage(ex); }
        }

        /// <summary>
        /// An order of the note's company (and client, when chosen) is tied to the note, which
        /// takes its client; when the order has open forecasts, the one chosen becomes the note's
        /// instalment.
        /// </summary>
        public void SelecionaPedido()
        {
            try
            {
                view.showWaitCursor();
                var filtro = new FiltroDePedidosDeVendaDTO
                {
                    Periodo = new BasicPeriodoDTO(Nota.DataDeEmissao.Date.AddYears(-1), Nota.DataDeEmissao.Date),
                    IdsEmpresas = new List<int> { Nota.IdEmpresa },
                    IdsClientes = IdCliente == null ? new List<int>() : new List<int> { IdCliente.Value },
                    IsIncluirQualquerCliente = IdCliente == null
                };
                var pedidos = RestClient.Post<PedidosDeVendaDTO>("VendasAPI/ListaPedidosDeVenda", filtro);
                pedidos.Denormaliza();
                // The normal cursor comes back before the selection dialog opens. The finally
                // block restores it again on a cancel or an error.
                view.showDefaultCursor();
                var pedido = view.SelecionaPedido(pedidos);
                if (pedido == null) return;

                Nota.IdPedido = pedido.IdPedido;
                Nota.NumeroDoPedido = pedido.NumeroDoPedido;
                // Goes through the IdCliente setter, so all the client's fields on the invoice
                // follow the order's client.
                IdCliente = pedido.IdCliente;
                notify(nameof(Nota));

                // IdPedido.Value throws when the order has no id; the catch below shows that as a
                // message.
                var previsoes = Financeiro2.ListaContasAReceberDaOrigem(Login.SessionId, "Pedido de Venda", pedido.IdPedido.Value)
                    .Where(c => c.ValorRecebido == 0)
                    .Select(c => new PrevisaoDeContaAReceberDTO { Id = c.Id, NumeroParcela = c.NumeroParcela, DataVencimento = c.DataVencimento, Valor = c.ValorPrincipal })
                    .ToList();
                // The forecast dialog opens only when some open forecast exists.
                var previsao = previsoes.Any() ? view.SelecionaPrevisao(previsoes) : null;
                if (previsao == null) return;
                // All existing instalments are replaced by one "1/1" instalment linked to the
                // chosen forecast through IdContaAReceber.
                Nota.Duplicatas = new List<NotaFiscalDeSaidaDTO.DuplicataDTO>
                {
                    new NotaFiscalDeSaidaDTO.DuplicataDTO { IdNota = Nota.Id, IdContaAReceber = previsao.Id, NumeroParcela = "1/1", DataVencimento = previsao.DataVencimento }
                };
                atualizaTotais();
            }
            catch (Exception ex) { view.showMessage(ex); }
            finally { view.showDefaultCursor(); }
        }

        /// <summary>
        /// Totals the note, spreads the amount receivable over the instalments and stores it; the
        /// note takes the id and time stamp the server gives.
        /// </summary>
        public bool Salva()
        {
            try
            {
                view.showWaitCursor();
                if (string.IsNullOrWhiteSpace(Nota.NumeroNotaFiscal))
                    Nota.NumeroNotaFiscal = null;
                // Recomputing before sending makes the stored totals match the items and
                // instalments as they stand.
                atualizaTotais();
                var id = Vendas.SalvaNotaFiscalDeSaida(Login.SessionId, Nota);
                // On failure the catch returns false and the invoice keeps its previous id and
                // time stamp.
                Nota.Id = id.Id;
                Nota.TimeStamp = id.TimeStamp;
                return true;
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
                return false;
            }
            finally { view.showDefaultCursor(); }
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Totals the note; the withholdings follow their percentages when the items or the
        /// nature change, and otherwise keep the values edited in their dialog.
        /// </summary>
        private void atualizaTotais(bool recalculaRetencoes = false)
        {
            // The sequence matters: item values feed the invoice totals, and those feed the
            // withholdings. The amount receivable depends on the withholding total, and the
            // instalments depend on the amount receivable.
            Nota.Itens.ForEach(ItemDeNotaFiscalDeSaidaBR.Calcula);
            NotaFiscalDeSaidaBR.Totaliza(Nota);
            if (recalculaRetencoes)
                NotaFiscalDeSaidaBR.CalculaRetencoes(Nota);
            else
                Nota.ValorTotalDasRetencoes = Nota.Retencoes.Sum(r => r.Valor);
            NotaFiscalDeSaidaBR.CalculaValorTotalParaRecebimento(Nota);
            NotaFiscalDeSaidaBR.RecalculaDuplicatas(Nota);
            notify(nameof(Nota));
        }

        /// <summary>
        /// Searches the whole registration cache, not the filtered list, and returns null when the
        /// invoice has no registration.
        /// </summary>
        private InscricaoEstadualDTO inscricao() => CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == Nota.IdInscricaoEstadual);

        /// <summary>
        /// The invoice's own registration stays in the list even when it is inactive. The list is
        /// not sorted, so IdEmpresa picks the first in cache order.
        /// </summary>
        private void carregaInscricoes()
            => InscricoesEstaduais.Replace(CacheLocal.InscricoesEstaduais.Where(i => i.IdEmpresa == Nota.IdEmpresa && (i.Ativa || i.Id == Nota.IdInscricaoEstadual)));

        /// <summary>
        /// Only outgoing natures are offered, active ones plus the invoice's current one, sorted by
        /// name.
        /// </summary>
        private void carregaNaturezas()
            => NaturezasDeOperacoes.Replace(CacheLocal.NaturezasDeOperacoes.Where(n => n.IsSaida && (n.IsAtiva || n.Id == IdNaturezaDeOperacao)).OrderBy(n => n.Nome));

        /// <summary>
        /// Every active client or supplier can be a delivery place, each wrapped in a
        /// ClienteFornecedorVM for the combo.
        /// </summary>
        private void carregaLocaisDeEntrega()
            => OpcoesDeLocaisDeEntrega.Replace(Cache.ClienteFornecedorCache.ClientesFornecedores.Where(c => c.Ativo || c.Id == IdLocalDeEntrega).OrderBy(c => c.Nome).Select(c => new ClienteFornecedorVM(c)));

        #endregion
    }
}
