using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The sale notes that a manifest may carry: those of a state registration in a period, and
    /// the notes themselves by id.
    /// </summary>
    public partial class Vendas
    {
        public static NotasFiscaisDeSaidaDTO ListaNotasFiscaisDaInscricaoEPeriodo(string sessionId, int idInscricaoEstadual, PeriodoDTO periodo)
            => RestClient.Post<NotasFiscaisDeSaidaDTO>("VendasAPI/NotasFiscaisDaInscricaoEPeriodo/" + idInscricaoEstadual, periodo);

        public static List<NotaFiscalDeSaidaDTO> ListaNotasFiscaisDeSaidaIdentificadas(string sessionId, int[] ids)
            => RestClient.Post<List<NotaFiscalDeSaidaDTO>>("VendasAPI/NotasFiscaisDeSaidaIdentificadas", ids);
    }
}
