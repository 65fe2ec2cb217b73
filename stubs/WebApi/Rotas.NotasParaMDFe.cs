using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The notes that a manifest may carry: the authorised sale notes of a state registration in
    /// a period and the purchase notes of a company, each with the manifest that already carries
    /// it (not cancelled); and the notes themselves by id, with their vehicles.
    /// </summary>
    public partial class Rotas
    {
        [Rota("POST", "VendasAPI/NotasFiscaisDaInscricaoEPeriodo")]
        public NotasFiscaisDeSaidaDTO NotasFiscaisDaInscricaoEPeriodo(Pedido pedido)
        {
            var periodo = pedido.Le<PeriodoDTO>();
            return new NotasFiscaisDeSaidaDTO
            {
                Notas = Dados.NotasFiscaisDeSaida
                    .Where(n => n.IdInscricaoEstadual == pedido.Inteiro(0) && !string.IsNullOrEmpty(n.ChaveDeAcesso))
                    .Where(n => n.DataDeEmissao.Date >= periodo.DataInicial.Date && n.DataDeEmissao.Date <= periodo.DataFinal.Date)
                    .OrderBy(n => n.DataDeEmissao).ThenBy(n => n.Id)
                    .Select(n => new NotasFiscaisDeSaidaDTO.Nota { Id = n.Id, IdMDFe = mdfeQueLeva(m => m.IdNotaFiscalDeSaida == n.Id), NumeroNotaFiscal = n.NumeroNotaFiscal,
                        SerieNotaFiscal = n.SerieNotaFiscal, DataDeEmissao = n.DataDeEmissao, NomeDoCliente = n.NomeDoCliente, ChaveDeAcesso = n.ChaveDeAcesso, ValorLiquido = n.ValorLiquido })
                    .ToList()
            };
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaidaIdentificadas")]
        public List<NotaFiscalDeSaidaDTO> NotasFiscaisDeSaidaIdentificadas(Pedido pedido)
        {
            var ids = pedido.Le<int[]>();
            var notas = ids.Select(id => Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == id)).ToList();
            foreach (var nota in notas)
            {
                nota.VeiculoTracao = Dados.Veiculos.FirstOrDefault(v => v.Placa == nota.PlacaDoVeiculo?.Replace("-", string.Empty));
                nota.VeiculoReboque = Dados.Veiculos.FirstOrDefault(v => v.Placa == nota.PlacaDoReboque?.Replace("-", string.Empty));
            }
            return notas;
        }

        [Rota("POST", "ComprasAPI/NotasFiscaisDeEntradaDaEmpresaEPeriodo")]
        public NotasFiscaisDeEntradaDTO NotasFiscaisDeEntradaDaEmpresaEPeriodo(Pedido pedido)
        {
            var periodo = pedido.Le<PeriodoDTO>();
            return new NotasFiscaisDeEntradaDTO
            {
                Notas = Dados.NotasFiscaisDeCompra
                    .Where(n => n.DataDeEmissao.Date >= periodo.DataInicial.Date && n.DataDeEmissao.Date <= periodo.DataFinal.Date)
                    .Where(n => n.IdEmpresa == pedido.Inteiro(0))
                    .Select(n => new NotasFiscaisDeEntradaDTO.Nota { Id = n.Id, IdMDFe = mdfeQueLeva(m => m.IdNotaFiscalDeEntrada == n.Id), NumeroNotaFiscal = n.NumeroNotaFiscal,
                        SerieNotaFiscal = n.SerieNotaFiscal, DataDeEmissao = n.DataDeEmissao, ValorLiquido = n.ValorLiquido })
                    .ToList()
            };
        }

        [Rota("POST", "ComprasAPI/NotasFiscaisDeCompraIdentificadas")]
        public List<NotaFiscalDeCompraDTO> NotasFiscaisDeCompraIdentificadas(Pedido pedido)
            => pedido.Le<int[]>().Select(id => Dados.Consulta(Dados.NotasFiscaisDeCompra, n => n.Id == id)).ToList();

        int? mdfeQueLeva(System.Func<MDFeDTO.NotaFiscal, bool> nota)
            => Dados.MDFes.FirstOrDefault(m => !m.IsCancelado && m.NotasFiscais.Any(nota))?.Id;
    }
}
