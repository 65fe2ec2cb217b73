using System;
using System.Globalization;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        /// <summary>
        /// The sales report of the notes issued from the first date to the last (yyyyMMdd): one row
        /// per item, with its delivery confirmation, and the note's invoice, retentions and freight
        /// shared among the items by their net value.
        /// </summary>
        [Rota("GET", "VendasAPI/RelatorioDeVendas")]
        public RelatorioDeVendasDTO RelatorioDeVendas(Pedido pedido)
        {
            var inicio = DateTime.ParseExact(pedido.Argumentos[0], "yyyyMMdd", CultureInfo.InvariantCulture);
            var fim = DateTime.ParseExact(pedido.Argumentos[1], "yyyyMMdd", CultureInfo.InvariantCulture);
            var relatorio = new RelatorioDeVendasDTO();
            foreach (var nota in Dados.NotasFiscaisDeSaida.Where(n => n.DataDeEmissao.Date >= inicio && n.DataDeEmissao.Date <= fim).OrderBy(n => n.DataDeEmissao))
            {
                var confirmacao = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == nota.Id);
                var fatura = Dados.Faturas.FirstOrDefault(f => f.Id == nota.IdFatura);
                var liquidoDaNota = nota.Itens.Sum(i => i.ValorLiquido);
                // The invoice may gather several notes: its discount and receipts go to each item
                // by the item's share of all those notes' net value.
                var liquidoDaFatura = fatura == null ? 0 : Dados.NotasFiscaisDeSaida.Where(n => n.IdFatura == fatura.Id).SelectMany(n => n.Itens).Sum(i => i.ValorLiquido);
                foreach (var item in nota.Itens)
                {
                    var itemConfirmado = confirmacao?.Itens.FirstOrDefault(i => i.IdItemDeNota == item.Id);
                    var parteNaNota = liquidoDaNota == 0 ? 0 : item.ValorLiquido / liquidoDaNota;
                    var parteNaFatura = liquidoDaFatura == 0 ? 0 : item.ValorLiquido / liquidoDaFatura;
                    relatorio.Detalhes.Add(new RelatorioDeVendasDTO.DetalheDTO
                    {
                        IdNota = nota.Id,
                        IdItemDeNota = item.Id,
                        DataDeEmissao = nota.DataDeEmissao,
                        AnoFormatado = nota.NomeDoAnoAgricola,
                        NaturezaDaOperacao = nota.NaturezaDeOperacao?.Descricao,
                        PadraoDeFaturamento = confirmacao?.CriterioPesoEClassificacao,
                        NumeroDaNotaFiscalDeSaida = $"{nota.NumeroNotaFiscal}/{nota.SerieNotaFiscal}",
                        NumeroDoPedido = int.TryParse(nota.NumeroDoPedido, out var numeroDoPedido) ? numeroDoPedido : (int?)null,
                        NumeroDaNotaFiscalDeEntrada = confirmacao?.NumeroNFEntrada,
                        NumeroDoRomaneioDeSaida = nota.NumeroDoTicketDePesagem?.ToString(),
                        NumeroDoRomaneioDeEntrada = confirmacao?.NumeroRomaneioEntrada,
                        IdFatura = fatura?.Id,
                        DataDeVencimento = fatura?.Duplicatas.Where(d => d.ValorRecebido < d.Valor).Select(d => (DateTime?)d.DataDeVencimento).Min(),
                        NomeDaEmpresa = nota.NomeDaEmpresa,
                        NomeDoCliente = nota.NomeDoCliente,
                        CnpjCpfDoCliente = nota.CnpjCpfDoCliente,
                        NumeroDoContrato = item.NumeroDoContrato,
                        NomeDaUnidadeDeNegocio = nota.NomeDaUnidadeDeNegocio,
                        IdItemDeEstoque = item.ItemDeEstoque?.Id ?? 0,
                        NomeDoItemDeEstoque = item.ItemDeEstoque?.Nome,
                        Discriminacao = item.Discriminacao,
                        AbreviaturaDaUnidadeDeMedida = item.AbreviaturaDaUnidadeDeMedida,
                        QuantidadeSaida = item.Quantidade,
                        QuantidadeConfirmada = itemConfirmado?.QuantidadeEntrada,
                        NumeroDeVolumesSaida = item.NumeroDeVolumes,
                        NumeroDeVolumesConfirmados = confirmacao?.Volumes.ElementAtOrDefault(nota.Itens.IndexOf(item))?.QuantidadeEntrada,
                        PesoLiquidoSaida = item.PesoLiquido,
                        PesoLiquidoConfirmado = itemConfirmado?.PesagemDeEntrada?.PesoLiquido,
                        ValorTotalSaida = item.ValorTotal,
                        ValorTotalConfirmado = itemConfirmado?.ValorTotalEntrada,
                        ValorDescontoNota = item.ValorDesconto,
                        ValorAcrescimosSaida = item.ValorOutrasDespesas,
                        ValorDescontoFatura = decimal.Round((fatura?.ValorDesconto ?? 0) * parteNaFatura, 2),
                        ValorRetencoes = decimal.Round(nota.ValorTotalDasRetencoes * parteNaNota, 2),
                        ValorDoFrete = decimal.Round((nota.ValorTotalLiquidoDoFrete ?? 0) * parteNaNota, 2),
                        ValorRecebido = decimal.Round((fatura?.Duplicatas.Sum(d => d.ValorRecebido) ?? 0) * parteNaFatura, 2)
                    });
                }
            }
            return relatorio;
        }
    }
}
