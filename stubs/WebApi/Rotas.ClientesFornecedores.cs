using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        /// <summary>
        /// Stores a client/supplier: a name and a CNPJ/CPF that no other one has are required;
        /// answers its id.
        /// </summary>
        [Rota("POST", "AdministracaoAPI/SalvaClienteFornecedor")]
        public int SalvaClienteFornecedor(Pedido pedido)
        {
            var cliente = pedido.Le<ClienteFornecedorDTO>();
            if (string.IsNullOrWhiteSpace(cliente.Nome) || string.IsNullOrWhiteSpace(cliente.CnpjCpf))
                throw new RecusaException("Nome e CNPJ/CPF são obrigatórios!");
            if (Dados.ClientesFornecedores.Any(c => c.Id != cliente.Id && c.CnpjCpf == cliente.CnpjCpf))
                throw new RecusaException("CNPJ/CPF já cadastrado!");
            if (cliente.Id == 0)
            {
                cliente.Id = Dados.ProximoId(Dados.ClientesFornecedores, c => c.Id);
                Dados.ClientesFornecedores.Add(cliente);
            }
            else
                Dados.ClientesFornecedores[Dados.ClientesFornecedores.FindIndex(c => c.Id == cliente.Id)] = cliente;
            return cliente.Id;
        }
    }
}
