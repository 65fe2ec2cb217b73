/*
 * Tests the voiding of NF-e number ranges: entering a range through the list, changing it,
 * transmitting it, exporting its XML, deleting it, and the screens that show it. ListaDeTeste
 * plays the list's view. It runs the editor's view model on the DTO with the test's Edicao action
 * and hands out a fresh temporary folder for exports. The inclui helper creates one range for
 * registration 1, which three of the tests start from. Results are checked both in the view model
 * and through Vendas on the test server.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// Runs in the shared "Servidor" collection one test at a time, each test on a fresh server
    /// disposed at the end.
    /// </summary>
    [Collection("Servidor")]
    public class InutilizacoesDeNFesTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list's editor runs the editor's view model on the DTO, as InutilizacaoDeNFesView
        /// does; the folder chosen for the XML is a fresh one.
        /// </summary>
        class ListaDeTeste : ViewDeTeste, IInutilizacoesDeNFesView
        {
            public Action<InutilizacaoDeNFesViewModel> Edicao;
            /// <summary>
            /// A new, uniquely named folder under the temp path is created when the view is built,
            /// so one test's exported files never meet another's.
            /// </summary>
            public readonly string Pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "inutilizacoes-" + Guid.NewGuid().ToString("N"))).FullName;

            public bool EditaInutilizacaoDeNFes(InutilizacaoDeNFesDTO inutilizacao, bool isModoConsulta)
            {
                var editor = new ViewDeTeste();
                var vm = new InutilizacaoDeNFesViewModel(editor, inutilizacao, isModoConsulta);
                Edicao(vm);
                vm.Salva();
                return editor.Fechada == true;
            }

            /// <summary>
            /// Answers the export-folder prompt with that folder.
            /// </summary>
            public string SelecionaPastaParaExportacao() => Pasta;
        }

        static (InutilizacoesDeNFesViewModel, ListaDeTeste) inclui(int inicial, int final)
        {
            // The justification is over the 15-character minimum that the editor enforces.
            var view = new ListaDeTeste { Edicao = e => { e.IdInscricaoEstadual = 1; e.NumeroInicialNFe = inicial; e.NumeroFinalNFe = final; e.Justificativa = "Numeração saltada por falha do sistema"; } };
            var vm = new InutilizacoesDeNFesViewModel(view);
            vm.IncluiInutilizacao();
            return (vm, view);
        }

        [Fact]
        public void IncluiAlteraTransmiteEBaixaOXmlDaInutilizacao()
        {
            var (vm, view) = inclui(4001, 4003);
            Assert.Null(view.Mensagem);
            var linha = vm.Inutilizacoes.Single();
            // The row shows the series, CNPJ and number of registration 1, taken from the server
            // rather than typed.
            Assert.Equal(new[] { "1", "11222333000181", "131234567" }, new[] { linha.SerieNFe, linha.CnpjCpf, linha.NumeroDaInscricaoEstadual });

            view.Edicao = e => e.NumeroFinalNFe = 4005;
            vm.AlteraInutilizacao(0);
            Assert.Equal(4005, Vendas.ListaInutilizacoesDeNFes(null).Single().NumeroFinalNFe);

            // Transmitting reports homologation, but the situation column changes only after
            // Atualiza reloads the list.
            vm.TransmiteInutilizacao(0);
            Assert.Equal("Inutilização homologada!", view.Mensagem);
            vm.Atualiza();
            Assert.Equal("Homologada", vm.Inutilizacoes[0].Situacao);

            vm.BaixaArquivoXml(0);
            // The file is named after the row's id. The return inside it holds the status and the
            // edited range 4001 to 4005.
            var xml = XDocument.Load(Path.Combine(view.Pasta, $"Inutilizacao de NFes {linha.Id}.xml"));
            XNamespace ns = "http://www.portalfiscal.inf.br/nfe";
            Assert.Equal(new[] { "102", "4001", "4005" }, new[] { "cStat", "nNFIni", "nNFFin" }.Select(n => xml.Descendants(ns + "retInutNFe").Descendants(ns + n).Single().Value));

            // A homologated voiding is no longer deleted.
            vm.ExcluiInutilizacao(0);
            // Deletion is refused with a message, and the record stays on the server.
            Assert.Equal("Inutilização já homologada!", view.Mensagem);
            Assert.Single(Vendas.ListaInutilizacoesDeNFes(null));
        }

        [Fact]
        public void SefazRecusaFaixaComNumeroUsadoEARejeitadaPodeSerExcluida()
        {
            // Number 3001 of series 1 was authorised (dados.nfe.json).
            var (vm, view) = inclui(3000, 3002);
            // 3000 to 3002 includes 3001, so the range is rejected with code 241 and kept as
            // rejected. A rejected range, unlike a homologated one, can then be deleted.
            vm.TransmiteInutilizacao(0);
            Assert.Equal("241 - Rejeição: Um número da faixa já foi utilizado", view.Mensagem);
            Assert.Equal("Rejeitada", Vendas.ListaInutilizacoesDeNFes(null).Single().Situacao);

            vm.ExcluiInutilizacao(0);
            Assert.Empty(vm.Inutilizacoes);
            Assert.Empty(Vendas.ListaInutilizacoesDeNFes(null));
        }

        [Fact]
        public void TelasMostramAListaEOEditorComAInscricaoESuaSerie()
        {
            inclui(4001, 4003);
            // The list screen's first control is its grid, and the range entered above shows in
            // its first row.
            using (var tela = new Views.InutilizacoesDeNFesView())
            {
                tela.Show();
                var grid = (System.Windows.Forms.DataGridView)tela.Controls[0];
                Assert.Equal("4001", grid.Rows[0].Cells["NumeroInicialNFe"].FormattedValue);
            }
            // Opened for consultation, the editor's combo sits on registration 1 and a label shows
            // its series.
            using (var editor = new Views.InutilizacaoDeNFesView(Vendas.ListaInutilizacoesDeNFes(null).Single(), true))
            {
                editor.Show();
                var combo = editor.Controls[0].Controls.OfType<System.Windows.Forms.ComboBox>().Single();
                Assert.Equal(1, combo.SelectedValue);
                Assert.Contains(editor.Controls[0].Controls.OfType<System.Windows.Forms.Label>(), l => l.Text == "1");
                // Opened to consult, its inputs are read-only.
                Assert.All(editor.Controls[0].Controls.OfType<System.Windows.Forms.TextBox>(), t => Assert.True(t.ReadOnly));
            }
        }

        [Fact]
        public void EditorRecusaFaixaInvertidaEJustificativaCurta()
        {
            var editor = new ViewDeTeste();
            var inutilizacao = new InutilizacaoDeNFesDTO { Data = DateTime.Today, ModeloNFe = "55" };
            // A start above the end and a justification of 12 characters once trimmed both fail.
            // Both messages come together, and nothing is saved.
            var vm = new InutilizacaoDeNFesViewModel(editor, inutilizacao, false) { IdInscricaoEstadual = 1, NumeroInicialNFe = 10, NumeroFinalNFe = 5, Justificativa = "  curta demais  " };
            vm.Salva();
            Assert.Contains("Número inicial maior que número final!", editor.Mensagem);
            Assert.Contains("A justificativa deve conter pelo menos 15 caracteres!", editor.Mensagem);
            Assert.Null(editor.Fechada);
            Assert.Empty(Vendas.ListaInutilizacoesDeNFes(null));
        }
    }
}
