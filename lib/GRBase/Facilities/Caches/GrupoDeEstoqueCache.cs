/*
 * Keeps the stock groups from the purchasing REST API. GruposAtivos filters on IsAtivo and returns
 * a new list each time, while Grupos hands out the cached list itself.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static GrupoDeEstoqueCache GrupoDeEstoqueCache { get; } = new GrupoDeEstoqueCache();
    }

    public class GrupoDeEstoqueCache : CacheBase
    {
        List<GrupoDeEstoqueDTO> grupos;

        public List<GrupoDeEstoqueDTO> Grupos { get { if (grupos == null) Carrega(); return grupos; } }
        public List<GrupoDeEstoqueDTO> GruposAtivos => Grupos.Where(g => g.IsAtivo).ToList();

        public override void Carrega() => grupos = RestClient.Get<List<GrupoDeEstoqueDTO>>("ComprasAPI/GruposDeEstoque");
    }
}
