using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The grain calls of the ERP's web API (GraosAPI).
    /// </summary>
    public partial class Graos
    {
        public static List<TabelaDeClassificacaoDeGraosDTO> ListaTabelasDeClassificacaoDeGraos(string sessionId)
            => RestClient.Get<List<TabelaDeClassificacaoDeGraosDTO>>("GraosAPI/TabelasDeClassificacaoDeGraos");
    }
}
