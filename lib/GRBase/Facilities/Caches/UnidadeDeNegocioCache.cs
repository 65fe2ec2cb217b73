/*
 * Holds the business units from the administration service, read with the session id on first use,
 * and offers a lookup by id and the list of active child units.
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
        public static UnidadeDeNegocioCache UnidadeDeNegocioCache { get; } = new UnidadeDeNegocioCache();
    }

    public class UnidadeDeNegocioCache : CacheBase
    {
        List<UnidadeDeNegocioDTO> unidades;

        public List<UnidadeDeNegocioDTO> Unidades { get { if (unidades == null) Carrega(); return unidades; } }

        /// <summary>
        /// The active units under another unit: the ones that take entries.
        /// </summary>
        public List<UnidadeDeNegocioDTO> UnidadesFilhasAtivas => Unidades.Where(u => u.Ativa && u.IdUnidadeMae != null).ToList();

        /// <summary>
        /// A missing id yields null rather than an exception.
        /// </summary>
        public UnidadeDeNegocioDTO Consulta(int id) => Unidades.FirstOrDefault(u => u.Id == id);

        public override void Carrega() => unidades = Administracao.ListaUnidadesDeNegocio(Login.SessionId);
    }
}
