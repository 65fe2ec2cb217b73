using System;
using System.Linq;
using DataTransfer.DTO;

namespace GRGraos.Service
{
    /// <summary>
    /// The grain module's discounts of a classification: in the table's order, each variable
    /// whose reading passes its tolerance discounts, per point above it, the table's factor in
    /// percent of what is left after the discounts before it (impurity, then moisture on the
    /// clean weight). Quantities are whole kilograms.
    /// </summary>
    public class ClassificacaoDeProdutoService
    {
        readonly TabelaDeClassificacaoDeGraosDTO tabela;
        readonly ConfirmacaoDeEntregaDTO.Classificacao classificacao;

        public ClassificacaoDeProdutoService(TabelaDeClassificacaoDeGraosDTO tabela, ConfirmacaoDeEntregaDTO.Classificacao classificacao)
        {
            this.tabela = tabela;
            this.classificacao = classificacao;
        }

        public void CalculaDescontos()
        {
            var restante = classificacao.QuantidadeBase ?? 0;
            foreach (var item in classificacao.Itens.OrderBy(i => i.Sequencia))
            {
                var variavel = tabela.Variaveis.FirstOrDefault(v => v.Id == item.IdVariavel);
                item.QuantidadeBase = restante;
                var pontos = Math.Max(0, (item.Leitura ?? 0) - (variavel?.Tolerancia ?? 0));
                item.QuantidadeDesconto = (int)Math.Round(restante * pontos * (variavel?.FatorDeDesconto ?? 0) / 100, MidpointRounding.AwayFromZero);
                restante -= item.QuantidadeDesconto.Value;
            }
        }
    }
}
