/*
 * Drives NF-e issuing end to end on the test server. It covers transmitting by the server or by
 * the client, the DANFE and event PDFs, correction letters, cancellation, XML export, e-mail, and
 * the approval needed to sell to a client in default. NotasDeTeste plays the notes list's view
 * with preset answers for its dialogs, and lista saves a period filter so notes 9301, 9302 and
 * 9303 are listed. Tests find a note by id, pass its index to the list's commands, and read
 * results from the view and from the note fetched again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRNFe.Conector;
using WebserviceClients.Rest;
using Facilities.classes;
using Newtonsoft.Json;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// Runs in the shared "Servidor" collection one test at a time, each test on a fresh server
    /// disposed at the end.
    /// </summary>
    [Collection("Servidor")]
    public class NFeTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        class EventosDeTeste : ViewDeTeste, IEventosDeNotaFiscalDeSaidaView
        {
            /// <summary>
            /// A new, uniquely named temp folder per view, so exported files of different tests
            /// never meet.
            /// </summary>
            public readonly string Pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "eventos-" + Guid.NewGuid().ToString("N"))).FullName;

            public string SelecionaPastaParaExportacao() => Pasta;
        }

        /// <summary>
        /// Fetches the note's current state from the server, so asserts see what was stored rather
        /// than the list's copy.
        /// </summary>
        static NotaFiscalDeSaidaDTO nota(int id) => RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", id);

        /// <summary>
        /// Transmits the note by the server, as the list does with the parameter on.
        /// </summary>
        static RetornoSefazDTO transmite(int id)
        {
            // The connector is set up for company 1 and signs the XML that the server generates
            // for the note. The signed XML goes back to the server to be sent, and the return
            // comes back to the caller.
            var conector = new NFeConector();
            conector.InicializaComponente(Facilities.Caches.Cache.EmpresaCache.Consulta(1));
            var xml = conector.AssinaNFe(RestClient.Post<string>("VendasAPI/NotasFiscaisDeSaida/GeraXmlEnvio", id));
            return RestClient.Post<RetornoSefazDTO>("VendasAPI/NotasFiscaisDeSaida/TransmiteNFe", new EnvelopeArquivoXmlDTO { Id = id, ArquivoXml = xml });
        }

        [Fact]
        public void EventosListamACartaDeCorrecaoComSeuPdfEXml()
        {
            // Note 9301 is authorised first. The letter is then sent with the connector, and its
            // event XML, written by key under the NF-e files path, is registered on the server
            // against the note.
            Assert.Equal("100", transmite(9301).CStat);
            var chave = nota(9301).ChaveDeAcesso;
            var conector = new NFeConector();
            var carta = conector.EnviaCartaDeCorrecao(chave, "Peso líquido correto é 12.050 kg", "51", 1);
            Assert.Equal("135", carta.CodigoSituacao);
            var xml = File.ReadAllText(Path.Combine(Presentation.Infra.Context.Context.CaminhoArquivosNFe, "XmlDestinatario", chave + "-cce.xml"));
            RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraCartaDeCorrecaoDeNFe", new NotaFiscalDeSaidaDTO.EventoDTO
                { IdNota = 9301, ArquivoXml = xml, CodigoSituacao = "135", NomeEvento = "Carta de correção registrada e vinculada à NF-e", NumeroProtocolo = carta.NumeroProtocolo, DataEHora = DateTime.Now });

            var view = new EventosDeTeste();
            var vm = new EventosDeNotaFiscalDeSaidaViewModel(view, nota(9301));
            // The authorisation event has no PDF of its own, so index 0 only gives a message. The
            // letter at index 1 renders one page, and its exported XML holds the letter's text.
            Assert.Equal(new[] { "100", "135" }, vm.Eventos.Select(e => e.CodigoSituacao));
            vm.VisualizaPdf(0);
            Assert.Equal("Operação não disponível para este tipo de evento!", view.Mensagem);
            vm.VisualizaPdf(1);
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(view.Pdf).NumberOfPages);
            vm.BaixaXml(1);
            Assert.Contains("Peso líquido correto", File.ReadAllText(Path.Combine(view.Pasta, chave + "-evento.xml")));

            // The same sequence again is a duplicate event; a note not authorised has no events.
            Assert.Equal("573", conector.EnviaCartaDeCorrecao(chave, "Peso líquido correto é 12.050 kg", "51", 1).CodigoSituacao);
            // A note never transmitted, 9303, cannot have a letter registered, and the call
            // throws.
            Assert.Contains("não transmitida", Assert.ThrowsAny<Exception>(() => RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraCartaDeCorrecaoDeNFe",
                new NotaFiscalDeSaidaDTO.EventoDTO { IdNota = 9303, ArquivoXml = xml })).Message);
        }

        /// <summary>
        /// The notes' list with the dialogs of its SEFAZ jobs answered as told.
        /// </summary>
        class NotasDeTeste : ViewDeTeste, INotasFiscaisDeSaidaView
        {
            /// <summary>
            /// Texts returned by the cancellation, correction and sale-justification prompts; each
            /// test sets only the ones it needs.
            /// </summary>
            public string Justificativa, Correcao, JustificativaDeVenda;
            public NotaFiscalDeSaidaDTO Eventos;
            /// <summary>
            /// Dialogs these tests do not use return false or null.
            /// </summary>
            public bool ApresentaNota(NotaFiscalDeSaidaDTO nota, bool isModoConsulta) => false;
            public bool SelecionaNotaDeCompra(out NotaFiscalDeCompraDTO nota) { nota = null; return false; }
            public bool ApresentaFatura(FaturaDTO faturaDTO, bool isModoConsulta) => false;
            public bool EditaConfirmacaoEntrega(ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta) => false;
            public UnidadeDeMedidaDTO SelecionaUnidade(List<UnidadeDeMedidaDTO> unidades) => null;
            public bool EditaCliente(ClienteFornecedorDTO cliente) => false;
            public string ExibeMensagemDeUnidadeNaoCadastrada(string mensagem) => null;
            public MovimentosDeRebanhoDTO.Movimento SelecionaMovimentoDeRebanho(List<MovimentosDeRebanhoDTO.Movimento> movimentos) => null;
            public bool EditaMovimentoDeRebanho(MovimentoDeRebanhoDTO movimento, bool isModoConsulta) => false;
            public readonly string Pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "notas-" + Guid.NewGuid().ToString("N"))).FullName;
            public string SelecionaPastaParaExportacao() => Pasta;
            public string EditaJustificativaDeCancelamentoDeNFe() => Justificativa;
            public string EditaTextoDeCartaDeCorrecaoDeNFe() => Correcao;
            /// <summary>
            /// Keeps the note whose events were asked for, so the test can read them.
            /// </summary>
            public void ConsultaEventos(NotaFiscalDeSaidaDTO nota) => Eventos = nota;
            public bool EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis) => false;
            public bool EditaConhecimentoDeTransporte(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta) => false;
            /// <summary>
            /// Writes the sale justification into the DTO and confirms only when one was set.
            /// </summary>
            public bool EditaJustificativa(JustificativaDTO justificativa) => (justificativa.Texto = JustificativaDeVenda) != null;
        }

        /// <summary>
        /// The notes of September 2026 (dados.nfe.json): 5001, 3001 (a number SEFAZ already has
        /// under another key) and 5002, then the totals row.
        /// </summary>
        static NotasFiscaisDeSaidaViewModel lista(NotasDeTeste view)
        {
            // The list reads its filter from the user preference, so the preference is saved
            // before the view model is built.
            Login.SetPreferencia("FiltroDeNotasFiscaisDeSaida", JsonConvert.SerializeObject(new FiltroDeNotasFiscaisDeSaidaDTO
                { Periodo = new BasicPeriodoDTO(new DateTime(2026, 9, 1), new DateTime(2026, 9, 30)) }));
            return new NotasFiscaisDeSaidaViewModel(view);
        }

        [Fact]
        public void TransmitePeloServidorGeraDanfeCancelaECorrige()
        {
            var view = new NotasDeTeste();
            var vm = lista(view);
            // The list's commands take row indices, so the note is located by id first.
            var indice = vm.Notas.ToList().FindIndex(n => n.Id == 9301);
            // Before authorisation, the preview is allowed and renders a one-page DANFE.
            vm.ConsutaDanfePreview(new[] { indice });
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(view.Pdf).NumberOfPages);
            vm.TransmiteNFe(new[] { indice });
            Assert.Equal("NFe autorizada pela Sefaz!", view.Mensagem);
            Assert.Equal("Autorizada", nota(9301).SituacaoNFe);

            // Pdf is cleared so the next assert sees the PDF from ConsultaDanfe, not the
            // preview's.
            view.Pdf = null;
            vm.ConsultaDanfe(new[] { indice });
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(view.Pdf).NumberOfPages);
            // The preview serves notes not yet authorised.
            vm.ConsutaDanfePreview(new[] { indice });
            Assert.Equal("Operação não permitida para nota autorizada!", view.Mensagem);

            // The correction text is what the correction prompt returns; the events then list the
            // authorisation and the letter.
            view.Correcao = "Peso líquido correto é 12.050 kg";
            vm.EmiteCartaDeCorrecao(new[] { indice });
            vm.ConsultaEventos(new[] { indice });
            Assert.Equal(new[] { "100", "135" }, view.Eventos.Eventos.Select(e => e.CodigoSituacao));

            view.Justificativa = "Venda desfeita pelo cliente";
            vm.CancelaNFe(new[] { indice });
            Assert.Equal("Cancelada", nota(9301).SituacaoNFe);

            // 9302 carries a number already held under another key, so it is rejected as a
            // duplicate.
            var rejeitada = vm.Notas.ToList().FindIndex(n => n.Id == 9302);
            vm.TransmiteNFe(new[] { rejeitada });
            Assert.Equal("539 - Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso", view.Mensagem);
            Assert.Equal("Rejeitada", nota(9302).SituacaoNFe);
        }

        [Fact]
        public void TransmitePeloClienteComOParametroDesligado()
        {
            // The parameter cache keeps its values in a private dictionary. The flag is turned off
            // there directly so that the list transmits from the client.
            var parametros = Facilities.Caches.Cache.ParametroDeSistemaCache;
            parametros.Carrega();
            var valores = (Dictionary<string, string>)parametros.GetType().GetField("parametros", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(parametros);
            valores["TRANSMITIR_NFE_PELO_SERVIDOR"] = "false";
            var view = new NotasDeTeste();
            var vm = lista(view);
            // The cache outlives the test's server: it is read again from the server afterwards.
            try { vm.TransmiteNFe(new[] { vm.Notas.ToList().FindIndex(n => n.Id == 9301) }); }
            finally { parametros.Carrega(); }
            Assert.Equal("NFe autorizada pela Sefaz!", view.Mensagem);
            var autorizacao = nota(9301).Eventos.Single();
            Assert.Equal("100", autorizacao.CodigoSituacao);
            // Client transmission still registers the authorisation as the note's only event, with
            // its protocol inside the stored XML.
            Assert.Contains(autorizacao.NumeroProtocolo, autorizacao.ArquivoXml);
        }

        [Fact]
        public void BaixaOXmlEEnviaANotaPorEmail()
        {
            var view = new NotasDeTeste();
            var vm = lista(view);
            // 9303 is transmitted first so the exported XML carries the protocol.
            var indice = vm.Notas.ToList().FindIndex(n => n.Id == 9303);
            vm.TransmiteNFe(new[] { indice });
            var chave = nota(9303).ChaveDeAcesso;

            vm.BaixaArquivosXml(new[] { indice });
            Assert.Contains("<nProt>", File.ReadAllText(Path.Combine(view.Pasta, chave + "-nfe.xml")));

            // CTesTests.servidorDeEmail gives a task whose result is the received message, awaited
            // for up to ten seconds. The asserts check the recipient, the note reference and the
            // XML and PDF attachments named after the key.
            var email = CTesTests.servidorDeEmail();
            vm.EnviaNotasPorEmail(new[] { indice });
            Assert.Equal("Concluído!", view.Mensagem);
            Assert.True(email.Wait(10000));
            Assert.Contains("To: nfe@graocerrado.example", email.Result);
            Assert.Contains("NF-e=205002/1", email.Result);
            Assert.Contains("text/xml; name=" + chave + ".xml", email.Result);
            Assert.Contains("application/pdf; name=" + chave + "-danfe.pdf", email.Result);
        }

        [Fact]
        public void EventosDeNotaNaoAutorizadaNaoGeramPdf()
        {
            var view = new EventosDeTeste();
            // The note is marked rejected locally and given a letter event; asking for the event's
            // PDF is then refused with the rejected-note message.
            var rejeitada = nota(9302);
            rejeitada.SituacaoNFe = "Rejeitada";
            rejeitada.Eventos.Add(new NotaFiscalDeSaidaDTO.EventoDTO { NomeEvento = "Carta de correção registrada e vinculada à NF-e" });
            new EventosDeNotaFiscalDeSaidaViewModel(view, rejeitada).VisualizaPdf(0);
            Assert.Equal("Operação não permitida para nota rejeitada!", view.Mensagem);
        }

        [Fact]
        public void JustificativaECorrecaoForaDosLimitesSaoRecusadas()
        {
            var view = new ViewDeTeste();
            // Trimmed, the justification has 12 characters, under the minimum of 15, so Finaliza
            // shows the message and leaves the view open.
            var justificativa = new JustificativaDeCancelamentoDeNFeViewModel(view) { Justificativa = "   curta demais     " };
            justificativa.Finaliza();
            Assert.Equal("A justificativa deve conter pelo menos 15 caracteres!", view.Mensagem.Trim());
            Assert.Null(view.Fechada);
            justificativa.Justificativa = "Venda desfeita pelo cliente";
            justificativa.Finaliza();
            Assert.True(view.Fechada);

            // 1001 characters is one over the limit. Fechada is reset first because the
            // justification above closed the same view.
            var carta = new TextoDeCartaDeCorrecaoDeNFeViewModel(view) { Texto = new string('x', 1001) };
            view.Fechada = null;
            carta.Finaliza();
            Assert.Equal("O texto deve conter no máximo 1.000 caracteres!", view.Mensagem.Trim());
            Assert.Null(view.Fechada);
        }

        /// <summary>
        /// The request in the stand-in's records, as the superior's evaluation (a screen of the
        /// administration module) leaves it.
        /// </summary>
        WebApi.Aprovacao solicitacao(int idNota)
        {
            // Reads the private fields of ServidorDeTeste and WebApi.Servidor down to the route
            // data and returns the newest approval for the note. A test can then change it as an
            // evaluation would.
            var campo = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var api = typeof(ServidorDeTeste).GetField("servidor", campo).GetValue(servidor);
            var rotas = (WebApi.Rotas)typeof(WebApi.Servidor).GetField("rotas", campo).GetValue(api);
            return rotas.Dados.Aprovacoes.Last(a => a.IdOrigem == idNota);
        }

        [Fact]
        public void VendaAInadimplentePedeAprovacaoETransmiteDepoisDeAprovada()
        {
            // A user without the permission to sell to clients in default; client 2 has a
            // receivable overdue since June (dados.aprovacoes.json).
            Login.Entra("vendedor");
            // The parameter cache is read again after logging in as the seller.
            Facilities.Caches.Cache.ParametroDeSistemaCache.Carrega();
            var view = new NotasDeTeste { JustificativaDeVenda = "Cliente renegociou a parcela vencida" };
            var vm = lista(view);
            var indice = vm.Notas.ToList().FindIndex(n => n.Id == 9301);
            // The first attempt does not authorise. It leaves a pending approval holding the
            // overdue receivable and the justification from the sale prompt.
            vm.TransmiteNFe(new[] { indice });
            Assert.NotEqual("Autorizada", nota(9301).SituacaoNFe);
            var pedida = RestClient.Get<AprovacaoDTO>("AdministracaoAPI/Aprovacoes/UltimaAprovacao", "VENDA_A_INADIMPLENTE", 9301);
            Assert.True(pedida.IsPendente);
            var venda = JsonConvert.DeserializeObject<VendaAInadimplenteDTO>(pedida.Dados);
            Assert.Equal(12000m, venda.ContasAReceberEmAtraso.Single().SaldoAReceber);
            Assert.Equal("Cliente renegociou a parcela vencida", venda.Justificativa);

            // A second attempt while the approval is pending only repeats the pending message.
            vm.TransmiteNFe(new[] { indice });
            Assert.Equal("O cliente está inadimplente e a operação está pendente de aprovação", view.Mensagem);

            // Approved for another value, the note still waits; approved as asked, it transmits.
            var aprovada = solicitacao(9301);
            // The request is marked as evaluated, and its stored data is kept so it can be put
            // back.
            aprovada.IsPendente = false;
            aprovada.DataDaAvaliacao = DateTime.Today;
            var pedido = aprovada.Dados;
            // With the approved data showing a sale value of 20000, transmission is refused as
            // differing from the note. Restoring the original data lets it authorise.
            venda.ValorDaVenda = 20000m;
            aprovada.Dados = JsonConvert.SerializeObject(venda);
            vm.TransmiteNFe(new[] { indice });
            Assert.Contains("Valor da nota difere do aprovado", view.Mensagem);
            aprovada.Dados = pedido;
            vm.TransmiteNFe(new[] { indice });
            Assert.Equal("NFe autorizada pela Sefaz!", view.Mensagem);
            Assert.Equal("Autorizada", nota(9301).SituacaoNFe);
        }
    }
}
