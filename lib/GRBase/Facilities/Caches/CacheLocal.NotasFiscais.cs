/*
 * Caches the interface elements from the administration REST API. The list is fetched on first
 * read and kept until the property is set to null or replaced.
 */
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class CacheLocal
    {
        static List<ElementoDeInterfaceDTO> elementosDeInterface;

        public static List<ElementoDeInterfaceDTO> ElementosDeInterface
        {
            get => elementosDeInterface ?? (elementosDeInterface = RestClient.Get<List<ElementoDeInterfaceDTO>>("AdministracaoAPI/ElementosDeInterface"));
            set => elementosDeInterface = value;
        }
    }
}
