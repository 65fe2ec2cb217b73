/*
 * Drives the MDF-e list view model, and through it the editor view model, against a local test
 * server. Every test builds its list with lista, which wires a ListaDeTeste whose EditaMDFe opens
 * an MDFeViewModel over EditorDeTeste and runs the test's Edicao action before saving. Dialog
 * answers come from fields the test sets on those two views. Messages from every view model land
 * in one ServicosDeTeste, so assertions read servicos.Mensagem right after each call, and
 * noServidor reads the saved manifest back over REST. Calls such as TransmiteMDFe act on
 * MDFesSelecionados, so a test sets that selection before calling them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRBase.Interfaces;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// MDF-e: the list's view model with the editor's, as MDFesView and MDFeView join them, against
    /// the stand-in server and its SEFAZ routes. Their messages go to ServicosDeTeste.
    /// </summary>
    [Collection("Servidor")]
    public class MDFesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so each test gets its own server, which
        /// Dispose ends.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();
        /// <summary>
        /// One instance is shared by the list and every editor built through comServicos, so
        /// Mensagem holds whatever the last of them showed; tests that expect no message assert it
        /// is null.
        /// </summary>
        readonly ServicosDeTeste servicos = new ServicosDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The view models show their messages through a ViewServices of their own.
        /// </summary>
        T comServicos<T>(T vm)
        {
            // The field is looked up on typeof(T), the static type, not vm.GetType(). If it is not
            // found, GetField returns null and the SetValue call throws NullReferenceException.
            typeof(T).GetField("viewServices", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(vm, servicos);
            return vm;
        }

        /// <summary>
        /// Driver and vehicle picks return what the test stored. CT-e, file and municipality
        /// pickers return null, and editing a driver is declined.
        /// </summary>
        class EditorDeTeste : IMDFeView
        {
            public CondutorDTO Condutor;
            public VeiculoDTO Veiculo;
            public int[] Notas;
            /// <summary>
            /// With Notas null this returns null, not an empty list. Each id becomes a Nota that
            /// carries only its Id.
            /// </summary>
            public List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida(NotasFiscaisDeSaidaDTO notas) => Notas?.Select(id => new NotasFiscaisDeSaidaDTO.Nota { Id = id }).ToList();
            public List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes) => null;
            public string SelecionaArquivo() => null;
            public bool EditaCondutor(CondutorDTO condutor) => false;
            public CondutorDTO SelecionaCondutor() => Condutor;
            public VeiculoDTO SelecionaVeiculo() => Veiculo;
            public MunicipioDTO SelecionaMunicipio() => null;
        }

        /// <summary>
        /// The list's dialogs. Company and state registration 1 are always picked, CT-e 9701 is
        /// always chosen, and any justification is accepted with a fixed text.
        /// </summary>
        class ListaDeTeste : IMDFesView
        {
            public MDFesTests Testes;
            public int[] Notas;
            public int[] NotasDeEntrada;
            public readonly EditorDeTeste Editor = new EditorDeTeste();
            public Action<MDFeViewModel> Edicao = e => { };
            public string Pdf;
            public CondutorDTO Condutor;

            /// <summary>
            /// First throws InvalidOperationException when no entry has Id 1.
            /// </summary>
            public EmpresaDTO SelecionaEmpresa(List<EmpresaDTO> empresas, int idEmpresaInicial) => empresas.First(e => e.Id == 1);
            public InscricaoEstadualDTO SelecionaInscricaoEstadual(List<InscricaoEstadualDTO> inscricoes, int idInscricaoInicial) => inscricoes.First(i => i.Id == 1);
            public List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida(NotasFiscaisDeSaidaDTO notas) => Notas.Select(id => new NotasFiscaisDeSaidaDTO.Nota { Id = id }).ToList();
            /// <summary>
            /// NotasDeEntrada is set only by the purchase-note test; Select on a null array throws
            /// ArgumentNullException.
            /// </summary>
            public List<NotasFiscaisDeEntradaDTO.Nota> SelecionaNotasFiscaisDeEntrada(NotasFiscaisDeEntradaDTO notas) => NotasDeEntrada.Select(id => new NotasFiscaisDeEntradaDTO.Nota { Id = id }).ToList();
            public List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes) => new List<CTesDTO.CTeDTO> { new CTesDTO.CTeDTO { IdCTe = 9701 } };
            /// <summary>
            /// Keeps the file name so the test can open view.Pdf with PdfReader.
            /// </summary>
            public object ApresentaPdf(string fileName) => Pdf = fileName;
            public bool EditaJustificativa(JustificativaDTO justificativa) { justificativa.Texto = "Carga devolvida antes do embarque"; return true; }
            public DateTime? Encerramento;
            /// <summary>
            /// With Encerramento null the proposed date passes through unchanged; a future date
            /// triggers SEFAZ rejection 225.
            /// </summary>
            public DateTime? EditaData(DateTime data) => Encerramento ?? data;
            public CondutorDTO SelecionaCondutor() => Condutor;

            /// <summary>
            /// Each edit builds a fresh MDFeViewModel over the shared Editor and the DTO, runs
            /// Edicao, then returns Salva's result to the list view model as the dialog's answer.
            /// </summary>
            public bool EditaMDFe(MDFeDTO mdfe)
            {
                var vm = Testes.comServicos(new MDFeViewModel(Editor, mdfe));
                Edicao(vm);
                return vm.Salva();
            }
        }

        (MDFesViewModel, ListaDeTeste) lista(params int[] notas)
        {
            var view = new ListaDeTeste { Testes = this, Notas = notas };
            // Driver 1 is what the editor's driver picker returns. The default edit adds that
            // driver, sets load type 1 and route "MS".
            view.Editor.Condutor = Vendas.ConsultaCondutor(null, 1);
            view.Edicao = e => { e.AdicionaCondutor(); e.TipoDeCarga = 1; e.SiglasDasUFsDoPercurso = "MS"; };
            var vm = comServicos(new MDFesViewModel(view));
            // Loads the rows before the test acts, so MDFes reflects the server.
            vm.Atualiza();
            return (vm, view);
        }

        /// <summary>
        /// Looks the manifest up by the row's id; IdMDFe.Value throws when the row has no id.
        /// </summary>
        static MDFeDTO noServidor(MDFesViewModel.MDFeVM linha) => RestClient.Get<MDFeDTO>("VendasAPI/MDFes", linha.IdMDFe.Value);

        [Fact]
        public void IncluiDeDuasNotasTransmiteGeraDamdfeAdicionaCondutorEEncerra()
        {
            // params lets a test pass any number of note ids; with none, Notas is an empty array.
            var (vm, view) = lista(9501, 9502);
            vm.IncluiMDFeDeSaida();
            Assert.Null(servicos.Mensagem);
            var linha = vm.MDFes.Single();
            var mdfe = noServidor(linha);
            Assert.Equal(new[] { "QBX1A23", "NJK4521" }, mdfe.Veiculos.Select(v => v.Placa));
            Assert.Equal("SOJA EM GRAOS A GRANEL", mdfe.InfoProdutoPredominante.Descricao);
            // Notes 9501 and 9502 carry 30000 and 15000 each, which is where qCarga 45000 comes
            // from.
            Assert.Equal(new[] { 30000m, 15000m }, mdfe.NotasFiscais.Select(n => n.Quantidade));
            Assert.Equal("MT", mdfe.SiglaDaUfDeOrigem);
            Assert.Equal("PR", mdfe.SiglaDaUfDeDestino);

            // Transmission, PDF, driver and closure calls act on this selection.
            vm.MDFesSelecionados = new List<MDFesViewModel.MDFeVM> { linha };
            vm.TransmiteMDFe();
            Assert.Equal("Autorizado o uso do MDFe!", servicos.Mensagem);
            mdfe = noServidor(linha);
            Assert.Equal("Autorizado", mdfe.SituacaoMDFe);
            Assert.Equal(44, mdfe.ChaveDeAcesso.Length);
            var tot = XDocument.Parse(mdfe.ArquivoXml).Descendants(GRMDFe.MDFeConector.Ns + "tot").Single();
            // The totals follow the notes: qNFe 2, qCarga 30000 + 15000 = 45000 written with four
            // decimals, and vCarga with two.
            Assert.Equal(new[] { "2", "85500.00", "45000.0000" }, new[] { "qNFe", "vCarga", "qCarga" }.Select(t => tot.Element(GRMDFe.MDFeConector.Ns + t).Value));

            vm.ConsultaMDFeEmPdf();
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(view.Pdf).NumberOfPages);

            // The list's driver picker now returns driver 2, so the authorised manifest ends with
            // two drivers.
            view.Condutor = Vendas.ConsultaCondutor(null, 2);
            vm.AdicionaCondutor();
            Assert.Equal("Adição de condutor realizada com sucesso!", servicos.Mensagem);
            Assert.Equal(2, noServidor(linha).Condutores.Count);

            // Tomorrow's date is rejected and the manifest stays Autorizado; clearing Encerramento
            // lets today's date through.
            view.Encerramento = DateTime.Today.AddDays(1);
            vm.EncerraMDFe();
            Assert.Equal("225 - Rejeição: Data de encerramento ausente ou posterior à data atual", servicos.Mensagem);
            Assert.Equal("Autorizado", noServidor(linha).SituacaoMDFe);
            view.Encerramento = null;
            vm.EncerraMDFe();
            Assert.Equal("Encerrado", noServidor(linha).SituacaoMDFe);
        }

        [Fact]
        public void CancelaOutroESefazRejeitaNotaComChaveErrada()
        {
            var (vm, _) = lista(9504);
            vm.IncluiMDFeDeSaida();
            // Selects every row, here the one just included.
            vm.MDFesSelecionados = vm.MDFes.ToList();
            vm.TransmiteMDFe();
            // Querying an already authorised manifest reports that state.
            vm.ConsultaSituacaoDeMDFe();
            Assert.Equal("O MDFe já foi autorizado!", servicos.Mensagem);
            vm.CancelaMDFe();
            Assert.Equal("Cancelamento registrado!", servicos.Mensagem);
            Assert.Equal("Cancelado", noServidor(vm.MDFes.Single()).SituacaoMDFe);

            // A second list on the same server. Last picks the new row, because this list may also
            // show the manifest cancelled above.
            var (rejeitado, _) = lista(9503);
            rejeitado.IncluiMDFeDeSaida();
            var linha = rejeitado.MDFes.Last();
            rejeitado.MDFesSelecionados = new List<MDFesViewModel.MDFeVM> { linha };
            rejeitado.TransmiteMDFe();
            Assert.StartsWith("662 - Rejeição: Chave de acesso de documento transportado inválida", servicos.Mensagem);
            Assert.Equal("Rejeitado", noServidor(linha).SituacaoMDFe);
            // Events are refused for a manifest SEFAZ did not authorise.
            Assert.Contains("não autorizado", Assert.ThrowsAny<Exception>(() => RestClient.Post("VendasAPI/MDFes/RegistraCancelamento", linha.IdMDFe.Value)).Message);
        }

        [Fact]
        public void RejeitadoEAlteradoETransmitidoDeNovoEAutorizado()
        {
            var (vm, view) = lista(9503);
            vm.IncluiMDFeDeSaida();
            vm.MDFesSelecionados = vm.MDFes.ToList();
            vm.TransmiteMDFe();
            Assert.StartsWith("662 - ", servicos.Mensagem);

            // The note with the wrong key gives way to another one.
            view.Editor.Notas = new[] { 9504 };
            // Removes the only note and adds one through Editor.Notas, so 9504 replaces 9503; the
            // saved note is number 3004.
            view.Edicao = e => { e.ExcluiNotaFiscal(e.NotasFiscais.Single()); e.AdicionaNotasFiscais(); };
            vm.AlteraMDFe();
            Assert.Equal("3004", noServidor(vm.MDFes.Single()).NotasFiscais.Single().NumeroNotaFiscal);
            vm.TransmiteMDFe();
            Assert.Equal("Autorizado o uso do MDFe!", servicos.Mensagem);
            Assert.Equal("Autorizado", noServidor(vm.MDFes.Single()).SituacaoMDFe);
        }

        [Fact]
        public void EditorRecusaCondutorRepetidoESegundoVeiculoDeTracao()
        {
            var (vm, view) = lista(9501);
            // These assertions run inside the edit, before EditaMDFe saves.
            view.Edicao = e =>
            {
                e.AdicionaCondutor();
                // The second add of the same driver is refused.
                e.AdicionaCondutor();
                Assert.Equal("O condutor já consta no MDFe!", servicos.Mensagem);
                view.Editor.Veiculo = Vendas.ListaVeiculos(null).First(v => v.IsVeiculoDeTracao);
                // A different Id keeps the refusal about the second traction vehicle, not about a
                // repeated one.
                view.Editor.Veiculo.Id = 99;
                e.AdicionaVeiculo();
                Assert.Equal("O MDFe já contém um veículo de tração!", servicos.Mensagem);
                e.TipoDeCarga = 1;
                e.AdicionaUnidadeDeTransporte(e.NotasFiscais[0]);
                var unidade = e.NotasFiscais[0].UnidadesDeTransporte.Last();
                // A six-character identification makes Salva fail, naming NF 3001/1.
                unidade.IdentificacaoDaUnidade = "QBX1A2";
                Assert.False(e.Salva());
                Assert.Equal("Unidade de transporte inválida para a NF 3001/1", servicos.Mensagem);
                e.ExcluiUnidadeDeTransporte(unidade);
                // Reads the editor's private mdfe field to blank the destination municipality. Id
                // 0 reports the error on SiglaDaUfDeDestino.
                var destino = ((MDFeDTO)typeof(MDFeViewModel).GetField("mdfe", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(e)).MunicipioDeDestino;
                var idDoDestino = destino.Id;
                destino.Id = 0;
                Assert.False(e.Salva());
                Assert.Equal(new[] { "Informação obrigatória" }, e.GetErrors(nameof(e.SiglaDaUfDeDestino)).Cast<string>());
                destino.Id = idDoDestino;
            };
            vm.IncluiMDFeDeSaida();
            Assert.Single(noServidor(vm.MDFes.Single()).Condutores);
        }
    
        [Fact]
        public void AlteraFiltraPorEmpresaEExclui()
        {
            var (vm, view) = lista(9504);
            vm.IncluiMDFeDeSaida();
            vm.MDFesSelecionados = vm.MDFes.ToList();
            view.Edicao = e => e.InfoComplementaresContribuinte = "Entrega no terminal";
            vm.AlteraMDFe();
            Assert.Equal("Entrega no terminal", noServidor(vm.MDFes.Single()).InfoComplementaresContribuinte);

            // Company 2 has no manifests, so the filtered list is empty; switching back to 1
            // restores the row to delete.
            vm.IdsEmpresasSelecionadas = new List<int> { 2 };
            vm.AplicaFiltro();
            Assert.Empty(vm.MDFes);
            vm.IdsEmpresasSelecionadas = new List<int> { 1 };
            vm.AplicaFiltro();
            vm.MDFesSelecionados = vm.MDFes.ToList();
            // Deletion asks nothing and shows no message.
            vm.ExcluiMDFe();
            Assert.Empty(vm.MDFes);
            Assert.Null(servicos.Mensagem);
        }
    
        [Fact]
        public void IncluiDeNotaDeCompraComOVeiculoDaUnidadeDeTransporteETransmite()
        {
            // No sale notes are picked; the purchase note 9601 comes from NotasDeEntrada via
            // IncluiMDFeDeEntrada.
            var (vm, view) = lista();
            view.NotasDeEntrada = new[] { 9601 };
            view.Edicao = e =>
            {
                e.AdicionaCondutor();
                e.TipoDeCarga = 1;
                e.AdicionaUnidadeDeTransporte(e.NotasFiscais[0]);
                e.NotasFiscais[0].UnidadesDeTransporte[0].TipoDeUnidade = e.TiposUnidadesDeTransporte.First().Codigo;
                // Typed in lowercase with a hyphen; the saved vehicle plate is QBX1A23, and its
                // unit is marked as traction.
                e.NotasFiscais[0].UnidadesDeTransporte[0].IdentificacaoDaUnidade = "qbx-1a23";
            };
            vm.IncluiMDFeDeEntrada();
            Assert.Null(servicos.Mensagem);
            var linha = vm.MDFes.Single();
            var mdfe = noServidor(linha);
            Assert.Equal("Lucas do Rio Verde", mdfe.MunicipioDeOrigem.Nome);
            Assert.Equal("QBX1A23", mdfe.Veiculos.Single().Placa);
            Assert.Equal(20000m, mdfe.NotasFiscais.Single().Quantidade);
            Assert.True(mdfe.NotasFiscais.Single().UnidadesDeTransporte.Single().IsTracao);

            vm.MDFesSelecionados = new List<MDFesViewModel.MDFeVM> { linha };
            vm.TransmiteMDFe();
            Assert.Equal("Autorizado o uso do MDFe!", servicos.Mensagem);
            Assert.Equal("Autorizado", noServidor(linha).SituacaoMDFe);
        }
    
        [Fact]
        public void IncluiDeCTeETransmiteComOsTotaisDaCarga()
        {
            var (vm, view) = lista();
            // No UF route is set here; the CT-e chosen by the list supplies number 45, vehicle and
            // product.
            view.Edicao = e => { e.AdicionaCondutor(); e.TipoDeCarga = 1; };
            vm.IncluiMDFeDeCTe();
            Assert.Null(servicos.Mensagem);
            var linha = vm.MDFes.Single();
            var mdfe = noServidor(linha);
            Assert.Equal(new[] { "45" }, mdfe.CTes.Select(c => c.Numero));
            Assert.Equal("QBX1A23", mdfe.Veiculos.Single().Placa);
            Assert.Equal("SOJA EM GRAOS", mdfe.InfoProdutoPredominante.Descricao);

            vm.MDFesSelecionados = new List<MDFesViewModel.MDFeVM> { linha };
            vm.TransmiteMDFe();
            var tot = XDocument.Parse(noServidor(linha).ArquivoXml).Descendants(GRMDFe.MDFeConector.Ns + "tot").Single();
            // With one CT-e the totals read qCTe 1, vCarga 45000.00 and qCarga 27000.0000.
            Assert.Equal(new[] { "1", "45000.00", "27000.0000" }, new[] { "qCTe", "vCarga", "qCarga" }.Select(t => tot.Element(GRMDFe.MDFeConector.Ns + t).Value));
        }
    }
}
