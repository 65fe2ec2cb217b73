using System.Collections.Generic;
using System.Linq;
using Domain.entity;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "FinanceiroAPI/ContasAReceberDaOrigem")]
        public List<ContaAReceber> ContasAReceberDaOrigem(Pedido pedido)
            => Dados.ContasAReceber.Where(c => c.Origem == pedido.Argumentos[0] && c.IdOrigem == pedido.Inteiro(1)).OrderBy(c => c.DataVencimento).ToList();

        [Rota("GET", "FinanceiroAPI/ContasAReceber")]
        public ContaAReceber ContaAReceber(Pedido pedido) => Dados.Consulta(Dados.ContasAReceber, c => c.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores a receivable: due date and a positive value are required; answers its id.
        /// </summary>
        [Rota("POST", "FinanceiroAPI/SalvaContaAReceber")]
        public int SalvaContaAReceber(Pedido pedido)
        {
            var conta = pedido.Le<ContaAReceber>();
            if (conta.DataVencimento == System.DateTime.MinValue)
                throw new RecusaException("Vencimento não informado!");
            if (conta.ValorPrincipal <= 0)
                throw new RecusaException("Valor não informado!");
            if (conta.Id == 0)
            {
                conta.Id = Dados.ContasAReceber.Select(c => c.Id).DefaultIfEmpty(0).Max() + 1;
                Dados.ContasAReceber.Add(conta);
            }
            else
                Dados.ContasAReceber[Dados.ContasAReceber.FindIndex(c => c.Id == conta.Id)] = conta;
            return conta.Id;
        }

        [Rota("POST", "FinanceiroAPI/ExcluiContaAReceber")]
        public object ExcluiContaAReceber(Pedido pedido)
        {
            var id = pedido.Le<int>();
            Dados.Exclui(Dados.ContasAReceber, c => c.Id == id);
            return null;
        }
    }
}
