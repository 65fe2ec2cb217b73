using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static UnidadeDeMedidaCache UnidadeDeMedidaCache { get; } = new UnidadeDeMedidaCache();
    }

    /// <summary>
    /// The units of measure, with their factor to kilograms.
    /// </summary>
    public class UnidadeDeMedidaCache : CacheBase
    {
        List<UnidadeDeMedidaDTO> unidades;

        public List<UnidadeDeMedidaDTO> Unidades { get { if (unidades == null) Carrega(); return unidades; } }

        public UnidadeDeMedidaDTO Consulta(int? id) => Unidades.FirstOrDefault(u => u.Id == id);

        public override void Carrega() => unidades = RestClient.Get<List<UnidadeDeMedidaDTO>>("ComprasAPI/UnidadesDeMedida");
    }
}
