using System.Collections.Generic;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static Parametros.ParametroDeSistemaCache ParametroDeSistemaCache { get; } = new Parametros.ParametroDeSistemaCache();
    }
}

// A namespace of its own, so that a file importing both Facilities.Caches and Cache's members
// (using static) names the property, not the type.
namespace Facilities.Caches.Parametros
{
    /// <summary>
    /// The system's parameters (name and value) as the server keeps them.
    /// </summary>
    public class ParametroDeSistemaCache : CacheBase
    {
        Dictionary<string, string> parametros;

        public string ValorDeParametro(string nome)
        {
            if (parametros == null) Carrega();
            return parametros.TryGetValue(nome, out var valor) ? valor : null;
        }

        public bool ValorDeParametroAsBool(string nome) => bool.TryParse(ValorDeParametro(nome), out var valor) && valor;

        public int ValorDeParametroAsInt(string nome) => int.TryParse(ValorDeParametro(nome), out var valor) ? valor : 0;

        public decimal ValorDeParametroAsDecimal(string nome)
            => decimal.TryParse(ValorDeParametro(nome), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out var valor) ? valor : 0;

        public bool IsVerticalServicos => ValorDeParametro("VERTICAL") == "Serviços";

        /// <summary>
        /// The agricultural vertical of the ERP (grain contracts, crops) is in use.
        /// </summary>
        public bool IsVerticalAgricola => ValorDeParametro("VERTICAL") == "Agrícola";

        public bool IsAvisarSobreVencimentoDeContasAReceberEmFinalDeSemana => ValorDeParametroAsBool("AVISAR_SOBRE_VENCIMENTO_DE_CONTAS_A_RECEBER_EM_FINAL_DE_SEMANA");

        public bool IsAceitarVencimentosDeContasAReceberEmFinalDeSemana => ValorDeParametroAsBool("ACEITAR_VENCIMENTOS_DE_CONTAS_A_RECEBER_EM_FINAL_DE_SEMANA");

        public override void Carrega() => parametros = RestClient.Get<Dictionary<string, string>>("AdministracaoAPI/ParametrosDeSistema");
    }
}
