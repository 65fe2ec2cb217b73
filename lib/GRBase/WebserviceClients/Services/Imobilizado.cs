using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The fixed assets calls of the ERP's web API (ImobilizadoAPI).
    /// </summary>
    public class Imobilizado
    {
        /// <summary>
        /// The company's rural properties open to entries (for the rural producer's book, LCDPR).
        /// </summary>
        public static ImoveisRuraisDTO ListaImoveisHabilitadosParaLancamentos(string sessionId, int idEmpresa)
            => RestClient.Get<ImoveisRuraisDTO>("ImobilizadoAPI/ImoveisHabilitadosParaLancamentos", idEmpresa);
    }
}
