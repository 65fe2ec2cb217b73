/*
 * Stores and deletes notes, looks them up, and records NF-e outcomes: authorisation, rejection,
 * correction letter and e-mail dispatch. Each is one RestClient call; lookups send their arguments
 * as path segments and changes send a JSON body.
 */
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The sale notes' calls of the ERP's web API (VendasAPI/NotasFiscaisDeSaida).
    /// </summary>
    public partial class Vendas
    {
        /// <summary>
        /// The note travels as JSON, and the answer is read as IdentificadorDTO.
        /// </summary>
        public static IdentificadorDTO SalvaNotaFiscalDeSaida(string sessionId, NotaFiscalDeSaidaDTO nota)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/NotasFiscaisDeSaida/Salva", nota);

        /// <summary>
        /// The id alone is the body; a refusal is thrown as an Exception with the server's text.
        /// </summary>
        public static void ExcluiNotaFiscalDeSaida(string sessionId, int id)
            => RestClient.Post("VendasAPI/NotasFiscaisDeSaida/Exclui", id);

        /// <summary>
        /// The note of the same access key, or of the same issuer, number and series; null when none.
        /// </summary>
        public static NotaFiscalDeSaidaDTO ConsultaNotaFiscalDeSaidaPelaChaveOuNumero(string sessionId, string chaveDeAcesso, int idEmpresa, string numero, string serie)
            => RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/PelaChaveOuNumero", chaveDeAcesso ?? "-", idEmpresa, numero, serie);

        /// <summary>
        /// The credit account last used for the CFOP, or null.
        /// </summary>
        public static int? ConsultaUltimaClassificacaoContabilDoCfop(string sessionId, int cfop)
            => RestClient.Get<int?>("VendasAPI/NotasFiscaisDeSaida/UltimaClassificacaoContabilDoCfop", cfop);

        /// <summary>
        /// The ids go in the body as a JSON array, not as path segments.
        /// </summary>
        public static ArquivosXmlDeNotasFiscaisDeSaidaDTO ListaArquivosXmlDeNotasFiscaisDeSaida(string sessionId, int[] idsDasNotas)
            => RestClient.Post<ArquivosXmlDeNotasFiscaisDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/ArquivosXml", idsDasNotas);

        /// <summary>
        /// The three Registra calls post the same event DTO to different paths and read an int
        /// answer.
        /// </summary>
        public static int RegistraAutorizacaoDeUsoDeNFe(string sessionId, NotaFiscalDeSaidaDTO.EventoDTO evento)
            => RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraAutorizacaoDeUsoDeNFe", evento);

        public static int RegistraRejeicaoDeNFe(string sessionId, NotaFiscalDeSaidaDTO.EventoDTO evento)
            => RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraRejeicaoDeNFe", evento);

        public static int RegistraCartaDeCorrecaoDeNFe(string sessionId, NotaFiscalDeSaidaDTO.EventoDTO evento)
            => RestClient.Post<int>("VendasAPI/NotasFiscaisDeSaida/RegistraCartaDeCorrecaoDeNFe", evento);

        /// <summary>
        /// The ids travel as a JSON array body; no answer is read.
        /// </summary>
        public static void RegistraEnvioDeNFesPorEmail(string sessionId, int[] idsDasNotas)
            => RestClient.Post("VendasAPI/NotasFiscaisDeSaida/RegistraEnvioPorEmail", idsDasNotas);

        /// <summary>
        /// A GET with the note id as the only path segment.
        /// </summary>
        public static PesoTransportadoDTO ConsultaPesoTransportadoDeNotaFiscalDeSaida(string sessionId, int idNota)
            => RestClient.Get<PesoTransportadoDTO>("VendasAPI/NotasFiscaisDeSaida/PesoTransportado", idNota);
    }
}
