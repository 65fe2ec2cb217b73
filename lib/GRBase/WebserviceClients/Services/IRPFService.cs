using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The income-tax calls of the ERP's web API (FinanceiroAPI).
    /// </summary>
    public partial class IRPFService
    {
        public static List<ContabilistaDTO> ListaContabilistas(string sessionId)
            => RestClient.Get<List<ContabilistaDTO>>("FinanceiroAPI/Contabilistas");
    }
}
