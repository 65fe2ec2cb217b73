using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The reference lists that the caches read: crop years, business units, clients and
    /// suppliers.
    /// </summary>
    public partial class Administracao
    {
        public static List<AnoAgricolaDTO> ListaAnosAgricolas(string sessionId)
            => RestClient.Get<List<AnoAgricolaDTO>>("AdministracaoAPI/AnosAgricolas");

        public static List<UnidadeDeNegocioDTO> ListaUnidadesDeNegocio(string sessionId)
            => RestClient.Get<List<UnidadeDeNegocioDTO>>("AdministracaoAPI/UnidadesDeNegocio");

        public static List<ClienteFornecedorDTO> ListaClientesFornecedores(string sessionId)
            => RestClient.Get<List<ClienteFornecedorDTO>>("AdministracaoAPI/ClientesFornecedores");
    }
}
