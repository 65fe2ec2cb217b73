using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The finance calls of the ERP's web API (FinanceiroAPI).
    /// </summary>
    public partial class Financeiro
    {
        /// <summary>
        /// Stores the authorisation and its accounts payable; answers the new id.
        /// </summary>
        public static IdentificadorDTO SalvaAutorizacaoDePagamentoDeServicos(string sessionId, AutorizacaoDePagamentoDeServicosDTO autorizacao)
            => RestClient.Post<IdentificadorDTO>("FinanceiroAPI/SalvaAutorizacaoDePagamentoDeServicos", autorizacao);

        /// <summary>
        /// Deletes the authorisation and its accounts payable; what it paid is open again.
        /// </summary>
        public static void CancelaAutorizacaoDePagamentoDeServicos(string sessionId, int idAutorizacao)
            => RestClient.Post("FinanceiroAPI/CancelaAutorizacaoDePagamentoDeServicos", idAutorizacao);
    }
}
