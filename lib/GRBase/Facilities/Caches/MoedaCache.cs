/*
 * Loads the currencies from the finance REST API once and finds one by id, giving null when none
 * matches. Carrega swaps in a fresh list.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static MoedaCache MoedaCache { get; } = new MoedaCache();
    }

    public class MoedaCache : CacheBase
    {
        List<MoedaDTO> moedas;

        public List<MoedaDTO> Moedas { get { if (moedas == null) Carrega(); return moedas; } }

        public MoedaDTO Consulta(int id) => Moedas.FirstOrDefault(m => m.Id == id);

        public override void Carrega() => moedas = RestClient.Get<List<MoedaDTO>>("FinanceiroAPI/Moedas");
    }
}
