/*
 * Reads, stores and deletes a transport record. The id goes as a path segment on the GET and as
 * the whole JSON body of the delete POST.
 */
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The purchases calls of the ERP's web API (ComprasAPI).
    /// </summary>
    public partial class Compras
    {
        public static ConhecimentoDeTransporteDTO ConsultaConhecimentoDeTransporte(string sessionId, int id)
            => RestClient.Get<ConhecimentoDeTransporteDTO>("ComprasAPI/ConhecimentosDeTransporte", id);

        /// <summary>
        /// The record travels as JSON, and the answer is read as IdentificadorDTO.
        /// </summary>
        public static IdentificadorDTO SalvaConhecimentoDeTransporte(string sessionId, ConhecimentoDeTransporteDTO conhecimento)
            => RestClient.Post<IdentificadorDTO>("ComprasAPI/SalvaConhecimentoDeTransporte", conhecimento);

        public static void ExcluiConhecimentoDeTransporte(string sessionId, int id)
            => RestClient.Post("ComprasAPI/ExcluiConhecimentoDeTransporte", id);
    }
}
