using System;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRNFe.Conector;
using WebserviceClients.Rest;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class NFeTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        class EventosDeTeste : ViewDeTeste, IEventosDeNotaFiscalDeSaidaView
        {
            public readonly string Pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "eventos-" + Guid.NewGuid().ToString("N"))).FullName;

            public string SelecionaPastaParaExportacao() => Pasta;
        }

        static NotaFiscalDeSaidaDTO nota(int id) => RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", id);

        /// <summary>
        /// Transmits the note by the server, as the list does with the parameter on.
        /// </summary>
        static RetornoSefazDTO transmite(int id)
        {
            var conector = new NFeConector();
            conector.InicializaComponente(Facilities.Caches.Cache.EmpresaCache.Consulta(1));
            var xml = conector.AssinaNFe(RestClient.Post<string>("VendasAPI/NotasFiscaisDeSaida/GeraXmlEnvio", id));
            return RestClient.Post<RetornoSefazDTO>("VendasAPI/NotasFiscaisDeSaida/TransmiteNFe", new EnvelopeArquivoXmlDTO { Id = id, ArquivoXml = xml });
        }

        [Fact]
        public void EventosListamACartaDeCorrecaoComSeuPdfEXml()
        {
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
            Assert.Equal(new[] { "100", "135" }, vm.Eventos.Select(e => e.CodigoSituacao));
            vm.VisualizaPdf(0);
            Assert.Equal("Operação não disponível para este tipo de evento!", view.Mensagem);
            vm.VisualizaPdf(1);
            Assert.Equal(1, new iTextSharp.text.pdf.PdfReader(view.Pdf).NumberOfPages);
            vm.BaixaXml(1);
            Assert.Contains("Peso líquido correto", File.ReadAllText(Path.Combine(view.Pasta, chave + "-evento.xml")));

            // The same sequence again is a duplicate event; a note not authorised has no events.
            Assert.Equal("573", conector.EnviaCartaDeCorrecao(chave, "Peso líquido correto é 12.050 kg", "51", 1).CodigoSituacao);
            Assert.Contains("não transmitida", Assert.ThrowsAny<Exception>(() => RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraCartaDeCorrecaoDeNFe",
                new NotaFiscalDeSaidaDTO.EventoDTO { IdNota = 9303, ArquivoXml = xml })).Message);
        }

        [Fact]
        public void EventosDeNotaNaoAutorizadaNaoGeramPdf()
        {
            var view = new EventosDeTeste();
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
            var justificativa = new JustificativaDeCancelamentoDeNFeViewModel(view) { Justificativa = "   curta demais     " };
            justificativa.Finaliza();
            Assert.Equal("A justificativa deve conter pelo menos 15 caracteres!", view.Mensagem.Trim());
            Assert.Null(view.Fechada);
            justificativa.Justificativa = "Venda desfeita pelo cliente";
            justificativa.Finaliza();
            Assert.True(view.Fechada);

            var carta = new TextoDeCartaDeCorrecaoDeNFeViewModel(view) { Texto = new string('x', 1001) };
            view.Fechada = null;
            carta.Finaliza();
            Assert.Equal("O texto deve conter no máximo 1.000 caracteres!", view.Mensagem.Trim());
            Assert.Null(view.Fechada);
        }
    }
}
