/*
 * Holds every customer and supplier in one list loaded through the administration service.
 * Customers, active customers and active entries are derived by filtering that list on each read.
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
        public static ClienteFornecedorCache ClienteFornecedorCache { get; } = new ClienteFornecedorCache();
    }

    public class ClienteFornecedorCache : CacheBase
    {
        List<ClienteFornecedorDTO> clientesFornecedores;

        public List<ClienteFornecedorDTO> ClientesFornecedores { get { if (clientesFornecedores == null) Carrega(); return clientesFornecedores; } }
        /// <summary>
        /// Each of these filtered views builds a new list per call, but the DTOs inside are the
        /// cached ones.
        /// </summary>
        public List<ClienteFornecedorDTO> Clientes => ClientesFornecedores.Where(c => c.IsCliente).ToList();
        public List<ClienteFornecedorDTO> ClientesAtivos => ClientesFornecedores.Where(c => c.Ativo && c.IsCliente).ToList();
        public List<ClienteFornecedorDTO> ClientesFornecedoresAtivos => ClientesFornecedores.Where(c => c.Ativo).ToList();

        public ClienteFornecedorDTO Consulta(int? id) => ClientesFornecedores.FirstOrDefault(c => c.Id == id);

        public ClienteFornecedorDTO ConsultaPeloCnpjCpf(string cnpjCpf) => ClientesFornecedores.FirstOrDefault(c => c.CnpjCpf == cnpjCpf);

        /// <summary>
        /// Adds to the cached list, loading it first if needed, so a record just created shows up
        /// without a reload. The next Carrega drops it unless the server returns it.
        /// </summary>
        public void Adiciona(ClienteFornecedorDTO cliente) => ClientesFornecedores.Add(cliente);

        public override void Carrega() => clientesFornecedores = Administracao.ListaClientesFornecedores(Login.SessionId);
    }
}
