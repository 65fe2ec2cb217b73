using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The delivery confirmations of sale notes and the invoices of the notes.
    /// </summary>
    public partial class Vendas
    {
        /// <summary>
        /// The note's confirmation; a note not yet confirmed answers a new one (Id 0) filled from
        /// the note.
        /// </summary>
        public static ConfirmacaoDeEntregaDTO ConsultaConfirmacaoDeEntrega(string sessionId, int idNota)
            => RestClient.Get<ConfirmacaoDeEntregaDTO>("VendasAPI/ConfirmacaoDeEntrega", idNota);

        public static IdentificadorDTO SalvaConfirmacaoDeEntrega(string sessionId, ConfirmacaoDeEntregaDTO confirmacao)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaConfirmacaoDeEntrega", confirmacao);

        public static void ExcluiConfirmacaoDeEntrega(string sessionId, int id)
            => RestClient.Post("VendasAPI/ExcluiConfirmacaoDeEntrega", id);

        public static void DispensaConfirmacaoDeEntrega(string sessionId, int[] idsDasNotas)
            => RestClient.Post("VendasAPI/DispensaConfirmacaoDeEntrega", idsDasNotas);

        /// <summary>
        /// A new invoice (Id 0) of the notes, for the contract given: its value computed from the
        /// notes and one installment. SalvaFatura stores it.
        /// </summary>
        public static FaturaDTO CriaFaturaDeNotasFiscaisDeSaida(string sessionId, int[] idsDasNotas, int? idContrato)
            => RestClient.Post<FaturaDTO>("VendasAPI/CriaFaturaDeNotasFiscaisDeSaida",
                new FaturaDTO { IdContrato = idContrato, Notas = idsDasNotas.Select(id => new FaturaDTO.Nota { IdNota = id }).ToList() });

        public static IdentificadorDTO SalvaFatura(string sessionId, FaturaDTO fatura)
            => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaFatura", fatura);
    }
}
