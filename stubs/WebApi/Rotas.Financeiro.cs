using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "FinanceiroAPI/Moedas")]
        public List<MoedaDTO> Moedas(Pedido pedido) => Dados.Moedas;

        [Rota("GET", "FinanceiroAPI/ContasAReceberDaOrigem")]
        public List<ContaAReceber> ContasAReceberDaOrigem(Pedido pedido)
            => Dados.ContasAReceber.Where(c => c.Origem == pedido.Argumentos[0] && c.IdOrigem == pedido.Inteiro(1)).OrderBy(c => c.DataVencimento).ToList();

        [Rota("GET", "FinanceiroAPI/ContasAReceberDeOrigemIdentificada")]
        public ContasAReceberDeOrigemDTO ContasAReceberDeOrigemIdentificada(Pedido pedido)
            => new ContasAReceberDeOrigemDTO { ValorPrincipal = ContasAReceberDaOrigem(pedido).Sum(c => c.ValorPrincipal) };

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
                conta.Id = Dados.ProximoId(Dados.ContasAReceber, c => c.Id);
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

        [Rota("GET", "AdministracaoAPI/Transacoes")]
        public List<TransacaoDTO> Transacoes(Pedido pedido)
            => Dados.Transacoes.Where(t => t.Tabela == pedido.Argumentos[0] && t.IdRegistro == pedido.Inteiro(1))
                               .Select(t => new TransacaoDTO { DataEHora = t.DataEHora, Usuario = t.Usuario, Operacao = t.Operacao }).ToList();
    }
}
