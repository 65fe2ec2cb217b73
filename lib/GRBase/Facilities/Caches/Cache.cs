using System.Collections.Generic;

namespace Facilities.Caches
{
    /// <summary>
    /// The shared caches of the server's reference lists.
    /// </summary>
    public static partial class Cache
    {
        public static EmpresaCache EmpresaCache { get; } = new EmpresaCache();

        /// <summary>
        /// Reloads the caches given.
        /// </summary>
        public static void Atualiza(List<CacheBase> caches) => caches.ForEach(c => c.Carrega());
    }

    public abstract class CacheBase
    {
        public abstract void Carrega();
    }
}
