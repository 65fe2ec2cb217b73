using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static UnidadeDeMedidaCache UnidadeDeMedidaCache { get; } = new UnidadeDeMedidaCache();
    }

    public class UnidadeDeMedidaCache : CacheBase
    {
        List<UnidadeDeMedidaDTO> unidades;

        public List<UnidadeDeMedidaDTO> Unidades { get { if (unidades == null) Carrega(); return unidades; } }

        public override void Carrega() => unidades = RestClient.Get<List<UnidadeDeMedidaDTO>>("ComprasAPI/UnidadesDeMedida");
    }
}
