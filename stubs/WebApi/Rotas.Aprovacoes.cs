using System;
using System.Linq;
using DataTransfer.DTO;
using Newtonsoft.Json;

namespace WebApi
{
    /// <summary>
    /// Approvals: the last request of an operation about a record, and the request to sell to a
    /// client in default, which waits for a superior's evaluation.
    /// </summary>
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/Aprovacoes/UltimaAprovacao")]
        public AprovacaoDTO UltimaAprovacao(Pedido pedido)
            => Dados.Aprovacoes.LastOrDefault(a => a.Operacao == pedido.Argumentos[0] && a.IdOrigem == pedido.Inteiro(1));

        /// <summary>
        /// The client with its receivables overdue (due before today, not fully received), which
        /// tell whether a sale to it needs approval.
        /// </summary>
        [Rota("GET", "FinanceiroAPI/ClientesFornecedores/ClienteFornecedor")]
        public ClienteFornecedorDTO ClienteFornecedorComContasEmAtraso(Pedido pedido)
        {
            var cliente = Dados.Consulta(Dados.ClientesFornecedores, c => c.Id == pedido.Inteiro(0));
            cliente.ContasAReceberEmAtraso = Dados.ContasAReceber.Where(c => c.IdCliente == cliente.Id && c.DataVencimento < DateTime.Today && c.ValorPrincipal > c.ValorRecebido)
                .Select(c => new ClienteFornecedorDTO.ContaAReceberDTO { Id = c.Id, DataVencimento = c.DataVencimento, SaldoAReceber = c.ValorPrincipal - c.ValorRecebido,
                    NumeroDocumento = int.TryParse(c.NumeroDocumento, out var documento) ? documento : 0, NumeroParcela = int.TryParse(c.NumeroParcela, out var parcela) ? parcela : 0 }).ToList();
            return cliente;
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/SalvaSolicitacaoDeVendaAInadimplente")]
        public object SalvaSolicitacaoDeVendaAInadimplente(Pedido pedido)
        {
            var venda = pedido.Le<VendaAInadimplenteDTO>();
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == venda.IdOrigem);
            if ((venda.Justificativa ?? string.Empty).Trim().Length < 15)
                throw new RecusaException("A justificativa deve conter pelo menos 15 caracteres!");
            if (Dados.Aprovacoes.Any(a => a.Operacao == "VENDA_A_INADIMPLENTE" && a.IdOrigem == nota.Id && a.IsPendente))
                throw new RecusaException("Já existe uma solicitação pendente para esta nota!");
            Dados.Aprovacoes.Add(new Aprovacao { Operacao = "VENDA_A_INADIMPLENTE", IdOrigem = nota.Id, IsPendente = true, Dados = JsonConvert.SerializeObject(venda),
                Empresa = Dados.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa) });
            return null;
        }
    }
}
