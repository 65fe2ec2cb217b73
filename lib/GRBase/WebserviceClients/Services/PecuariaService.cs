/*
 * Each method is one RestClient call: the two lists are GETs whose arguments become path segments,
 * and link, unlink and save are POSTs with a JSON body.
 */
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The livestock calls of the ERP's web API (PecuariaAPI): herd movements and their sale notes.
    /// </summary>
    public class PecuariaService
    {
        public static List<MovimentosDeRebanhoDTO.Movimento> ListaMovimentosDeRebanhoVinculadosANotaDeSaida(string sessionId, int idNota)
            => RestClient.Get<List<MovimentosDeRebanhoDTO.Movimento>>("PecuariaAPI/MovimentosDeRebanho/DaNotaDeSaida", idNota);

        /// <summary>
        /// Dates go as yyyy-MM-dd segments, so any time of day is dropped and the server sees whole
        /// days.
        /// </summary>
        public static List<MovimentosDeRebanhoDTO.Movimento> ListaMovimentosDeRebanhoPorNaturezaEPeriodo(string sessionId, string natureza, DateTime inicio, DateTime fim)
            => RestClient.Get<List<MovimentosDeRebanhoDTO.Movimento>>("PecuariaAPI/MovimentosDeRebanho/SemNota", natureza, inicio.ToString("yyyy-MM-dd"), fim.ToString("yyyy-MM-dd"));

        /// <summary>
        /// The body is a two-number JSON array, movement first and note second; a null movement is
        /// sent as 0.
        /// </summary>
        public static void VinculaMovimentoDeRebanhoANotaDeSaida(string sessionId, int? idMovimento, int idNota)
            => RestClient.Post("PecuariaAPI/MovimentosDeRebanho/Vincula", new[] { idMovimento ?? 0, idNota });

        /// <summary>
        /// A null movement id is sent as 0.
        /// </summary>
        public static void DesvinculaMovimentoDeRebanhoDeNotaDeSaida(string sessionId, int? idMovimento)
            => RestClient.Post("PecuariaAPI/MovimentosDeRebanho/Desvincula", idMovimento ?? 0);

        public static IdentificadorDTO SalvaMovimentoDeRebanho(string sessionId, MovimentoDeRebanhoDTO movimento)
            => RestClient.Post<IdentificadorDTO>("PecuariaAPI/MovimentosDeRebanho/Salva", movimento);
    }
}
