/*
 * Holds the crop years read from the administration service with the session id, and answers
 * lookups by id, by date and by the active flag from that one list. Cache.Atualiza, or a direct
 * call to Carrega, replaces the whole list.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static AnoAgricolaCache AnoAgricolaCache { get; } = new AnoAgricolaCache();
    }

    public class AnoAgricolaCache : CacheBase
    {
        List<AnoAgricolaDTO> anos;

        /// <summary>
        /// The list loads on first read. If the service returns null, the next read calls it again.
        /// </summary>
        public List<AnoAgricolaDTO> AnosAgricolas { get { if (anos == null) Carrega(); return anos; } }
        public List<AnoAgricolaDTO> AnosAgricolasAtivos => AnosAgricolas.Where(a => a.Ativo).ToList();

        public AnoAgricolaDTO Consulta(int id) => AnosAgricolas.FirstOrDefault(a => a.Id == id);

        /// <summary>
        /// The crop year that the date falls in.
        /// </summary>
        public AnoAgricolaDTO Consulta(System.DateTime data) => AnosAgricolas.FirstOrDefault(a => a.DataInicial <= data.Date && data.Date <= a.DataFinal);

        public override void Carrega() => anos = Administracao.ListaAnosAgricolas(Login.SessionId);
    }
}
