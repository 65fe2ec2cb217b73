/*
 * Every call goes under one path: a GET for reading and a POST for each change. Homologation and
 * rejection share the envelope that pairs the id with a text.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The requests to void ranges of NF-e numbers (VendasAPI/InutilizacoesDeNFes).
    /// </summary>
    public partial class Vendas
    {
        public static List<InutilizacaoDeNFesDTO> ListaInutilizacoesDeNFes(string sessionId)
            => RestClient.Get<List<InutilizacaoDeNFesDTO>>("VendasAPI/InutilizacoesDeNFes");

        public static IdentificadorDTO SalvaInutilizacaoDeNFes(string sessionId, InutilizacaoDeNFesDTO inutilizacao)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/InutilizacoesDeNFes/Salva", inutilizacao);

        /// <summary>
        /// The id alone is the JSON body.
        /// </summary>
        public static void ExcluiInutilizacaoDeNFes(string sessionId, int id)
            => RestClient.Post("VendasAPI/InutilizacoesDeNFes/Exclui", id);

        /// <summary>
        /// Records that SEFAZ homologated the voiding, with the XML it answered.
        /// </summary>
        public static void RegistraHomologacaoDeInutilizacaoDeNFes(string sessionId, int id, string arquivoXml)
            => RestClient.Post("VendasAPI/InutilizacoesDeNFes/RegistraHomologacao", new EnvelopeArquivoXmlDTO { Id = id, ArquivoXml = arquivoXml });

        /// <summary>
        /// A rejection reuses the XML envelope, putting the reason text in ArquivoXml.
        /// </summary>
        public static void RegistraRejeicaoDeInutilizacaoDeNFes(string sessionId, int id, string motivo)
            => RestClient.Post("VendasAPI/InutilizacoesDeNFes/RegistraRejeicao", new EnvelopeArquivoXmlDTO { Id = id, ArquivoXml = motivo });

        /// <summary>
        /// The answer is deserialized as a string, so the server's body must be a quoted JSON
        /// string.
        /// </summary>
        public static string ConsultaArquivoXmlDeInutilizacaoDeNFes(string sessionId, int id)
            => RestClient.Get<string>("VendasAPI/InutilizacoesDeNFes/ArquivoXml", id);
    }
}
