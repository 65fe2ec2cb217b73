/*
 * Tests sales orders through the WPF view models: the filtered list of orders with its totals row,
 * the order editor and its validation, the order's PDF, and receivable forecasts split by an
 * instalment rule. Callbacks play the dialogs: edita builds and saves a PedidoDeVendaViewModel,
 * and PedidosDeTeste applies a given rule when a forecast is edited. Results are checked by
 * reading the server through RestClient, Financeiro2 or a fresh list, so nothing rests on the view
 * models' own state. Each test instance starts a fresh server, and the constructor reloads the
 * client cache from it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRBase.viewModel;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;
using static Constants.Enumeration;

namespace GarraNo.Tests
{
    /// <summary>
    /// 254 - Pedidos de venda: the list (sales by order) with its editor, the order's PDF, and
    /// the orders' forecasts generated from an instalment rule.
    /// </summary>
    [Collection("Servidor")]
    public class PedidosDeVendaTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();
        /// <summary>
        /// Shared by the list and every editor built in edita, so Mensagem captures a message from
        /// either.
        /// </summary>
        readonly ServicosDeTeste servicos = new ServicosDeTeste();

        /// <summary>
        /// Field initializers run first, so the server is already up when the client cache reloads
        /// from it.
        /// </summary>
        public PedidosDeVendaTests() => Cache.ClienteFornecedorCache.Carrega();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// Joins a property's errors with ";" and gives an empty string when GetErrors returns
        /// null, so a valid property compares as "".
        /// </summary>
        static string Erros(VmBase vm, string propriedade) => string.Join(";", vm.GetErrors(propriedade)?.Cast<string>() ?? new string[0]);

        /// <summary>
        /// Every test starts from the same period with the filter already applied.
        /// </summary>
        VendasPorPedidoViewModel lista()
        {
            var vm = new VendasPorPedidoViewModel(servicos) { DataInicial = "01/11/2026", DataFinal = "30/11/2026" };
            vm.AplicaFiltro();
            return vm;
        }

        /// <summary>
        /// Drops the totals row, whose IdPedido is null.
        /// </summary>
        static List<VendasPorPedidoViewModel.PedidoVM> linhas(VendasPorPedidoViewModel vm) => vm.Pedidos.Where(p => p.IdPedido != null).ToList();

        [Fact]
        public void ListaFiltraPorEmpresaEProdutoETotaliza()
        {
            var vm = lista();
            // Three orders in the period; the last row totals them.
            Assert.Equal(3, linhas(vm).Count);
            Assert.Equal(179700m, vm.Pedidos.Last().ValorTotal);

            vm.IdsEmpresasSelecionadas = new List<int> { 2 };
            vm.IdsItensDeEstoqueSelecionados = new List<int> { 1 };
            vm.AplicaFiltro();
            Assert.Equal("Soja em grão", linhas(vm).Single().NomeDoItemDeEstoque);
            Assert.Equal("Sítio Boa Vista", linhas(vm).Single().NomeDaEmpresa);

            // A final date before the initial one is refused on DataFinal.
            vm.DataFinal = "01/10/2026";
            vm.AplicaFiltro();
            Assert.Equal("Data anterior à inicial", Erros(vm, "DataFinal"));
        }

        [Fact]
        public void IncluiPedidoComDoisItensAlteraGeraPdfEExclui()
        {
            var vm = lista();
            // edita calls whichever delegate edicao holds at that moment, so reassigning it later
            // changes what the alteration does.
            Action<PedidoDeVendaViewModel> edicao = e =>
            {
                e.IdEmpresa = 1;
                e.NumeroDoPedido = "PV-100";
                // The callback fills, saves and confirms a new client, which the order then takes;
                // the saved order shows its trade name.
                e.IncluiCliente(c =>
                {
                    c.Nome = "Armazéns Gerais Norte Ltda";
                    c.NomeFantasia = "AG Norte";
                    c.CnpjCpf = "45678901000175";
                    c.Id = Administracao.SalvaClienteFornecedor(null, c);
                    return true;
                });
                Assert.Equal("T-01", e.RecuperaLavouras(1).Single().CodigoDoTalhao);
                // The callback picks products 1 and 2 from the list offered, and they become
                // Itens[0] and Itens[1].
                e.AdicionaItens(produtos => produtos.Where(p => p.Id == 1 || p.Id == 2).ToList());
                e.Itens[0].Quantidade = 100;
                e.Itens[0].PrecoUnitario = 120.5m;
                e.Itens[1].Quantidade = 50;
                e.Itens[1].PrecoUnitario = 60;
                // Only the first item gets a storage place, yet both saved items are expected to
                // carry it.
                e.Itens[0].IdLocalDeArmazenagem = 3;
            };
            PedidoDeVendaDTO editado = null;
            // Plays the editor dialog: edits the DTO through a new view model, keeps the DTO to
            // read its Id later and returns Salva's result as the dialog's answer.
            Func<PedidoDeVendaDTO, bool> edita = p => { var e = new PedidoDeVendaViewModel(servicos, p); edicao(e); editado = p; return e.Salva(); };
            vm.IncluiPedido(edita);
            vm.Ordena("NomeDoItemDeEstoque");
            Assert.Null(servicos.Mensagem);
            var salvo = RestClient.Get<PedidoDeVendaDTO>("VendasAPI/PedidosDeVenda/Pedido", editado.Id);
            // 100 × 120.5 = 12050 and 50 × 60 = 3000.
            Assert.Equal(new[] { 12050m, 3000m }, salvo.Itens.Select(i => i.Valor));
            Assert.All(salvo.Itens, i => Assert.Equal("Silo Retiro", i.InfoLocalDeArmazenagem.Nome));
            Assert.Equal("AG Norte", salvo.InfoCliente.Nome);

            // The row object is kept because AlteraPedido updates the selected row in place.
            var linha = vm.Pedidos.Single(p => p.IdPedido == editado.Id);
            vm.PedidosSelecionados = new List<VendasPorPedidoViewModel.PedidoVM> { linha };
            edicao = e => e.NumeroDoPedido = "PV-101";
            vm.AlteraPedido(edita);
            Assert.Equal("PV-101", linha.NumeroDoPedido);

            // The PDF is built from the edited DTO and must come out as a single page.
            var pdf = FileWriter.Write(PedidoDeVendaPdfBuilder.Write(editado));
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(pdf).NumberOfPages);

            vm.ExcluiPedidos();
            Assert.DoesNotContain(linha, vm.Pedidos);
            // A reloaded list is back to the three original orders.
            Assert.Equal(3, linhas(lista()).Count);
        }

        [Fact]
        public void PedidoSemEmpresaOuDataOuComNumeroUsadoEhRecusado()
        {
            // Empty nested objects let the editor be built for an order with no company, client or
            // items.
            var pedido = new PedidoDeVendaDTO { InfoEmpresa = new PedidoDeVendaDTO.Empresa(), InfoCliente = new PedidoDeVendaDTO.Cliente(), Itens = new List<PedidoDeVendaDTO.Item>() };
            var e = new PedidoDeVendaViewModel(servicos, pedido);
            Assert.False(e.Salva());
            Assert.Equal("Selecione uma empresa", Erros(e, "IdEmpresa"));
            Assert.Equal("A data é obrigatória", Erros(e, "DataDeEmissao"));
            Assert.Equal("Selecione um cliente", Erros(e, "IdCliente"));

            e.IdEmpresa = 1;
            e.NumeroDoPedido = "PV-001";
            // Errors appear when a property is set, without calling Salva; the number is already
            // used by one of the company's orders.
            Assert.Equal("Número já utilizado", Erros(e, "NumeroDoPedido"));
            // Tomorrow is computed from today, so the check stays in the future whenever it runs.
            e.DataDeEmissao = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");
            Assert.Equal("A data não pode estar no futuro", Erros(e, "DataDeEmissao"));
            e.AdicionaItens(produtos => produtos.Take(1).ToList());
            Assert.False(e.Salva());
            Assert.Equal("Quantidade incorreta", Erros(e.Itens[0], "Quantidade"));
            // Both refused saves left the year's order count at 2.
            Assert.Equal(2, Dados().Count);
        }

        /// <summary>
        /// Reads the year's orders from the API for any company and client, bypassing the view
        /// models.
        /// </summary>
        static List<PedidosDeVendaDTO.Pedido> Dados()
            => RestClient.Post<PedidosDeVendaDTO>("VendasAPI/ListaPedidosDeVenda", new FiltroDePedidosDeVendaDTO
            { Periodo = new BasicPeriodoDTO(new DateTime(2026, 1, 1), new DateTime(2026, 12, 31)), IsIncluirQualquerEmpresa = true, IsIncluirQualquerCliente = true }).Pedidos;

        /// <summary>
        /// The forecasts' screen: the instalment rule given is applied as PedidosDeVendaView does,
        /// and the forecasts consulted are those of ContasAReceberDePedidoDeVendaViewModel.
        /// </summary>
        class PedidosDeTeste : IPedidosDeVendaView
        {
            public RegraDeParcelamentoDTO Regra;
            public ContasAReceberDePedidoDeVendaViewModel Previsoes;
            public readonly ContasDeTeste Contas = new ContasDeTeste();

            public bool EditaPedido(PedidoDeVendaDTO pedido) => false;

            public bool EditaPrevisaoFinanceira(ContaAReceber contaAReceber, bool isReparcelamento)
            {
                // The forecast is split by Regra and saved at once, with no dialog.
                ParcelamentoDePrevisaoFinanceira.Salva(ParcelamentoDePrevisaoFinanceira.Parcela(contaAReceber, Regra));
                return true;
            }

            /// <summary>
            /// Built over Contas, so messages from its exclusions land in Contas.Mensagem.
            /// </summary>
            public void ConsultaPrevisoesFinanceiras(int idPedido) => Previsoes = new ContasAReceberDePedidoDeVendaViewModel(Contas, idPedido);
        }

        class ContasDeTeste : ViewDeTeste, IContasAReceberDePedidoDeVendaView
        {
            public bool EditaContaAReceber(ContaAReceber contaAReceber, bool isModoConsulta) => false;
        }

        [Fact]
        public void GeraPrevisaoDoPedidoEmParcelasListaEExclui()
        {
            // Three monthly instalments.
            var view = new PedidosDeTeste { Regra = new RegraDeParcelamentoDTO { NumeroDeParcelas = 3, FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Mensal } };
            var vm = new PedidosDeVendaViewModel(view) { DataInicial = "01/11/2026", DataFinal = "30/11/2026" };
            vm.AplicaFiltro();
            vm.PedidosSelecionados = vm.Pedidos.Where(p => p.IdPedido == 1).ToList();
            vm.GeraPrevisaoFinanceira();
            vm.ConsultaPrevisoesFinanceiras();

            var previsoes = view.Previsoes.ContasAReceber;
            // Three instalments and a totals row with no instalment number.
            Assert.Equal(new[] { "1/3", "2/3", "3/3", null }, previsoes.Select(c => c.NumeroParcela));
            Assert.Equal(125500m, previsoes.Last().ValorPrincipal);
            Assert.Equal("Pedido PV-001", previsoes[0].NumeroDocumento);
            Assert.Equal("3 parcelas", linhas(lista()).First(p => p.IdPedido == 1).NumeroParcela);

            // Deleting the first instalment leaves two receivables for order 1.
            view.Previsoes.Exclui(0);
            Assert.Null(view.Contas.Mensagem);
            Assert.Equal(2, Financeiro2.ListaContasAReceberDaOrigem(null, "Pedido de Venda", 1).Count);
        }

        [Fact]
        public void RegraDeParcelamentoDivideORestoEAjustaOsVencimentos()
        {
            var previsao = new ContaAReceber { DataEmissao = new DateTime(2026, 11, 20), ValorPrincipal = 100m };
            var regra = new RegraDeParcelamentoDTO { NumeroDeParcelas = 3, FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Mensal,
                FormaDeTratamentoDeDiasNaoUteis = FormasDeTratamentoDeDiasNaoUteisEnum.Postergar, FormaDeAjusteDeRestoDeDivisao = FormasDeAjusteDeRestoDeDivisaoEnum.UltimaParcela };
            var parcelas = ParcelamentoDePrevisaoFinanceira.Parcela(previsao, regra);
            // 100 / 3 gives 33.33 three times; the remaining 0.01 goes to the last instalment.
            Assert.Equal(new[] { 33.33m, 33.33m, 33.34m }, parcelas.Select(p => p.ValorPrincipal));
            // Due dates are a month apart from the issue; the first and third fall on a weekend
            // and are postponed to the Monday.
            Assert.Equal(new[] { new DateTime(2026, 12, 21), new DateTime(2027, 1, 20), new DateTime(2027, 2, 22) }, parcelas.Select(p => p.DataVencimento));

            regra.FormaDeTratamentoDeDiasNaoUteis = FormasDeTratamentoDeDiasNaoUteisEnum.Antecipar;
            regra.FormaDeAjusteDeRestoDeDivisao = FormasDeAjusteDeRestoDeDivisaoEnum.PrimeiraParcela;
            parcelas = ParcelamentoDePrevisaoFinanceira.Parcela(previsao, regra);
            Assert.Equal(33.34m, parcelas[0].ValorPrincipal);
            // With Antecipar the first weekend date moves back to the Friday, and the 0.01 goes to
            // the first instalment.
            Assert.Equal(new DateTime(2026, 12, 18), parcelas[0].DataVencimento);

            // An overdue rule is a single instalment, due on the issue; more than the parameter allows is refused.
            var vmRegra = new RegraDeParcelamentoViewModel(regra) { FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.JaVencida };
            Assert.Equal(previsao.DataEmissao, ParcelamentoDePrevisaoFinanceira.Parcela(previsao, regra).Single().DataVencimento);
            vmRegra.FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Semanal;
            // Thirteen weekly instalments are over the allowed 12.
            vmRegra.NumeroDeParcelas = 13;
            Assert.False(vmRegra.AplicaParcelamento());
            Assert.Equal("O máximo é 12", Erros(vmRegra, "NumeroDeParcelas"));
        }
    }
}
