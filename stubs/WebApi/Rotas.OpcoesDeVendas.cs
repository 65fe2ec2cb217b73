using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        const string tabelaDeOpcoes = "OPÇÕES DE VENDA";
        const string origemDeOpcoes = "Opção de Venda";

        /// <summary>
        /// The options of a crop year, with their projected values and the receivables already
        /// posted for each.
        /// </summary>
        [Rota("GET", "VendasAPI/OpcoesDeVendas")]
        public List<OpcaoDeVendaDTO> OpcoesDeVendas(Pedido pedido)
            => Dados.OpcoesDeVendas.Where(o => o.IdAnoAgricola == pedido.Inteiro(0)).OrderBy(o => o.DataDaOpcao).ThenBy(o => o.Id)
                                   .Select(calculaOpcao).ToList();

        [Rota("GET", "VendasAPI/OpcaoDeVenda")]
        public OpcaoDeVendaDTO OpcaoDeVenda(Pedido pedido)
            => calculaOpcao(Dados.Consulta(Dados.OpcoesDeVendas, o => o.Id == pedido.Inteiro(0)));

        /// <summary>
        /// Stores an option after checking its rules and that the records it names exist; an
        /// exercised or cancelled option is no longer changed.
        /// </summary>
        [Rota("POST", "VendasAPI/SalvaOpcaoDeVenda")]
        public IdentificadorDTO SalvaOpcaoDeVenda(Pedido pedido)
        {
            var opcao = pedido.Le<OpcaoDeVendaDTO>();
            try { opcao.Valida(); }
            catch (Exception ex) { throw new RecusaException(ex.Message); }
            var anterior = Dados.OpcoesDeVendas.FirstOrDefault(o => o.Id == opcao.Id);
            if (anterior != null && (anterior.DataDoExercicio.HasValue || anterior.DataDoCancelamento.HasValue))
                throw new RecusaException("A opção já foi exercida ou cancelada e não pode ser alterada!");
            opcao.NomeDoAnoAgricola = Dados.Consulta(Dados.AnosAgricolas, a => a.Id == opcao.IdAnoAgricola).AnoFormatado;
            opcao.NomeDoProduto = Dados.Consulta(Dados.ItensDeEstoque, i => i.Id == opcao.IdProduto).Nome;
            opcao.NomeDoVendedor = Dados.Consulta(Dados.Empresas, e => e.Id == opcao.IdVendedor).Nome;
            opcao.NomeDaUnidadeDeNegocio = Dados.Consulta(Dados.UnidadesDeNegocio, u => u.Id == opcao.IdUnidadeDeNegocio).Nome;
            opcao.NomeDaMoeda = Dados.Consulta(Dados.Moedas, m => m.Id == opcao.IdMoeda).Nome;
            opcao.NomeDoComprador = Dados.Consulta(Dados.ClientesFornecedores, c => c.Id == opcao.IdComprador).Nome;
            // The dates change only through their own routes.
            opcao.DataDoExercicio = anterior?.DataDoExercicio;
            opcao.DataDoCancelamento = anterior?.DataDoCancelamento;
            var identificador = Dados.Salva(Dados.OpcoesDeVendas, opcao, o => o.Id, (o, id, ts) => { o.Id = id; o.TimeStamp = ts; }, o => o.TimeStamp);
            Dados.Registra(tabelaDeOpcoes, identificador.Id, pedido.Usuario, anterior == null ? "Inclusão" : "Alteração");
            return identificador;
        }

        /// <summary>
        /// Sets or clears the cancellation date; an exercised option cannot be cancelled.
        /// </summary>
        [Rota("POST", "VendasAPI/AlteraDataDeCancelamentoDeOpcaoDeVenda")]
        public IdentificadorDTO AlteraDataDeCancelamentoDeOpcaoDeVenda(Pedido pedido)
        {
            var (opcao, data) = opcaoEData(pedido);
            if (opcao.DataDoExercicio.HasValue)
                throw new RecusaException("A opção já foi exercida!");
            if (data.HasValue && data < opcao.DataDaOpcao)
                throw new RecusaException("A data do cancelamento não pode ser anterior à data da opção!");
            opcao.DataDoCancelamento = data;
            return registraData(pedido, opcao, "Data do cancelamento: " + (data?.ToString("dd/MM/yyyy") ?? "excluída"));
        }

        /// <summary>
        /// Sets or clears the exercise date; a cancelled option cannot be exercised.
        /// </summary>
        [Rota("POST", "VendasAPI/AlteraDataDeExercicioDeOpcaoDeVenda")]
        public IdentificadorDTO AlteraDataDeExercicioDeOpcaoDeVenda(Pedido pedido)
        {
            var (opcao, data) = opcaoEData(pedido);
            if (opcao.DataDoCancelamento.HasValue)
                throw new RecusaException("A opção está cancelada!");
            if (data.HasValue && data < opcao.DataDaOpcao)
                throw new RecusaException("A data do exercício não pode ser anterior à data da opção!");
            opcao.DataDoExercicio = data;
            return registraData(pedido, opcao, "Data do exercício: " + (data?.ToString("dd/MM/yyyy") ?? "excluída"));
        }

        (OpcaoDeVendaDTO, DateTime?) opcaoEData(Pedido pedido)
        {
            var corpo = pedido.Le<KeyValuePair<int, DateTime?>>();
            return (Dados.Consulta(Dados.OpcoesDeVendas, o => o.Id == corpo.Key), corpo.Value);
        }

        IdentificadorDTO registraData(Pedido pedido, OpcaoDeVendaDTO opcao, string operacao)
        {
            opcao.TimeStamp = DateTime.Now.Ticks.ToString();
            Dados.Registra(tabelaDeOpcoes, opcao.Id, pedido.Usuario, operacao);
            return new IdentificadorDTO { Id = opcao.Id, TimeStamp = opcao.TimeStamp };
        }

        /// <summary>
        /// Gross value = quantity × price; net = gross less the discount rate; the receivables
        /// posted are summed from the finance records (none: null).
        /// </summary>
        OpcaoDeVendaDTO calculaOpcao(OpcaoDeVendaDTO opcao)
        {
            opcao.ValorBrutoProjetado = Math.Round(opcao.Quantidade * opcao.Preco, 2);
            opcao.ValorLiquidoProjetado = Math.Round(opcao.ValorBrutoProjetado * (1 - opcao.TaxaDeDescontos / 100), 2);
            var receber = Dados.ContasAReceber.Where(c => c.Origem == origemDeOpcoes && c.IdOrigem == opcao.Id).Sum(c => c.ValorPrincipal);
            opcao.ValorContasAReceber = receber > 0 ? receber : (decimal?)null;
            return opcao;
        }
    }
}
