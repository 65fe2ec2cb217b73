/*
 * Both lists are fetched from the administration REST API on first read and kept in static fields
 * for the life of the process. Assigning null to a property makes its next read fetch again.
 * Assigning a list replaces the cached one without any call.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    /// <summary>
    /// The e-mail accounts and the documents' e-mail templates.
    /// </summary>
    public static partial class CacheLocal
    {
        static List<ContaDeEmailDTO> contasDeEmail;
        static List<ModeloDeEmailDTO> modelosDeEmails;

        public static List<ContaDeEmailDTO> ContasDeEmail
        {
            get => contasDeEmail ?? (contasDeEmail = RestClient.Get<List<ContaDeEmailDTO>>("AdministracaoAPI/ContasDeEmail"));
            set => contasDeEmail = value;
        }

        public static List<ModeloDeEmailDTO> ModelosDeEmails
        {
            get => modelosDeEmails ?? (modelosDeEmails = RestClient.Get<List<ModeloDeEmailDTO>>("AdministracaoAPI/ModelosDeEmail"));
            set => modelosDeEmails = value;
        }
    }
}
