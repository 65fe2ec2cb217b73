using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public partial class ContabilidadeGerencial
    {
        /// <summary>
        /// The accounting entry of a document (origin "FreteDeVenda", ... and its id); null when the
        /// document has not been posted.
        /// </summary>
        public static LancamentoContabilDTO ConsultaLancamentoContabilPorOrigem(string sessionId, string origem, int idOrigem)
            => RestClient.Get<LancamentoContabilDTO>("FinanceiroAPI/LancamentoContabilPorOrigem", origem, idOrigem);
    }
}
