using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The purchases calls of the ERP's web API (ComprasAPI) that the sale notes use.
    /// </summary>
    public partial class Compras
    {
        public static ConhecimentoDeTransporteDTO ConsultaConhecimentoDeTransporte(string sessionId, int id)
            => RestClient.Get<ConhecimentoDeTransporteDTO>("ComprasAPI/ConhecimentosDeTransporte", id);

        public static void ExcluiConhecimentoDeTransporte(string sessionId, int id)
            => RestClient.Post("ComprasAPI/ExcluiConhecimentoDeTransporte", id);

        public static NotaFiscalDeCompraDTO ConsultaNotaFiscalDeCompra(string sessionId, int id)
            => RestClient.Get<NotaFiscalDeCompraDTO>("ComprasAPI/NotasFiscaisDeCompra", id);
    }
}
