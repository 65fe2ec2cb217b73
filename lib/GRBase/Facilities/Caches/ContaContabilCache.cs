/*
 * Keeps the chart of accounts from the finance REST API and finds accounts by id, either directly
 * or through a system parameter that holds the id.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static ContaContabilCache ContaContabilCache { get; } = new ContaContabilCache();
    }

    /// <summary>
    /// The chart of accounts.
    /// </summary>
    public class ContaContabilCache : CacheBase
    {
        List<ContaContabilDTO> contas;

        public List<ContaContabilDTO> Contas { get { if (contas == null) Carrega(); return contas; } }

        /// <summary>
        /// Returns null when no account has the id. The parameter lookup relies on this, so a
        /// parameter naming an unknown id also yields null.
        /// </summary>
        public ContaContabilDTO ConsultaContaPorId(int? id) => Contas.FirstOrDefault(c => c.Id == id);

        /// <summary>
        /// The account whose id the system parameter given holds.
        /// </summary>
        public ContaContabilDTO ConsultaContaParametrizada(string parametro)
            => int.TryParse(Cache.ParametroDeSistemaCache.ValorDeParametro(parametro), out var id) ? ConsultaContaPorId(id) : null;

        public override void Carrega() => contas = RestClient.Get<List<ContaContabilDTO>>("FinanceiroAPI/ContasContabeis");
    }
}
