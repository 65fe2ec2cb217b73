/*
 * Holds the stock items from the purchasing REST API, with an active-only view and a lookup by id
 * that returns null when the id is absent.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static ItemDeEstoqueCache ItemDeEstoqueCache { get; } = new ItemDeEstoqueCache();
    }

    public class ItemDeEstoqueCache : CacheBase
    {
        List<ItemDeEstoqueDTO> itens;

        public List<ItemDeEstoqueDTO> Itens { get { if (itens == null) Carrega(); return itens; } }
        public List<ItemDeEstoqueDTO> ItensAtivos => Itens.Where(i => i.Ativo).ToList();

        public ItemDeEstoqueDTO Consulta(int id) => Itens.FirstOrDefault(i => i.Id == id);

        /// <summary>
        /// Appends to the cached list so a new item is visible at once. A reload replaces the list
        /// and drops the item unless the server returns it.
        /// </summary>
        public void Adiciona(ItemDeEstoqueDTO item) => Itens.Add(item);

        public override void Carrega() => itens = RestClient.Get<List<ItemDeEstoqueDTO>>("ComprasAPI/ItensDeEstoque");
    }
}
