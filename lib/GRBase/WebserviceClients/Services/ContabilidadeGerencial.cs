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

        /// <summary>
        /// The accounting entry of the document (origin and id), or null when it has none.
        /// </summary>
        public static LancamentoContabilDTO ConsultaLancamentoContabilPorOrigem(string sessionId, string origem, int idOrigem)
            => RestClient.Get<LancamentoContabilDTO>("FinanceiroAPI/LancamentosContabeis/PorOrigem", origem, idOrigem);
    }
}
