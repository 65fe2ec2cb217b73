/*
 * Wraps three AdministracaoAPI calls over RestClient: a POST that opens a session for a user name,
 * a GET of companies, and a POST that stores a key and a value.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The administration calls of the ERP's web API (AdministracaoAPI): sign-in, companies,
    /// preferences.
    /// </summary>
    public partial class Administracao
    {
        public static SessaoDTO Entra(string nomeDoUsuario)
            => RestClient.Post<SessaoDTO>("AdministracaoAPI/Sessoes", nomeDoUsuario);

        public static List<EmpresaDTO> ListaEmpresas(string sessionId)
            => RestClient.Get<List<EmpresaDTO>>("AdministracaoAPI/Empresas");

        /// <summary>
        /// Json.NET writes the pair as an object with Key and Value.
        /// </summary>
        public static void SalvaPreferencia(string sessionId, string chave, string valor)
            => RestClient.Post("AdministracaoAPI/Preferencias", new KeyValuePair<string, string>(chave, valor));
    }
}
