/*
 * Tests of the delivery-confirmation list, its single-confirmation editor and the invoice calls,
 * run against a ServidorDeTeste created and disposed around each test. Every list starts from a
 * filter stored as the user preference "FiltroDeConfirmacoesDeEntrega", which the view model reads
 * when it is constructed, so the preference must be written first. The dialogs the list opens are
 * replaced by ConfirmacoesDeTeste, whose delegates act as the user would. Failures surface as
 * messages, in view.Mensagem for the list and in the ServicosDeTeste's Mensagem for the editor, or
 * as an Exception thrown by the Vendas calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using GRBase.faturamento.Views;
using Newtonsoft.Json;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// xUnit runs the tests of classes in the same collection one after another, never in parallel.
    /// </summary>
    [Collection("Servidor")]
    public class ConfirmacoesDeEntregaTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test and calls Dispose after it, so
        /// each test gets a server of its own.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list's dialogs: the note and confirmation editors do what the test tells them; the
        /// invoice editor is the real one, saved as its OK does.
        /// </summary>
        class ConfirmacoesDeTeste : ViewDeTeste, IConfirmacoesDeEntregaView
        {
            /// <summary>
            /// Both defaults answer false, as a cancelled dialog would; tests that need a saved
            /// confirmation or an edited note replace them.
            /// </summary>
            public Func<NotaFiscalDeSaidaDTO, bool> Nota = n => false;
            public Func<ConfirmacaoDeEntregaViewModel, bool> Confirmacao = vm => false;
            public ServicosDeTeste Servicos = new ServicosDeTeste();
            public bool EditaNota(NotaFiscalDeSaidaDTO nota, bool isModoConsulta) => Nota(nota);
            /// <summary>
            /// Each call builds a new editor view model over the view's shared Servicos, so the
            /// editor's messages land in Servicos.Mensagem and not in the list's view.Mensagem.
            /// </summary>
            public bool EditaConfirmacaoEntrega(ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta)
                => Confirmacao(new ConfirmacaoDeEntregaViewModel(Servicos, confirmacao, isModoConsulta));
            public bool EditaFatura(FaturaDTO fatura, bool modoConsulta)
            {
                // The real invoice form is disposed once it is saved, and whatever Salva answers
                // is the dialog's result.
                using (var tela = new FaturaView(fatura, modoConsulta))
                    return tela.Salva();
            }
        }

        /// <summary>
        /// The list over the first ten days of December 2026: notes 2101 and 2102 (contract
        /// CV-001/2025), 2103 (CV-002/2025) and 1 (no contract), then the totals row.
        /// </summary>
        static ConfirmacoesDeEntregaViewModel lista(ConfirmacoesDeTeste view)
        {
            // The view model reads this preference in its constructor, so writing it after the
            // next line would leave the list on its earlier filter.
            Login.SetPreferencia("FiltroDeConfirmacoesDeEntrega", JsonConvert.SerializeObject(new FiltroDeConfirmacoesDeEntregaDTO
            {
                Periodo = new BasicPeriodoDTO(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10))
            }));
            return new ConfirmacoesDeEntregaViewModel(view);
        }

        /// <summary>
        /// Confirms note 2101 as a user would: 45,000 gross less 15,100 tare on arrival, the soy
        /// table with 2% impurity (1 point over: 299 kg) and 15% moisture (1 point at 1.5% of the
        /// 29,601 left: 444 kg), the clean and dry weight as the quantity, at 2.00 a kg.
        /// </summary>
        static bool confirmaComClassificacao(ConfirmacaoDeEntregaViewModel vm)
        {
            vm.DataDaEntrega = "08/12/2026";
            vm.PesoBrutoEntrada = 45000;
            vm.TaraEntrada = 15100;
            // The selector gets the available tables and picks the first whose caption starts with
            // "Soja".
            vm.IncluiClassificacaoDeEntrada(tabelas => tabelas.First(t => t.Caption.StartsWith("Soja")));
            vm.CopiaPesoLiquido();
            vm.ClassificacaoDeEntrada.Itens.First(i => i.NomeDaVariavel == "Impureza").Leitura = 2m;
            vm.ClassificacaoDeEntrada.Itens.First(i => i.NomeDaVariavel == "Umidade").Leitura = 15m;
            // The readings must be set before this copy: without them it copies the plain 29,900
            // net weight, as PesoLimpoESecoCopiadoDepoisDoPrecoRecalculaOValorTotal shows.
            vm.CopiaPesoLimpoESeco();
            vm.ValorUnitarioEntrada = 2m;
            return vm.SalvaConfirmacao();
        }

        [Fact]
        public void ListaAsNotasDoFiltroComTotais()
        {
            var view = new ConfirmacoesDeTeste();
            var vm = lista(view);
            using (var tela = new ConfirmacoesDeEntregaView())
            {
                tela.Show();
                // Find searches the child controls as well; Single fails unless exactly one
                // control is named "grid".
                var grid = (DataGridView)tela.Controls.Find("grid", true).Single();
                // The last bound row is the totals row, with a null note number.
                var linhas = grid.Rows.Cast<DataGridViewRow>().Select(r => (ConfirmacoesDeEntregaViewModel.ConfirmacaoVM)r.DataBoundItem).ToList();
                Assert.Equal(new int?[] { 2101, 2102, 2103, 1, null }, linhas.Select(c => c.NumeroNotaFiscal));
                Assert.Equal(108000m, linhas.Last().QuantidadeLiquidaSaida);
                Assert.Equal("Trading Grãos do Cerrado S.A.", linhas[0].NomeDoCliente);
                Assert.Equal("CV-001/2025", linhas[0].NumeroDoContrato);

                var antes = DateTime.Now.AddSeconds(-1);
                // The export handler is private, so it is called by reflection with a null sender.
                // The test passes when the newest .xlsx in FileWriter.Pasta was written no earlier
                // than one second before the call.
                typeof(ConfirmacoesDeEntregaView).GetMethod("miExportarParaExcel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { null, EventArgs.Empty });
                Assert.True(new DirectoryInfo(FileWriter.Pasta).GetFiles("*.xlsx").Max(f => f.LastWriteTime) >= antes);
            }

            // Sorting by note number puts note 1 first but keeps the totals row last, with the
            // same 108,000.
            vm.OrdenaConfirmacoes("NumeroNotaFiscal");
            Assert.Equal(new int?[] { 1, 2101, 2102, 2103, null }, vm.Confirmacoes.Select(c => c.NumeroNotaFiscal));
            Assert.Equal(108000m, vm.Confirmacoes.Last().QuantidadeLiquidaSaida);

            // This stands in for the auto-filter dialog and selects only the option captioned
            // CV-001/2025.
            view.OpcoesDeAutoFiltro = opcoes => opcoes.ForEach(o => o.IsSelected = o.Caption == "CV-001/2025");
            vm.FiltraConfirmacoesComAutoFiltro("NumeroDoContrato");
            Assert.True(vm.FiltroAtivado("NumeroDoContrato"));
            Assert.Equal(new int?[] { 2101, 2102, null }, vm.Confirmacoes.Select(c => c.NumeroNotaFiscal));
            // With only 2101 and 2102 left, the totals row falls from 108,000 to 58,000, so the
            // totals follow the filter.
            Assert.Equal(58000m, vm.Confirmacoes.Last().QuantidadeLiquidaSaida);

            // The client chooser answers id 2. After AplicaFiltro only 2103 and the totals row
            // remain, although the contract auto-filter had hidden 2103, so that column filter
            // does not last through AplicaFiltro.
            view.IdsEscolhidos = new[] { 2 }.ToList();
            vm.SelecionaClientes();
            vm.AplicaFiltro();
            Assert.Equal(new int?[] { 2103, null }, vm.Confirmacoes.Select(c => c.NumeroNotaFiscal));
            Assert.Null(view.Mensagem);
        }

        /// <summary>
        /// A stored filter may name a company and a client no longer in the register: the captions
        /// fall back to the generic ones.
        /// </summary>
        [Fact]
        public void FiltroGuardadoComEmpresaEClienteForaDoCadastroMostraORotuloGenerico()
        {
            Login.SetPreferencia("FiltroDeConfirmacoesDeEntrega", JsonConvert.SerializeObject(new FiltroDeConfirmacoesDeEntregaDTO
            {
                Periodo = new BasicPeriodoDTO(new DateTime(2026, 12, 1), new DateTime(2026, 12, 10)),
                IsFiltrarEmpresas = true, IdsEmpresas = new[] { 99 }.ToList(),
                IsFiltrarClientes = true, IdsClientes = new[] { 99 }.ToList()
            }));
            var vm = new ConfirmacoesDeEntregaViewModel(new ConfirmacoesDeTeste());
            Assert.Equal("Empresas", vm.NomesDasEmpresas);
            Assert.Equal("Clientes", vm.NomesDosClientes);
        }

        [Fact]
        public void ConfirmaAEntregaDescontandoUmidadeEImpureza()
        {
            var view = new ConfirmacoesDeTeste { Confirmacao = confirmaComClassificacao };
            var vm = lista(view);
            // The argument holds list row indexes, not note ids; row 0 is note 2101.
            vm.ConfirmaEntrega(new[] { 0 });
            Assert.Null(view.Mensagem);
            Assert.Null(view.Servicos.Mensagem);
            var linha = vm.Confirmacoes[0];
            // The bound quantity is 45,000 less 15,100 = 29,900. The discounts are 299 + 444 =
            // 743, the net is 29,900 − 743 = 29,157, and its value at 2.00 is 58,314.
            Assert.Equal(29900m, linha.QuantidadeBrutaConfirmada);
            Assert.Equal(743m, linha.QuantidadeDescontosConfirmada);
            Assert.Equal(29157m, linha.QuantidadeLiquidaConfirmada);
            Assert.Equal(58314m, linha.ValorLiquidoConfirmado);
            // The difference is the confirmed 29,157 less the note's 30,000, giving −843.
            Assert.Equal(-843m, linha.DiferencaQuantidade);

            // The server computes the same when the list is read again.
            vm.Atualiza();
            Assert.Equal(29157m, vm.Confirmacoes[0].QuantidadeLiquidaConfirmada);
            // "08/12/2026" is read day first, as 8 December.
            Assert.Equal(new DateTime(2026, 12, 8), vm.Confirmacoes[0].DataDaConfirmacaoDeEntrega);
        }

        /// <summary>
        /// The price typed before the clean and dry weight is copied: the total follows the copied
        /// quantity.
        /// </summary>
        [Fact]
        public void PesoLimpoESecoCopiadoDepoisDoPrecoRecalculaOValorTotal()
        {
            var vm = new ConfirmacaoDeEntregaViewModel(new ServicosDeTeste(), Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, 9101), false);
            // The price is set first here, yet the total still ends up 29,900 × 2 = 59,800, so
            // copying the quantity recomputes the total.
            vm.ValorUnitarioEntrada = 2m;
            vm.PesoBrutoEntrada = 45000;
            vm.TaraEntrada = 15100;
            vm.IncluiClassificacaoDeEntrada(tabelas => tabelas.First(t => t.Caption.StartsWith("Soja")));
            vm.CopiaPesoLiquido();
            // No classification readings are set, so the clean and dry weight equals the net
            // weight of 29,900.
            vm.CopiaPesoLimpoESeco();
            Assert.Equal(29900m, vm.QuantidadeEntrada);
            Assert.Equal(59800m, vm.ValorTotalEntrada);
        }

        [Fact]
        public void ConfirmacaoSemDataOuAntesDaEmissaoERecusada()
        {
            var confirmacao = Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, 9101);
            var servicos = new ServicosDeTeste();
            var vm = new ConfirmacaoDeEntregaViewModel(servicos, confirmacao, false);
            Assert.False(vm.SalvaConfirmacao());
            Assert.Equal("Informe a data da entrega!", servicos.Mensagem);
            // A date in November, before the note's December emission.
            vm.DataDaEntrega = "30/11/2026";
            Assert.False(vm.SalvaConfirmacao());
            Assert.Equal("A data da entrega é anterior à emissão da nota!", servicos.Mensagem);
        }

        [Fact]
        public void ApropriaAQuantidadeConfirmadaAosContratos()
        {
            var servicos = new ServicosDeTeste();
            var vm = new ConfirmacaoDeEntregaViewModel(servicos, Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, 9101), false);
            vm.DataDaEntrega = "08/12/2026";
            // With no confirmed quantity yet, starting the appropriation is refused with a
            // message.
            vm.IniciaApropriacaoPorContrato();
            Assert.Equal("Para essa operação, informe primeiro a quantidade confirmada!", servicos.Mensagem);

            vm.QuantidadeEntrada = 30000;
            vm.IniciaApropriacaoPorContrato();
            // Starting the appropriation already leaves no quantity to share out, so adding
            // another share is refused.
            vm.IncluiApropriacaoPorContrato();
            Assert.Equal("Sem quantidade a apropriar!", servicos.Mensagem);
            Assert.Equal("CV-001/2025", vm.Contratos.Single().Numero);
            vm.Apropriacoes[0].Quantidade = 22500;
            // Lowering the first share to 22,500 leaves 7,500, which the new share takes: 22,500 /
            // 30,000 = 75% and 7,500 / 30,000 = 25%.
            vm.IncluiApropriacaoPorContrato();
            Assert.Equal(new[] { 75m, 25m }, vm.Apropriacoes.Select(a => a.Apropriacao.Percentagem));
            Assert.Equal(30000m, vm.QuantidadeTotalApropriada);

            // The second share has no contract yet: the server refuses it.
            Assert.False(vm.SalvaConfirmacao());
            Assert.Equal("Apropriação sem contrato de venda!", servicos.Mensagem);
            // Once the second share has a contract, the same appropriation saves.
            vm.Apropriacoes[1].IdContrato = 3;
            Assert.True(vm.SalvaConfirmacao());

            vm.RemoveApropriacaoPorContrato(vm.Apropriacoes[1]);
            Assert.Equal(75m, vm.Apropriacoes.Single().Apropriacao.Percentagem);
            // Only 22,500 of the 30,000 confirmed is now appropriated, so the save is refused.
            Assert.False(vm.SalvaConfirmacao());
            Assert.Equal("A soma das apropriações difere da quantidade confirmada!", servicos.Mensagem);
        }

        [Fact]
        public void DispensaAConfirmacaoDeNotaNaoConfirmada()
        {
            var view = new ConfirmacoesDeTeste { Confirmacao = confirmaComClassificacao };
            var vm = lista(view);
            // Row 3 is note 1, the note without a contract.
            vm.DispensaConfirmacaoDeEntrega(new[] { 3 });
            Assert.Equal("Sim", vm.Confirmacoes[3].IsDispensaConfirmacao);
            vm.Atualiza();
            Assert.Equal("Sim", vm.Confirmacoes[3].IsDispensaConfirmacao);

            vm.ConfirmaEntrega(new[] { 0 });
            // Row 0 is now confirmed, so the whole request is refused and row 1, which has no
            // confirmation, is not dispensed either.
            vm.DispensaConfirmacaoDeEntrega(new[] { 0, 1 });
            Assert.Equal("A nota 2101 já tem confirmação de entrega!", view.Mensagem);
            Assert.Equal("Não", vm.Confirmacoes[1].IsDispensaConfirmacao);
        }

        [Fact]
        public void FaturaDuasNotasDoMesmoContrato()
        {
            var view = new ConfirmacoesDeTeste { Confirmacao = confirmaComClassificacao };
            var vm = lista(view);
            vm.ConfirmaEntrega(new[] { 0 });
            // Rows 0 and 1 are notes 2101 and 2102, both under CV-001/2025, so one invoice covers
            // both.
            vm.GeraFatura(new[] { 0, 1 });
            Assert.Null(view.Mensagem);
            var idFatura = vm.Confirmacoes[0].IdFatura;
            Assert.NotNull(idFatura);
            Assert.Equal(idFatura, vm.Confirmacoes[1].IdFatura);

            // The confirmed value of 2101 and the note's value of 2102 (not confirmed).
            vm.Atualiza();
            Assert.Equal(idFatura, vm.Confirmacoes[1].IdFatura);
            var fatura = Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, new[] { 9104 }, null);
            Assert.Equal(30000m, fatura.Duplicatas.Single().Valor);
            // Assert.Throws<Exception> passes only when the exception is exactly Exception, not a
            // subclass.
            Assert.Throws<Exception>(() => Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, new[] { 9101 }, 1));
        }

        [Fact]
        public void FaturaDeDoisContratosERecusada()
        {
            var view = new ConfirmacoesDeTeste();
            var vm = lista(view);
            // Rows 0 and 2 belong to different contracts, so the list refuses before any invoice
            // is created.
            vm.GeraFatura(new[] { 0, 2 });
            Assert.Equal("Para esta operação selecione confirmações de apenas um contrato!", view.Mensagem);
            Assert.Null(vm.Confirmacoes[0].IdFatura);
            var erro = Assert.Throws<Exception>(() => Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, new[] { 9101, 9104, 9103 }, null));
            Assert.Equal("Notas de mais de um cliente!", erro.Message);
        }

        [Fact]
        public void FaturaComDuplicatasQueNaoFechamERecusada()
        {
            var fatura = Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, new[] { 9101, 9102 }, 1);
            Assert.Equal(116000m, fatura.ValorLiquido);
            fatura.ValorDesconto = 1000;
            // 116,000 less the 1,000 discount is 115,000, which the duplicates no longer add up
            // to.
            var erro = Assert.Throws<Exception>(() => Vendas.SalvaFatura(Login.SessionId, fatura));
            Assert.Equal("O total das duplicatas difere do valor da fatura!", erro.Message);
            fatura.Duplicatas[0].Valor = 115000;
            Assert.True(Vendas.SalvaFatura(Login.SessionId, fatura).Id > 0);
        }

        [Fact]
        public void AlteraANotaEAtualizaALinha()
        {
            // The note editor is replaced by a delegate that changes the plate and answers true,
            // as an OK would.
            var view = new ConfirmacoesDeTeste { Nota = n => { n.PlacaDoVeiculo = "BRA2E19"; return true; } };
            var vm = lista(view);
            vm.AlteraNota(new[] { 2 });
            Assert.Null(view.Mensagem);
            Assert.Equal("BRA2E19", vm.Confirmacoes[2].PlacaDoVeiculo);
            vm.ConsultaHistoricoDaNota(new[] { 2 });
            // The history view's caption names the note's id, 9103, not its number 2103.
            Assert.Equal("NOTAS FISCAIS DE SAÍDA 9103", view.Historico);
        }
    }
}
