/*
 * Lists the sale options of a crop year, reads and stores one, and changes its cancellation or
 * exercise date through VendasAPI.
 */
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public partial class Vendas
    {
        public static List<OpcaoDeVendaDTO> ListaOpcoesDeVendas(string sessionId, int idAnoAgricola)
            => RestClient.Get<List<OpcaoDeVendaDTO>>("VendasAPI/OpcoesDeVendas", idAnoAgricola);

        public static OpcaoDeVendaDTO ConsultaOpcaoDeVenda(string sessionId, int id)
            => RestClient.Get<OpcaoDeVendaDTO>("VendasAPI/OpcaoDeVenda", id);

        public static IdentificadorDTO SalvaOpcaoDeVenda(string sessionId, OpcaoDeVendaDTO opcao)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaOpcaoDeVenda", opcao);

        /// <summary>
        /// The body is a KeyValuePair that Json.NET writes as Key (the id) and Value (the date), so
        /// a null date is sent as a null Value.
        /// </summary>
        public static IdentificadorDTO AlteraDataDeCancelamentoDeOpcaoDeVenda(string sessionId, int id, DateTime? data)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/AlteraDataDeCancelamentoDeOpcaoDeVenda", new KeyValuePair<int, DateTime?>(id, data));

        /// <summary>
        /// Same pair as the cancellation call, under the exercise path.
        /// </summary>
        public static IdentificadorDTO AlteraDataDeExercicioDeOpcaoDeVenda(string sessionId, int id, DateTime? data)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/AlteraDataDeExercicioDeOpcaoDeVenda", new KeyValuePair<int, DateTime?>(id, data));
    }
}
