using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class CacheLocal
    {
        static List<ContaDeEmailDTO> contasDeEmail;
        static List<ModeloDeEmailDTO> modelosDeEmails;
        static List<ElementoDeInterfaceDTO> elementosDeInterface;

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

        public static List<ElementoDeInterfaceDTO> ElementosDeInterface
        {
            get => elementosDeInterface ?? (elementosDeInterface = RestClient.Get<List<ElementoDeInterfaceDTO>>("AdministracaoAPI/ElementosDeInterface"));
            set => elementosDeInterface = value;
        }
    }
}
