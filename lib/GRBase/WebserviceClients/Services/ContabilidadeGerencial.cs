using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The management accounting calls of the ERP's web API (FinanceiroAPI).
    /// </summary>
    public partial class ContabilidadeGerencial
    {
        public static List<EnderecoDeEmpresaDTO> ListaEnderecosDeEmpresa(string sessionId, int idEmpresa)
            => RestClient.Get<List<EnderecoDeEmpresaDTO>>("FinanceiroAPI/EnderecosDeEmpresa", idEmpresa);
    }
}
