using System;
using System.Globalization;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        /// <summary>
        /// The notes issued from the first date to the last (yyyyMMdd), each with its items.
        /// </summary>
        [Rota("GET", "VendasAPI/NotasFiscaisDeSaida/RelatorioDeItens")]
        public RelatorioDeItensDeNotasFiscaisDeSaidaDTO RelatorioDeItensDeNotasFiscaisDeSaida(Pedido pedido)
        {
            var inicio = DateTime.ParseExact(pedido.Argumentos[0], "yyyyMMdd", CultureInfo.InvariantCulture);
            var fim = DateTime.ParseExact(pedido.Argumentos[1], "yyyyMMdd", CultureInfo.InvariantCulture);
            if (fim < inicio)
                throw new RecusaException("Data final anterior à inicial!");
            var relatorio = new RelatorioDeItensDeNotasFiscaisDeSaidaDTO();
            foreach (var nota in Dados.NotasFiscaisDeSaida.Where(n => n.DataDeEmissao.Date >= inicio && n.DataDeEmissao.Date <= fim).OrderBy(n => n.DataDeEmissao))
            {
                // The client's document is a CNPJ (14 digits) or a CPF (11).
                var documento = new string((nota.CnpjCpfDoCliente ?? string.Empty).Where(char.IsDigit).ToArray());
                relatorio.Notas.Add(new RelatorioDeItensDeNotasFiscaisDeSaidaDTO.NotaDTO
                {
                    Id = nota.Id,
                    DataDeEmissao = nota.DataDeEmissao,
                    NumeroNotaFiscal = nota.NumeroNotaFiscal,
                    SerieNotaFiscal = nota.SerieNotaFiscal,
                    AnoFormatado = nota.NomeDoAnoAgricola,
                    IdEmpresa = nota.IdEmpresa,
                    RazaoSocialDaEmpresa = Dados.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.RazaoSocial,
                    NomeDaEmpresa = nota.NomeDaEmpresa,
                    NomeDaNatureza = nota.NaturezaDeOperacao?.Descricao,
                    IdCliente = nota.IdCliente,
                    CnpjCliente = documento.Length == 14 ? documento : null,
                    CpfCliente = documento.Length == 11 ? documento : null,
                    NomeDoCliente = nota.NomeDoCliente,
                    NomeFantasiaDoCliente = nota.NomeFantasiaDoCliente,
                    PlacaDoVeiculo = nota.PlacaDoVeiculo,
                    NomeDaUnidadeDeNegocio = nota.NomeDaUnidadeDeNegocio,
                    Observacoes = nota.Observacoes,
                    Itens = nota.Itens.Select(i => new RelatorioDeItensDeNotasFiscaisDeSaidaDTO.ItemDTO
                    {
                        CfopSaida = i.CfopSaida,
                        CodigoNcm = i.ItemDeEstoque?.CodigoNcm,
                        NomeDoLocalDeArmazenagem = i.NomeDoLocalDeArmazenagem,
                        IdGrupoDeEstoque = i.ItemDeEstoque?.IdGrupo ?? 0,
                        NomeDoGrupoDeEstoque = Dados.GruposDeEstoque.FirstOrDefault(g => g.Id == i.ItemDeEstoque?.IdGrupo)?.Nome,
                        IdItemDeEstoque = i.ItemDeEstoque?.Id ?? 0,
                        NomeDoItemDeEstoque = i.ItemDeEstoque?.Nome,
                        DiscriminacaoDoItem = i.Discriminacao,
                        UnidadeDeMedida = i.AbreviaturaDaUnidadeDeMedida,
                        Quantidade = i.Quantidade,
                        ValorUnitario = i.ValorUnitario,
                        ValorTotal = i.ValorTotal,
                        ValorLiquido = i.ValorLiquido,
                        Volume = i.NumeroDeVolumes
                    }).ToList()
                });
            }
            return relatorio;
        }
    }
}
