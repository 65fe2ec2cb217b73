/*
 * Fetches one purchase note by id, sent as the last path segment after Nota.
 */
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public partial class Compras
    {
        public static NotaFiscalDeCompraDTO ConsultaNotaFiscalDeCompra(string sessionId, int id)
            => RestClient.Get<NotaFiscalDeCompraDTO>("ComprasAPI/NotasFiscaisDeCompra/Nota", id);
    }
}
