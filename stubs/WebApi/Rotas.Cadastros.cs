using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "ComprasAPI/GruposDeEstoque")]
        public List<GrupoDeEstoqueDTO> GruposDeEstoque(Pedido pedido) => Dados.GruposDeEstoque.OrderBy(g => g.Nome).ToList();

        /// <summary>
        /// The stock items, each with its group's account.
        /// </summary>
        [Rota("GET", "ComprasAPI/ItensDeEstoque")]
        [Rota("GET", "AdministracaoAPI/ItensDeEstoque")]
        public List<ItemDeEstoqueDTO> ItensDeEstoque(Pedido pedido)
        {
            foreach (var item in Dados.ItensDeEstoque)
                item.Grupo = new ItemDeEstoqueDTO.GrupoDTO { IdContaContabil = Dados.GruposDeEstoque.FirstOrDefault(g => g.Id == item.IdGrupo)?.IdContaContabil };
            return Dados.ItensDeEstoque.OrderBy(i => i.Nome).ToList();
        }

        /// <summary>
        /// The chart of accounts; with the argument true, only the analytic accounts (those that
        /// take entries).
        /// </summary>
        [Rota("GET", "FinanceiroAPI/ContasContabeis")]
        public List<ContaContabilDTO> ContasContabeis(Pedido pedido)
            => Dados.ContasContabeis.Where(c => pedido.Argumentos.Length == 0 || !bool.Parse(pedido.Argumentos[0]) || c.IsAnalitica)
                                    .OrderBy(c => c.Classificacao).ToList();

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
