using System.Collections.Generic;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static ParametroDeSistemaCache ParametroDeSistemaCache { get; } = new ParametroDeSistemaCache();
    }

    /// <summary>
    /// The ERP's system parameters, by name.
    /// </summary>
    public class ParametroDeSistemaCache : CacheBase
    {
        Dictionary<string, string> parametros;

        public string ValorDeParametro(string nome)
        {
            if (parametros == null) Carrega();
            return parametros.TryGetValue(nome, out var valor) ? valor : null;
        }

        /// <summary>
        /// The ERP's vertical ("Agrícola", "Serviços"...) decides which agribusiness columns show.
        /// </summary>
        public bool IsVerticalAgricola => ValorDeParametro("VERTICAL") == "Agrícola";

        public override void Carrega() => parametros = RestClient.Get<Dictionary<string, string>>("AdministracaoAPI/ParametrosDeSistema");
    }
}
