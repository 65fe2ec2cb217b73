using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "ComprasAPI/ItensDeEstoque")]
        public List<ItemDeEstoqueDTO> ItensDeEstoque(Pedido pedido) => Dados.ItensDeEstoque.OrderBy(i => i.Nome).ToList();

        [Rota("GET", "AdministracaoAPI/AnosAgricolas")]
        public List<AnoAgricolaDTO> AnosAgricolas(Pedido pedido) => Dados.AnosAgricolas;

        [Rota("GET", "AdministracaoAPI/UnidadesDeNegocio")]
        public List<UnidadeDeNegocioDTO> UnidadesDeNegocio(Pedido pedido) => Dados.UnidadesDeNegocio.OrderBy(u => u.Nome).ToList();

        [Rota("GET", "AdministracaoAPI/ClientesFornecedores")]
        public List<ClienteFornecedorDTO> ClientesFornecedores(Pedido pedido) => Dados.ClientesFornecedores.OrderBy(c => c.Nome).ToList();

        [Rota("GET", "AdministracaoAPI/ParametrosDeSistema")]
        public Dictionary<string, string> ParametrosDeSistema(Pedido pedido) => Dados.ParametrosDeSistema;
    }
}
