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

        public List<UnidadeDeMedidaDTO> UnidadesAtivas => Unidades.FindAll(u => u.Ativa);

        /// <summary>
        /// The active units into which the item's unit converts: its own, those based on it and
        /// the one it is based on (all of them when the item has no unit).
        /// </summary>
        public List<UnidadeDeMedidaDTO> UnidadesAtivasCompativeis(ItemDeEstoqueDTO item)
        {
            var unidade = Consulta(item?.IdUnidadeDeMedida);
            if (unidade == null)
                return UnidadesAtivas;
            var basica = unidade.IdUnidadeBasica ?? unidade.Id;
            return UnidadesAtivas.FindAll(u => u.Id == basica || (u.IdUnidadeBasica ?? u.Id) == basica);
        }

        public void Adiciona(UnidadeDeMedidaDTO unidade) => Unidades.Add(unidade);

        public override void Carrega() => unidades = RestClient.Get<List<UnidadeDeMedidaDTO>>("ComprasAPI/UnidadesDeMedida");
    }
}
