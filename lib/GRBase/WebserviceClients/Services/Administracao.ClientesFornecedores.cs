using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    public partial class Administracao
    {
        /// <summary>
        /// Stores a client/supplier; answers its id.
        /// </summary>
        public static int SalvaClienteFornecedor(string sessionId, ClienteFornecedorDTO cliente)
            => RestClient.Post<int>("AdministracaoAPI/SalvaClienteFornecedor", cliente);
    }
}
