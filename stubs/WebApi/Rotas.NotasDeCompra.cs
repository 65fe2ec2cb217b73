using System;
using System.Globalization;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The purchase notes that a return note may give back: those entered in a period (optionally
    /// only those no sale note references yet, only those with an access key), and a note by id
    /// with its company.
    /// </summary>
    public partial class Rotas
    {
        [Rota("GET", "ComprasAPI/NotasFiscaisDeEntrada")]
        public NotasFiscaisDeEntradaDTO NotasFiscaisDeEntrada(Pedido pedido)
        {
            // The dates come as the client writes them (MM/dd/yyyy HH:mm:ss), then the two conditions.
            DateTime data(int i) => DateTime.Parse(pedido.Argumentos[i], CultureInfo.InvariantCulture).Date;
            var inicio = data(0);
            var fim = data(1);
            var somenteNaoDevolvidas = bool.Parse(pedido.Argumentos[2]);
            var somenteComChave = bool.Parse(pedido.Argumentos[3]);
            return new NotasFiscaisDeEntradaDTO
            {
                Notas = Dados.NotasFiscaisDeCompra
                    .Where(n => n.DataDeEmissao.Date >= inicio && n.DataDeEmissao.Date <= fim)
                    .Where(n => !somenteComChave || !string.IsNullOrEmpty(n.ChaveDeAcesso))
                    .Where(n => !somenteNaoDevolvidas || !Dados.NotasFiscaisDeSaida.Any(s => s.NotasReferenciadas?.Any(r => r.IdNota == n.Id) == true))
                    .Select(n => new NotasFiscaisDeEntradaDTO.Nota { Id = n.Id, NumeroNotaFiscal = n.NumeroNotaFiscal, SerieNotaFiscal = n.SerieNotaFiscal,
                        DataDeEmissao = n.DataDeEmissao, IdFornecedor = n.IdFornecedor, NomeDoFornecedor = n.NomeDoFornecedor, ValorLiquido = n.ValorLiquido })
                    .ToList()
            };
        }

        [Rota("GET", "ComprasAPI/NotasFiscaisDeCompra/Nota")]
        public NotaFiscalDeCompraDTO NotaFiscalDeCompra(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeCompra, n => n.Id == pedido.Inteiro(0));
            nota.Empresa = Dados.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa);
            return nota;
        }
    }
}
