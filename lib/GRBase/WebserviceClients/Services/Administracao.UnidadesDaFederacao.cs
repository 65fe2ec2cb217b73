/*
 * Reads the list of federation units from the administration API with a GET that takes no
 * arguments.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public partial class Administracao
    {
        public static List<UnidadeDaFederacaoDTO> ListaUnidadesDaFederacao(string sessionId)
            => RestClient.Get<List<UnidadeDaFederacaoDTO>>("AdministracaoAPI/UnidadesDaFederacao");
    }
}
