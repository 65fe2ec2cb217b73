/*
 * Tests the sales report and the items report of outgoing notes for one month, driving their view
 * models through small views whose callbacks set the period and tick autofilter options. The sales
 * report yields detail lines followed by a Sumario row that is recomputed after every filter, sort
 * and search; the items report works on typed dates that must be applied or cancelled. One test
 * opens the real sales form and exports it to a spreadsheet. A new server per test instance keeps
 * the data fixed.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class RelatoriosTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// Every member comes from ViewDeTeste.
        /// </summary>
        class RelatorioDeVendasDeTeste : ViewDeTeste, IRelatorioDeVendasView { }

        class RelatorioDeItensDeTeste : IRelatorioDeItensDeNotasFiscaisDeSaidaView
        {
            public Action<Domain.selectable.SelectableList> Opcoes;
            /// <summary>
            /// Lets the test tick options through Opcoes and answers as if the choice were
            /// confirmed.
            /// </summary>
            public bool SelecionaOpcoesDeAutoFiltro(Domain.selectable.SelectableList opcoes) { Opcoes(opcoes); return true; }
        }

        /// <summary>
        /// The sales report over November 2026 (the stand-in's notes 9001 and 9002).
        /// </summary>
        static RelatorioDeVendasViewModel relatorioDeNovembro(RelatorioDeVendasDeTeste view)
        {
            var vm = new RelatorioDeVendasViewModel(view);
            // AlteraPeriodo asks the view for the period, so the callback must be set before it
            // runs.
            view.Periodo = p => { p.DataInicial = new DateTime(2026, 11, 1); p.DataFinal = new DateTime(2026, 11, 30); };
            vm.AlteraPeriodo();
            return vm;
        }

        [Fact]
        public void RelatorioDeVendasListaOPeriodoFiltraOrdenaELocaliza()
        {
            var view = new RelatorioDeVendasDeTeste();
            var vm = relatorioDeNovembro(view);
            Assert.Null(view.Mensagem);
            Assert.Equal("01/11/2026 a 30/11/2026", vm.DescricaoDoPeriodo);
            // Three detail lines and the Sumario, which has no note number.
            Assert.Equal(new[] { "1501/1", "1502/1", "1502/1", null }, vm.Detalhes.Select(d => d.NumeroDaNotaFiscalDeSaida));
            Assert.IsType<RelatorioDeVendasViewModel.Sumario>(vm.Detalhes.Last());
            Assert.Equal(1030m, vm.Detalhes.Last().QuantidadeSaida);

            // Keeps only the clients whose caption starts with that prefix; the filter's
            // description names the one selected.
            view.OpcoesDeAutoFiltro = opcoes => opcoes.ForEach(o => o.IsSelected = o.Caption.StartsWith("Frigorífico"));
            vm.Filtra(nameof(RelatorioDeVendasViewModel.Detalhe.NomeDoCliente));
            Assert.True(vm.FiltroAtivado(nameof(RelatorioDeVendasViewModel.Detalhe.NomeDoCliente)));
            Assert.Equal("Frigorífico Vale Verde S.A.", vm.DescricoesDosFiltros["NomeDoCliente"]);
            // 60000 and 21000 from the two lines left.
            Assert.Equal(81000m, vm.Detalhes.Last().ValorTotalSaida);

            vm.Ordena(nameof(RelatorioDeVendasViewModel.Detalhe.ValorTotalSaida));
            Assert.Equal(new decimal?[] { 21000m, 60000m, 81000m }, vm.Detalhes.Select(d => d.ValorTotalSaida));
            // Sorting the same column again reverses the order; the Sumario stays last both times.
            vm.Ordena(nameof(RelatorioDeVendasViewModel.Detalhe.ValorTotalSaida));
            Assert.Equal(new decimal?[] { 60000m, 21000m, 81000m }, vm.Detalhes.Select(d => d.ValorTotalSaida));

            // The search applies as soon as it is set and ignores case.
            vm.TextoBusca = "vaca";
            Assert.Equal(new[] { "Vaca gorda", null }, vm.Detalhes.Select(d => d.NomeDoItemDeEstoque));
            Assert.Equal(10m, vm.Detalhes.Last().QuantidadeSaida);
        }

        [Fact]
        public void LinhasCalculamQuebraMediasRateiosELiquido()
        {
            var vm = relatorioDeNovembro(new RelatorioDeVendasDeTeste());
            var soja = vm.Detalhes[0];
            Assert.Equal(0.02m, soja.Quebra);
            Assert.Null(soja.PesoMedioSaida);
            Assert.Equal(600m, soja.ValorDescontoFatura);
            Assert.Equal(58500m, soja.ValorRecebido);
            Assert.Equal(new DateTime(2027, 1, 20), soja.DataDeVencimento);
            // 117600 confirmed - 600 invoice discount - 300 retentions - 1200 freight.
            Assert.Equal(115500m, soja.ValorLiquido);
            // The net value divided by the confirmed quantity, rounded to cents.
            Assert.Equal(117.86m, soja.ValorUnitarioLiquido);

            var boi = vm.Detalhes[1];
            Assert.Null(boi.Quebra);
            Assert.Equal(500m, boi.PesoMedioSaida);
            // The note's 810 of freight shared by net value: 59600 and 21000 of 80600.
            Assert.Equal(598.96m, boi.ValorDoFrete);
            Assert.Equal(211.04m, vm.Detalhes[2].ValorDoFrete);
            // 59600 less its 598.96 share of the freight.
            Assert.Equal(59001.04m, boi.ValorLiquido);

            var totais = vm.Detalhes.Last();
            Assert.Equal(1010m, totais.QuantidadeConfirmada);
            // The total's ratio comes from the summed quantities, not from the lines' ratios.
            Assert.Equal(20m / 1030m, totais.Quebra);
            Assert.Equal(vm.Detalhes.Take(3).Sum(d => d.ValorLiquido), totais.ValorLiquido);
        }

        [Fact]
        public void FiltroQueNadaEncontraDaListaVaziaComTotaisZerados()
        {
            var view = new RelatorioDeVendasDeTeste();
            var vm = relatorioDeNovembro(view);
            // With nothing ticked only the Sumario remains; sums are 0, and ratios are null rather
            // than a division by zero.
            view.OpcoesDeAutoFiltro = opcoes => opcoes.ForEach(o => o.IsSelected = false);
            vm.Filtra(nameof(RelatorioDeVendasViewModel.Detalhe.NomeDaEmpresa));
            var totais = Assert.Single(vm.Detalhes);
            Assert.Equal(0m, totais.QuantidadeSaida);
            Assert.Equal(0m, totais.ValorLiquido);
            Assert.Null(totais.Quebra);
            Assert.Null(totais.ValorUnitarioLiquido);
        }

        [Fact]
        public void TelaDoRelatorioDeVendasExportaParaExcel()
        {
            using (var tela = new RelatorioDeVendasView())
            {
                tela.Show();
                // One second back absorbs the file system's timestamp resolution.
                var antes = DateTime.Now.AddSeconds(-1);
                // The private menu handler is invoked through reflection.
                typeof(RelatorioDeVendasView).GetMethod("mnExportarParaExcel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { null, EventArgs.Empty });
                var planilha = new DirectoryInfo(Facilities.classes.FileWriter.Pasta).GetFiles("*.xlsx").OrderBy(f => f.LastWriteTime).Last();
                Assert.True(planilha.LastWriteTime >= antes);
            }
        }

        /// <summary>
        /// The items report as its view drives it: the dates typed, OK, a column's filter, sort,
        /// search; the filters' descriptions head the exports.
        /// </summary>
        [Fact]
        public void RelatorioDeItensListaOsItensDasNotasDoPeriodoFiltraOrdenaELocaliza()
        {
            var view = new RelatorioDeItensDeTeste();
            var vm = new RelatorioDeItensDeNotasFiscaisDeSaidaViewModel(view) { DataInicial = "01/11/2026", DataFinal = "30/11/2026" };
            // Typed dates mark the filter as changed until they are applied.
            Assert.True(vm.IsFiltroAlterado);
            vm.AplicaFiltro();
            Assert.False(vm.IsFiltroAlterado);
            Assert.Equal(new[] { "SOJA EM GRAOS A GRANEL", "BOVINO MACHO", "BOVINO FEMEA" }, vm.Itens.Select(i => i.DiscriminacaoDoItem));
            var soja = vm.Itens[0];
            Assert.Equal("04.252.011/0001-10", soja.DocumentoDoCliente);
            Assert.Equal("Agropecuária Santa Luzia Ltda", soja.RazaoSocialDaEmpresa);
            Assert.Equal("Grãos", soja.NomeDoGrupoDeEstoque);
            Assert.Equal(5101, soja.CfopSaida);

            view.Opcoes = opcoes => opcoes.ForEach(o => o.IsSelected = o.Caption == "Bovinos");
            vm.Filtra(nameof(RelatorioDeItensDeNotasFiscaisDeSaidaViewModel.ItemVM.NomeDoGrupoDeEstoque));
            // The filtered column's kind is "FilterCheck"; the others stay "Filter".
            Assert.Equal("FilterCheck", vm.KindFiltroNomeDoGrupoDeEstoque);
            Assert.Equal("Filter", vm.KindFiltroNomeDoCliente);
            vm.Ordena(nameof(RelatorioDeItensDeNotasFiscaisDeSaidaViewModel.ItemVM.ValorTotal));
            Assert.Equal(new[] { 60000m, 21000m }, vm.Itens.Select(i => i.ValorTotal));
            // Matches regardless of case and accents in the item's description.
            vm.TextToSearch = "femea";
            Assert.Equal("Vaca gorda", Assert.Single(vm.Itens).NomeDoItemDeEstoque);
            // The labels are the keys and the applied dates are the values.
            Assert.Equal("01/11/2026", vm.DescricoesDosFiltros["Data inicial: "]);
            Assert.Equal("30/11/2026", vm.DescricoesDosFiltros["Data final: "]);
        }

        [Fact]
        public void RelatorioDeItensRecusaDatasInvalidasECancelaVoltaAoPeriodoEmVigor()
        {
            var vm = new RelatorioDeItensDeNotasFiscaisDeSaidaViewModel(new RelatorioDeItensDeTeste()) { DataInicial = "01/11/2026", DataFinal = "30/11/2026" };
            vm.AplicaFiltro();
            vm.DataFinal = "31/10/2026";
            vm.AplicaFiltro();
            Assert.Equal("Data anterior à inicial", vm.GetErrors(nameof(vm.DataFinal)).Cast<string>().Single());
            Assert.True(vm.IsFiltroAlterado);
            // The invalid date is not applied, so the list keeps its three items and the filter
            // stays changed.
            Assert.Equal(3, vm.Itens.Count);
            vm.DataInicial = "";
            Assert.Equal("Data não informada", vm.GetErrors(nameof(vm.DataInicial)).Cast<string>().Single());

            // Restores the dates last applied and clears the changed flag.
            vm.CancelaFiltro();
            Assert.Equal("01/11/2026", vm.DataInicial);
            Assert.Equal("30/11/2026", vm.DataFinal);
            Assert.False(vm.IsFiltroAlterado);
        }
    }
}
