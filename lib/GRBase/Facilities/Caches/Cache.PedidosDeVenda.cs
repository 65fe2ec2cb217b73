/*
 * Registers on Cache two lazily loaded REST lists, the municipalities and the storage places. Each
 * is read from its own endpoint on first use and replaced whole by Carrega.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        /// <summary>
        /// Each instance is built once with the Cache class and shared by every caller, so a reload
        /// made through one reader is seen by all of them.
        /// </summary>
        public static MunicipioCache MunicipioCache { get; } = new MunicipioCache();
        public static LocalDeArmazenagemCache LocalDeArmazenagemCache { get; } = new LocalDeArmazenagemCache();
    }

    public class MunicipioCache : CacheBase
    {
        List<MunicipioDTO> municipios;

        public List<MunicipioDTO> Municipios { get { if (municipios == null) Carrega(); return municipios; } }

        public override void Carrega() => municipios = RestClient.Get<List<MunicipioDTO>>("AdministracaoAPI/Municipios");
    }

    /// <summary>
    /// The storage places that the user may move stock in.
    /// </summary>
    public class LocalDeArmazenagemCache : CacheBase
    {
        List<LocalDeArmazenagemDTO> locais;

        public List<LocalDeArmazenagemDTO> LocaisPermitidos { get { if (locais == null) Carrega(); return locais; } }

        public override void Carrega() => locais = RestClient.Get<List<LocalDeArmazenagemDTO>>("ComprasAPI/LocaisDeArmazenagem");
    }
}
