using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace Facilities.Caches
{
    public static partial class Cache
    {
        public static MoedaCache MoedaCache { get; } = new MoedaCache();
        public static ContaContabilCache ContaContabilCache { get; } = new ContaContabilCache();
        public static MunicipioCache MunicipioCache { get; } = new MunicipioCache();
        public static LocalDeArmazenagemCache LocalDeArmazenagemCache { get; } = new LocalDeArmazenagemCache();
    }

    public class MoedaCache : CacheBase
    {
        List<MoedaDTO> moedas;

        public List<MoedaDTO> Moedas { get { if (moedas == null) Carrega(); return moedas; } }

        public MoedaDTO Consulta(int id) => Moedas.FirstOrDefault(m => m.Id == id);

        public override void Carrega() => moedas = RestClient.Get<List<MoedaDTO>>("FinanceiroAPI/Moedas");
    }

    /// <summary>
    /// The chart of accounts; a parametrized account is the one whose id a system parameter holds.
    /// </summary>
    public class ContaContabilCache : CacheBase
    {
        List<ContaContabilDTO> contas;

        public List<ContaContabilDTO> Contas { get { if (contas == null) Carrega(); return contas; } }

        public ContaContabilDTO ConsultaContaPorId(int? id) => Contas.FirstOrDefault(c => c.Id == id);

        public ContaContabilDTO ConsultaContaParametrizada(string parametro)
            => int.TryParse(Cache.ParametroDeSistemaCache.ValorDeParametro(parametro), out var id) ? ConsultaContaPorId(id) : null;

        public override void Carrega() => contas = RestClient.Get<List<ContaContabilDTO>>("FinanceiroAPI/ContasContabeis");
    }

    public class MunicipioCache : CacheBase
    {
        List<MunicipioDTO> municipios;

        public List<MunicipioDTO> Municipios { get { if (municipios == null) Carrega(); return municipios; } }

        public override void Carrega() => municipios = RestClient.Get<List<MunicipioDTO>>("AdministracaoAPI/Municipios");
    }

    /// <summary>
    /// The storage places that the user may move stock in.
    /// </summary>
    public class LocalDeArmazenagemCache : CacheBase
    {
        List<LocalDeArmazenagemDTO> locais;

        public List<LocalDeArmazenagemDTO> LocaisPermitidos { get { if (locais == null) Carrega(); return locais; } }

        public override void Carrega() => locais = RestClient.Get<List<LocalDeArmazenagemDTO>>("ComprasAPI/LocaisDeArmazenagem");
    }
}
