/*
 * Reads, stores and deletes grain sale contracts, generates their financial forecasts, and lists
 * purchases to link and delivery places. Each of these is one RestClient call.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The grain sale contracts.
    /// </summary>
    public partial class Vendas
    {
        public static ContratoDeVendaDeGraosDTO ConsultaContrato(string sessionId, int id)
            => RestClient.Get<ContratoDeVendaDeGraosDTO>("VendasAPI/ContratoDeVendaDeGraos", id);

        public static IdentificadorDTO SalvaContrato(string sessionId, ContratoDeVendaDeGraosDTO contrato)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaContratoDeVendaDeGraos", contrato);

        /// <summary>
        /// Deletion and forecast generation post the bare id as the JSON body and read no answer; a
        /// refusal from the server surfaces as an Exception carrying its text.
        /// </summary>
        public static void ExcluiContrato(string sessionId, int id)
            => RestClient.Post("VendasAPI/ExcluiContratoDeVendaDeGraos", id);

        public static void GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos(string sessionId, int idContrato)
            => RestClient.Post("VendasAPI/GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos", idContrato);

        /// <summary>
        /// The stock item id is the only path segment.
        /// </summary>
        public static ComprasAVincularAContratosDeVendasDTO ListaComprasAVincularAContratosDeVenda(string sessionId, int idItemDeEstoque)
            => RestClient.Get<ComprasAVincularAContratosDeVendasDTO>("VendasAPI/ComprasAVincularAContratosDeVenda", idItemDeEstoque);

        public static List<string> ListaLocaisDeEntregaDeContratosDeVendaDeGraos(string sessionId)
            => RestClient.Get<List<string>>("VendasAPI/LocaisDeEntregaDeContratosDeVendaDeGraos");
    }
}
