/*
 * Tests the sales freight list: authorising and cancelling payments, the checks that refuse a
 * selection, editing a transport document and viewing its accounting entry. FretesDeTeste answers
 * the list's dialog calls by running the real dialogs' save and validation code without showing
 * them. lista() loads the freights as the screen does and appends an empty totals item, and
 * indice() turns freight Ids into the row indices that the view model's commands take. Each test
 * gets its own test server, which Dispose releases.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using GRCompras.Views;
using GRPecuaria.Views;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class FretesDeVendasTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list's dialogs as the screen opens them: the authorisation saved by its OK, the
        /// transport document edited and saved by its OK.
        /// </summary>
        class FretesDeTeste : ViewDeTeste, IFretesDeVendasView
        {
            /// <summary>
            /// A hook that lets a test change the transport document before it is validated. By
            /// default it changes nothing.
            /// </summary>
            public Action<ConhecimentoDeTransporteDTO> Edicao = c => { };

            public bool EditaAutorizacaoDePagamento(AutorizacaoDePagamentoDeServicosDTO autorizacao)
            {
                var dialogo = new AutorizacaoDePagamentoDeServicosView(autorizacao);
                // The private Salva is invoked by reflection, so the dialog's own checks and save
                // run without the dialog being shown. Only a successful save leaves DialogResult
                // at OK.
                typeof(AutorizacaoDePagamentoDeServicosView).GetMethod("Salva", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialogo, null);
                return dialogo.DialogResult == DialogResult.OK;
            }

            public bool EditaConhecimento(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta)
            {
                Edicao(conhecimento);
                // The edit counts as accepted only if the transport document view's validation
                // passes.
                return new ConhecimentoDeTeste(conhecimento).Ok();
            }
        }

        internal class ConhecimentoDeTeste : ConhecimentoDeTransporteView
        {
            public ConhecimentoDeTeste(ConhecimentoDeTransporteDTO conhecimento) : base(conhecimento, false, false) { }
            /// <summary>
            /// Makes the protected Valida reachable from the tests.
            /// </summary>
            public bool Ok() => Valida();
        }

        /// <summary>
        /// Loads the freights as the screen does: the rows, then the totals row at the end.
        /// </summary>
        static FretesDeVendasViewModel lista(FretesDeTeste view, bool semAutorizacao = true, bool comAutorizacao = false)
        {
            // The two flags choose the freights without and with an authorised payment.
            var fretes = RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", semAutorizacao, comAutorizacao);
            var vm = new FretesDeVendasViewModel(view) { FilterManager = new FilterManager<FretesDeVendasDTO.Item>(fretes.Itens) };
            // The empty Item stands for the totals row at the end of the list, so the last index
            // is never a freight.
            vm.FilterManager.FilteredData.Add(new FretesDeVendasDTO.Item());
            return vm;
        }

        /// <summary>
        /// FindIndex returns -1 for an Id that is not in the list.
        /// </summary>
        static int indice(FretesDeVendasViewModel vm, int id) => vm.FilterManager.FilteredData.ToList().FindIndex(f => f.Id == id);

        [Fact]
        public void TelaListaOsFretesSemPagamentoAutorizadoComTotais()
        {
            using (var tela = new FretesDeVendasView())
            {
                tela.Show();
                var grid = (DataGridView)typeof(FretesDeVendasView).GetField("grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(tela);
                // The grid shows four freights and the totals row.
                Assert.Equal(5, grid.Rows.Count);
                var totais = (FretesDeVendasDTO.Item)grid.Rows[4].DataBoundItem;
                Assert.Equal(3512m, totais.ValorTotalLiquido);
                // 3962 gross over 118400 kg, per tonne.
                Assert.Equal(33.46m, totais.ValorPorTonelada);
                Assert.Equal("07.526.557/0001-00", ((FretesDeVendasDTO.Item)grid.Rows[1].DataBoundItem).CpfCnpjDaTransportadora);
            }
        }

        [Fact]
        public void AutorizaECancelaPagamentoDeFrete()
        {
            var view = new FretesDeTeste();
            var vm = lista(view);
            // Authorising freight 9101 sets its closing date to today and makes it the only
            // freight listed as authorised.
            vm.AutorizaPagamento(new[] { indice(vm, 9101) });
            Assert.Null(view.Mensagem);
            var frete = vm.FilterManager.FilteredData.Single(f => f.Id == 9101);
            Assert.Equal(DateTime.Today, frete.DataDeFechamento);
            var autorizados = RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", false, true).Itens;
            Assert.Equal(frete.IdAutorizacaoDePagamento, Assert.Single(autorizados).IdAutorizacaoDePagamento);

            // Cancelling the authorisation empties the authorised list, and all four freights
            // still show with both flags set.
            Financeiro.CancelaAutorizacaoDePagamentoDeServicos(Login.SessionId, frete.IdAutorizacaoDePagamento.Value);
            Assert.Empty(RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", false, true).Itens);
            Assert.Equal(4, RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", true, true).Itens.Count);
        }

        [Fact]
        public void AutorizacaoRecusaSelecaoInvalida()
        {
            var view = new FretesDeTeste();
            var vm = lista(view);
            // The message is cleared before each attempt, so every assertion sees only the message
            // of that attempt.
            void autoriza(params int[] ids) { view.Mensagem = null; vm.AutorizaPagamento(ids.Select(id => indice(vm, id))); }

            // The selection mixes freights of two carriers, which is refused.
            autoriza(9101, 9103);
            Assert.Equal("Para esta operação selecione apenas fretes da mesma transportadora!", view.Mensagem);
            // Freight 9104 has not been accounted yet.
            autoriza(9104);
            Assert.Equal("Um ou mais fretes ainda não foram contabilizados!", view.Mensagem);
            // Freight 9103's delivery has not been confirmed.
            autoriza(9103);
            Assert.Equal("Para esta operação seleciona apenas fretes com entrega confirmada!", view.Mensagem);
            view.Mensagem = null;
            // The last index is the totals item added by lista().
            vm.AutorizaPagamento(new[] { vm.FilterManager.FilteredData.Count - 1 });
            Assert.Equal("Selecione um registro válido.", view.Mensagem);

            // A value changed on the server since the list was read: declined, nothing authorised.
            vm.FilterManager.FilteredData.Single(f => f.Id == 9102).ValorTotalLiquido = 800m;
            // Declining the confirmation leaves no message and authorises nothing.
            view.Confirmacao = false;
            autoriza(9102);
            Assert.Null(view.Mensagem);
            Assert.Empty(RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", false, true).Itens);

            view.Confirmacao = true;
            autoriza(9102);
            // The second call finds 9102 already authorised by the first.
            autoriza(9102);
            Assert.Equal("Para esta operação selecione apenas fretes com pagamento ainda não autorizado!", view.Mensagem);
        }

        [Fact]
        public void AlteraConhecimentoRecalculaOFreteEBloqueiaOAutorizado()
        {
            // The edit sets R$ 70 per tonne and a discount of 100 kg at 0.40, from which the
            // server recalculates the totals.
            var view = new FretesDeTeste { Edicao = c => { c.ValorPorTonelada = 70m; c.PesoBaseDesconto = 100; c.PrecoDesconto = 0.4m; } };
            var vm = lista(view);
            Assert.True(vm.AlteraConhecimento(new[] { indice(vm, 9102) }));
            var conhecimento = Compras.ConsultaConhecimentoDeTransporte(null, 9102);
            // 14.2 t × 70 = 994.00, less 100 kg × 0.40 = 40.00.
            Assert.Equal(994m, conhecimento.ValorTotalBruto);
            Assert.Equal(954m, conhecimento.ValorTotalLiquido);

            // A discount of 100 kg × 100 = 10000 would exceed the 994 gross, so the server refuses
            // it and keeps 954.
            conhecimento.PrecoDesconto = 100m;
            Assert.Equal("O desconto excede o valor do frete!", Assert.ThrowsAny<Exception>(() => Compras.SalvaConhecimentoDeTransporte(null, conhecimento)).Message);
            Assert.Equal(954m, Compras.ConsultaConhecimentoDeTransporte(null, 9102).ValorTotalLiquido);

            // Once 9101 is authorised, its transport document can be changed neither through the
            // list nor directly on the server.
            vm.AutorizaPagamento(new[] { indice(vm, 9101) });
            Assert.False(vm.AlteraConhecimento(new[] { indice(vm, 9101) }));
            Assert.Equal("Operação não permitida para fretes com pagamento autorizado!", view.Mensagem);
            Assert.Contains("pagamento autorizado", Assert.ThrowsAny<Exception>(() => Compras.SalvaConhecimentoDeTransporte(null, Compras.ConsultaConhecimentoDeTransporte(null, 9101))).Message);
        }

        [Fact]
        public void LancamentoContabilDoFreteTemDebitosIguaisACreditos()
        {
            var view = new FretesDeTeste();
            var vm = lista(view);
            // The accounting entry of freight 9101 must balance: 750 debited to the freight
            // expense account and credited to suppliers.
            vm.ConsultaLancamentoContabil(new[] { indice(vm, 9101) });
            var partidas = view.Lancamento.Partidas;
            Assert.Equal(750m, partidas.Sum(p => p.ValorDebito));
            Assert.Equal(partidas.Sum(p => p.ValorDebito), partidas.Sum(p => p.ValorCredito));
            Assert.Equal(new[] { "421 - Fretes sobre vendas", "211 - Fornecedores" }, partidas.Select(p => p.NomeDaContaContabil));

            // Freight 9104 has not been accounted, so it has no entry.
            vm.ConsultaLancamentoContabil(new[] { indice(vm, 9104) });
            Assert.Equal("Lançamento não encontrado!", view.Mensagem);
        }
    }
}
