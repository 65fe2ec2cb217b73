/*
 * Each method forwards to RestClient on a VendasAPI route: lists and by-id reads go through Get,
 * and a save goes through Post<IdentificadorDTO>.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The sales calls of the ERP's web API (VendasAPI). The session is sent by RestClient.
    /// </summary>
    public partial class Vendas
    {
        public static List<InscricaoEstadualDTO> ListaInscricoesEstaduais(string sessionId)
            => RestClient.Get<List<InscricaoEstadualDTO>>("VendasAPI/InscricoesEstaduais");

        public static InscricaoEstadualDTO ConsultaInscricaoEstadual(string sessionId, int id)
            => RestClient.Get<InscricaoEstadualDTO>("VendasAPI/InscricoesEstaduais", id);

        public static IdentificadorDTO SalvaInscricaoEstadual(string sessionId, InscricaoEstadualDTO inscricao)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaInscricaoEstadual", inscricao);

        /// <summary>
        /// Takes one id and posts it alone, unlike the transport deletes, which post an array of
        /// ids.
        /// </summary>
        public static void ExcluiInscricaoEstadual(string sessionId, int id)
            => RestClient.Post("VendasAPI/ExcluiInscricaoEstadual", id);
    }
}
