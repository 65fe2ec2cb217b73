/*
 * Lists a company's incoming notes for a period, and purchase notes by id, both by POST.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The purchases calls of the ERP's web API (ComprasAPI).
    /// </summary>
    public partial class Compras
    {
        /// <summary>
        /// The company id goes into the path and the period into the JSON body.
        /// </summary>
        public static NotasFiscaisDeEntradaDTO ListaNotasFiscaisDeEntradaDaEmpresaEPeriodo(string sessionId, int idEmpresa, PeriodoDTO periodo)
            => RestClient.Post<NotasFiscaisDeEntradaDTO>("ComprasAPI/NotasFiscaisDeEntradaDaEmpresaEPeriodo/" + idEmpresa, periodo);

        /// <summary>
        /// The ids go as a JSON array body.
        /// </summary>
        public static List<NotaFiscalDeCompraDTO> ListaNotasFiscaisDeCompraIdentificadas(string sessionId, int[] ids)
            => RestClient.Post<List<NotaFiscalDeCompraDTO>>("ComprasAPI/NotasFiscaisDeCompraIdentificadas", ids);
    }
}
