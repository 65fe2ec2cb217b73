using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static LocalDeArmazenagemCache LocalDeArmazenagemCache { get; } = new LocalDeArmazenagemCache();
    }

    public class LocalDeArmazenagemCache : CacheBase
    {
        List<LocalDeArmazenagemDTO> locais;

        public List<LocalDeArmazenagemDTO> Locais { get { if (locais == null) Carrega(); return locais; } }

        public override void Carrega() => locais = RestClient.Get<List<LocalDeArmazenagemDTO>>("ComprasAPI/LocaisDeArmazenagem");
    }
}
