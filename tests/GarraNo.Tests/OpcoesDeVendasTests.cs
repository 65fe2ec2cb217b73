/*
 * Runs the sales-option screens end to end against a local server loaded fresh from the data file.
 * Each test builds the list through ListaDeTeste, drives OpcoesDeVendasViewModel or the
 * maintenance and cancellation view models, and then reads the saved state back through Vendas or
 * the REST client rather than trusting the view model. The tests depend on option ids in that
 * data: in crop year 2, id 1 is open and id 2 is cancelled, and id 3 is already exercised. Crop
 * year 2's list holds rows 1 and 2 followed by the totals row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.classes;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// Shares the "Servidor" collection so xUnit runs this class serially with the other server
    /// tests, because they all rewrite the client's static server address, login and caches.
    /// </summary>
    [Collection("Servidor")]
    public class OpcoesDeVendasTests : IDisposable
    {
        /// <summary>
        /// A field initializer, so every test gets its own instance and therefore a new server
        /// reloaded from the data file; Dispose stops it and restores the culture.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list: loads the options of a crop year with the totals row last, as
        /// OpcoesDeVendasView does; the receivable editor saves what it is given, as
        /// ContaAReceberView does.
        /// </summary>
        class ListaDeTeste : ViewDeTeste, IOpcoesDeVendasView
        {
            /// <summary>
            /// The view model is handed this same FilterManager, so row values it updates, such as
            /// ValorContasAReceber, can be read back here.
            /// </summary>
            public readonly FilterManager<OpcaoDeVendaDTO> Opcoes = new FilterManager<OpcaoDeVendaDTO>();
            /// <summary>
            /// The last receivable the view model asked to edit; it stays null when the view model
            /// refuses before opening the editor.
            /// </summary>
            public ContaAReceber Conta;
            public string Consultadas;

            public ListaDeTeste(int idAnoAgricola)
            {
                Opcoes.ReplaceOriginalData(Vendas.ListaOpcoesDeVendas(null, idAnoAgricola));
                // The totals row keeps the default Id of 0, which is why the first test expects
                // ids 1, 2, 0 and why Indice never matches it for a real option.
                Opcoes.FilteredData.Add(new OpcaoDeVendaDTO { NomeDoComprador = "TOTAIS" });
            }

            /// <summary>
            /// Returns -1 when the id is not loaded; tests only pass ids known to be in the crop
            /// year's list.
            /// </summary>
            public int Indice(int id) => Opcoes.FilteredData.ToList().FindIndex(o => o.Id == id);

            public bool EditaContaAReceber(ContaAReceber contaAReceber)
            {
                Conta = contaAReceber;
                // Saves at once and writes the new id back, so later asserts and the delete in the
                // currency test can use Conta.Id; returning true acts as a confirmed dialog.
                contaAReceber.Id = Financeiro2.SalvaContaAReceber(null, contaAReceber);
                return true;
            }

            public bool ConsultaContasAReceber(string origem, int idOrigem)
            {
                // Joins origin and id with a space, e.g. "Opção de Venda" and 1 give "Opção de
                // Venda 1".
                Consultadas = origem + " " + idOrigem;
                return true;
            }
        }

        /// <summary>
        /// Returns a new DTO on each call, for crop year 2 with a 2% discount rate, so no two tests
        /// share an option object.
        /// </summary>
        static OpcaoDeVendaDTO nova() => new OpcaoDeVendaDTO { IdAnoAgricola = 2, DataDaOpcao = new DateTime(2025, 12, 1), TaxaDeDescontos = 2 };

        [Fact]
        public void IncluiAlteraExerceCancelaEConsultaLogDeOpcoes()
        {
            var lista = new ListaDeTeste(2);
            Assert.Equal(new[] { 1, 2, 0 }, lista.Opcoes.FilteredData.Select(o => o.Id));
            Assert.Equal(124110m, lista.Opcoes.FilteredData[0].ValorLiquidoProjetado);

            var opcao = nova();
            var editor = new ViewDeTeste();
            // Saving is expected to close the editor, fill the buyer's name from IdComprador and
            // store the crop year as the user's preference.
            var manutencao = new ManutencaoDeOpcaoDeVendaViewModel(editor, opcao) { IdProduto = 1, IdVendedor = 1, IdUnidadeDeNegocio = 2, IdMoeda = 1, IdComprador = 2, Quantidade = 1000, Preco = 2.5m };
            manutencao.Salva();
            Assert.True(editor.Fechada);
            Assert.Equal("Cooperativa Agroindustrial Vale Verde", opcao.NomeDoComprador);
            Assert.Equal("2", Login.GetPreferencia("ID_ANO_AGRICOLA"));

            opcao = Vendas.ConsultaOpcaoDeVenda(null, opcao.Id);
            // Only the quantity changes: 2000 at 2.5 gives 5000, and the 2% discount leaves the
            // 4900 projected net value checked below.
            new ManutencaoDeOpcaoDeVendaViewModel(editor, opcao) { Quantidade = 2000 }.Salva();
            Assert.Equal(4900m, Vendas.ConsultaOpcaoDeVenda(null, opcao.Id).ValorLiquidoProjetado);

            // A new list reloads from the server so it contains the option just saved; Data is the
            // date the exercise is expected to take.
            lista = new ListaDeTeste(2) { Data = new DateTime(2026, 2, 10) };
            var vm = new OpcoesDeVendasViewModel(lista, lista.Opcoes);
            vm.LancaDataDoExercicio(lista.Indice(opcao.Id));
            Assert.Equal(new DateTime(2026, 2, 10), Vendas.ConsultaOpcaoDeVenda(null, opcao.Id).DataDoExercicio);

            // The option cancelled in dados.json refuses an exercise date.
            vm.LancaDataDoExercicio(lista.Indice(2));
            Assert.Equal("A opção está cancelada!", lista.Mensagem);
            // The refusal must leave the cancelled option's exercise date empty on the server.
            Assert.Null(Vendas.ConsultaOpcaoDeVenda(null, 2).DataDoExercicio);

            var outra = Vendas.ConsultaOpcaoDeVenda(null, 1);
            // The date is pt-BR text, dd/MM/yyyy, read under the culture the server helper sets.
            var cancelamento = new CancelamentoDeOpcaoDeVendaViewModel(editor, outra) { DataDoCancelamento = "05/01/2026" };
            cancelamento.Salva();
            Assert.Equal(new DateTime(2026, 1, 5), Vendas.ConsultaOpcaoDeVenda(null, 1).DataDoCancelamento);

            vm.ConsultaLog(lista.Indice(opcao.Id));
            Assert.Equal("OPÇÕES DE VENDA " + opcao.Id, lista.Historico);
            // The log is per option id, so the cancellation of option 1 does not appear; only this
            // option's inclusion, alteration and exercise are listed, in that order.
            Assert.Equal(new[] { "Inclusão", "Alteração", "Data do exercício: 10/02/2026" },
                         RestClient.Get<List<TransacaoDTO>>("AdministracaoAPI/Transacoes", "OPÇÕES DE VENDA", opcao.Id).Select(t => t.Operacao));
        }

        [Fact]
        public void LancaEConsultaContasAReceberUmaVezSo()
        {
            var lista = new ListaDeTeste(2);
            var vm = new OpcoesDeVendasViewModel(lista, lista.Opcoes);
            // Row 0 is option 1; the receivable takes the option's projected net value, has "112 -
            // Clientes" as its first entry, and the row's receivable total is updated.
            vm.LancaEmContasAReceber(0);
            Assert.Null(lista.Mensagem);
            Assert.Equal((124110m, "Opção de Venda", 1, "112 - Clientes"),
                         (lista.Conta.ValorPrincipal, lista.Conta.Origem, lista.Conta.IdOrigem.Value, lista.Conta.LancamentoContabil.Partidas[0].NomeDaContaContabil));
            Assert.Equal("Trading Grãos do Cerrado S.A.", lista.Conta.NomeDoCliente);
            Assert.Equal(124110m, lista.Opcoes.FilteredData[0].ValorContasAReceber);

            // Once the row carries a receivable total the same launch is refused.
            vm.LancaEmContasAReceber(0);
            Assert.Equal("Contas a receber já lançadas!", lista.Mensagem);

            // Consulting re-reads the total from the server.
            lista = new ListaDeTeste(2);
            vm = new OpcoesDeVendasViewModel(lista, lista.Opcoes);
            // Clearing the total shows that the consult reloads it from the server instead of
            // keeping the row's value.
            lista.Opcoes.FilteredData[0].ValorContasAReceber = null;
            vm.ConsultaContasAReceber(0);
            Assert.Equal("Opção de Venda 1", lista.Consultadas);
            Assert.Equal(124110m, lista.Opcoes.FilteredData[0].ValorContasAReceber);
            // Only one receivable exists for the option, so the refused second launch created
            // nothing.
            Assert.Single(Financeiro2.ListaContasAReceberDaOrigem(null, "Opção de Venda", 1));

            // A cancelled option takes no receivable.
            vm.LancaEmContasAReceber(1);
            Assert.Equal("A opção está cancelada!", lista.Mensagem);
        }

        [Fact]
        public void ContaAReceberEmMoedaEstrangeiraUsaACotacaoEMoedaSemCotacaoERecusada()
        {
            var opcao = nova();
            // 1000 at 0.2 with no discount is 200 in currency 2, the foreign document's value; the
            // local principal and credit are that amount converted at the currency's quotation.
            new ManutencaoDeOpcaoDeVendaViewModel(new ViewDeTeste(), opcao) { IdProduto = 2, IdVendedor = 1, IdUnidadeDeNegocio = 2, IdMoeda = 2, IdComprador = 1, Quantidade = 1000, Preco = 0.2m, TaxaDeDescontos = 0 }.Salva();
            var lista = new ListaDeTeste(2);
            new OpcoesDeVendasViewModel(lista, lista.Opcoes).LancaEmContasAReceber(lista.Indice(opcao.Id));
            Assert.Equal(1142.46m, lista.Conta.ValorPrincipal);
            Assert.Equal(200m, lista.Conta.DocumentoEmMoedaEstrangeira.ValorPrincipal);
            Assert.Equal(1142.46m, lista.Conta.LancamentoContabil.Partidas[1].ValorCredito);

            // Deleting the receivable clears the way, so the next attempt can fail only for the
            // missing quotation.
            RestClient.Post("FinanceiroAPI/ExcluiContaAReceber", lista.Conta.Id);
            // MoedaCache is static and shared, so the finally reloads it for the tests that
            // follow.
            Facilities.Caches.Cache.MoedaCache.Moedas.Single(m => m.Id == 2).DataDaUltimaCotacao = null;
            try
            {
                lista = new ListaDeTeste(2);
                new OpcoesDeVendasViewModel(lista, lista.Opcoes).LancaEmContasAReceber(lista.Indice(opcao.Id));
                Assert.Equal("Moeda sem cotação no sistema!", lista.Mensagem);
                // The refusal comes before the editor is called, so Conta stays null.
                Assert.Null(lista.Conta);
            }
            finally { Facilities.Caches.Cache.MoedaCache.Carrega(); }
        }

        [Fact]
        public void EditoresRecusamOpcaoIncompletaECancelamentoSemData()
        {
            var editor = new ViewDeTeste();
            // A rate of exactly 100 is refused as well; all missing fields are reported together
            // in one message and the editor is not closed.
            new ManutencaoDeOpcaoDeVendaViewModel(editor, new OpcaoDeVendaDTO { TaxaDeDescontos = 100 }).Salva();
            foreach (var erro in new[] { "Ano agrícola não informado!", "Produto não informado!", "Comprador não informado!", "Data da opção não informada!",
                                         "Quantidade não informada!", "Preço não informado!", "Taxa de descontos deve estar entre 0 e 100%!" })
                Assert.Contains(erro, editor.Mensagem);
            Assert.Null(editor.Fechada);

            // 31/02 is not a real date and counts as not informed; the option stays uncancelled.
            new CancelamentoDeOpcaoDeVendaViewModel(editor, Vendas.ConsultaOpcaoDeVenda(null, 1)) { DataDoCancelamento = "31/02/2026" }.Salva();
            Assert.Equal("Data do cancelamento não informada!", editor.Mensagem.Trim());
            Assert.Null(Vendas.ConsultaOpcaoDeVenda(null, 1).DataDoCancelamento);
        }

        /// <summary>
        /// The editor of option 1 (Trading, Soja) keeps its buyer and product, and reads the
        /// quantity typed as the field shows it ("90.000", pt-BR).
        /// </summary>
        [Fact]
        public void EditorDaOpcaoMantemSeusValoresELeAQuantidadeComoMostrada()
        {
            var opcao = Vendas.ConsultaOpcaoDeVenda(null, 1);
            var (comprador, produto) = (opcao.IdComprador, opcao.IdProduto);
            // A real WinForms form; its fields sit in one TableLayoutPanel, each value control
            // placed right after its label.
            using (var tela = new GarraNo.Views.ManutencaoDeOpcaoDeVendaView(opcao))
            {
                tela.Show();
                var campos = tela.Controls.OfType<TableLayoutPanel>().Single().Controls.Cast<Control>().ToList();
                var quantidade = campos[campos.FindIndex(c => c.Text.StartsWith("Quantidade")) + 1];
                // The field shows the thousands separator of pt-BR, so typing "90.000" must save
                // 90000, not 90.
                Assert.Equal("60.000", quantidade.Text);
                quantidade.Text = "90.000";
                // ValidateChildren pushes the typed text into the bindings before OK is clicked.
                tela.ValidateChildren();
                tela.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.OK, tela.DialogResult);
            }
            var salva = Vendas.ConsultaOpcaoDeVenda(null, 1);
            Assert.Equal((comprador, produto, 90000m), (salva.IdComprador, salva.IdProduto, salva.Quantidade));
        }

        [Fact]
        public void OpcaoExercidaNaoSeCancelaNemSeAltera()
        {
            // In crop year 1 the first row is an exercised option, which cannot be cancelled.
            var lista = new ListaDeTeste(1) { Data = new DateTime(2025, 4, 1) };
            new OpcoesDeVendasViewModel(lista, lista.Opcoes).LancaDataDoCancelamento(0);
            Assert.Equal("A opção já foi exercida!", lista.Mensagem);

            var exercida = Vendas.ConsultaOpcaoDeVenda(null, 3);
            // The same rules hold when Vendas is called directly: the server throws, and an
            // exercise date before the option's date is refused too.
            Assert.Contains("já foi exercida", Assert.ThrowsAny<Exception>(() => Vendas.AlteraDataDeCancelamentoDeOpcaoDeVenda(null, 3, new DateTime(2025, 4, 1))).Message);
            Assert.Contains("não pode ser alterada", Assert.ThrowsAny<Exception>(() => Vendas.SalvaOpcaoDeVenda(null, exercida)).Message);
            Assert.Contains("anterior à data da opção", Assert.ThrowsAny<Exception>(() => Vendas.AlteraDataDeExercicioDeOpcaoDeVenda(null, 1, new DateTime(2025, 1, 1))).Message);
        }
    }
}
