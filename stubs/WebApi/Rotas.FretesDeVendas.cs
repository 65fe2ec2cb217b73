using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        const string TabelaDeConhecimentos = "CONHECIMENTOS DE TRANSPORTE";

        /// <summary>
        /// The freights of sale notes: those without an authorised payment, those with one, or
        /// both (the two flags, in this order).
        /// </summary>
        [Rota("GET", "VendasAPI/FretesDeVendas")]
        public FretesDeVendasDTO FretesDeVendas(Pedido pedido)
        {
            bool semAutorizacao = bool.Parse(pedido.Argumentos[0]), comAutorizacao = bool.Parse(pedido.Argumentos[1]);
            return fretes(Dados.ConhecimentosDeTransporte.Where(c => c.IdAutorizacaoDePagamento == null ? semAutorizacao : comAutorizacao));
        }

        [Rota("POST", "VendasAPI/ListaFretesDeVendasIdentificados")]
        public FretesDeVendasDTO ListaFretesDeVendasIdentificados(Pedido pedido)
        {
            var ids = pedido.Le<List<int>>();
            return fretes(Dados.ConhecimentosDeTransporte.Where(c => ids.Contains(c.Id)));
        }

        [Rota("GET", "ComprasAPI/ConhecimentosDeTransporte")]
        public ConhecimentoDeTransporteDTO ConhecimentoDeTransporte(Pedido pedido)
            => Dados.Consulta(Dados.ConhecimentosDeTransporte, c => c.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores the document with its values computed from the weights and prices: gross = net
        /// weight in tonnes × price per tonne, discount = discounted weight × price per kg, net =
        /// gross - discount. One whose payment is authorised is not altered.
        /// </summary>
        [Rota("POST", "ComprasAPI/SalvaConhecimentoDeTransporte")]
        public IdentificadorDTO SalvaConhecimentoDeTransporte(Pedido pedido)
        {
            var conhecimento = pedido.Le<ConhecimentoDeTransporteDTO>();
            var anterior = Dados.ConhecimentosDeTransporte.FirstOrDefault(c => c.Id == conhecimento.Id);
            if (anterior?.IdAutorizacaoDePagamento != null)
                throw new RecusaException("Operação não permitida para fretes com pagamento autorizado!");
            if (conhecimento.IdTransportadora == null || Dados.ClientesFornecedores.All(f => f.Id != conhecimento.IdTransportadora))
                throw new RecusaException("Transportadora não encontrada!");
            if (conhecimento.PesoLiquido <= 0 || conhecimento.ValorPorTonelada < 0 || conhecimento.PesoBaseDesconto < 0 || conhecimento.PrecoDesconto < 0)
                throw new RecusaException("Pesos e valores do frete inválidos!");
            conhecimento.ValorTotalBruto = decimal.Round(conhecimento.PesoLiquido / 1000m * conhecimento.ValorPorTonelada, 2);
            conhecimento.ValorDesconto = decimal.Round(conhecimento.PesoBaseDesconto * conhecimento.PrecoDesconto, 2);
            if (conhecimento.ValorDesconto > conhecimento.ValorTotalBruto)
                throw new RecusaException("O desconto excede o valor do frete!");
            conhecimento.ValorTotalLiquido = conhecimento.ValorTotalBruto - conhecimento.ValorDesconto;
            conhecimento.NomeDaTransportadora = Dados.ClientesFornecedores.First(f => f.Id == conhecimento.IdTransportadora).Nome;
            var conta = Dados.ContasContabeis.FirstOrDefault(c => c.Id == conhecimento.IdContaContabil);
            conhecimento.NomeDaContaContabil = conta == null ? null : $"{conta.CodigoReduzido} - {conta.Nome}";
            var id = Dados.Salva(Dados.ConhecimentosDeTransporte, conhecimento, c => c.Id, (c, i, ts) => { c.Id = i; c.TimeStamp = ts; }, c => c.TimeStamp);
            Dados.Registra(TabelaDeConhecimentos, id.Id, pedido.Usuario, anterior == null ? "Inclusão" : "Alteração");
            return id;
        }

        /// <summary>
        /// Stores the authorisation and marks the freights it pays as closed on its date. Each must
        /// be posted, not yet authorised, of the carrier and company of the authorisation; the
        /// installments must add up to the value, which must be the freights' net value.
        /// </summary>
        [Rota("POST", "FinanceiroAPI/SalvaAutorizacaoDePagamentoDeServicos")]
        public IdentificadorDTO SalvaAutorizacaoDePagamentoDeServicos(Pedido pedido)
        {
            var autorizacao = pedido.Le<AutorizacaoDePagamentoDeServicosDTO>();
            var conhecimentos = Dados.ConhecimentosDeTransporte.Where(c => autorizacao.IdsOrigens.Contains(c.Id)).ToList();
            if (conhecimentos.Count == 0 || conhecimentos.Count != autorizacao.IdsOrigens.Distinct().Count())
                throw new RecusaException("Frete não encontrado!");
            if (conhecimentos.Any(c => c.IdAutorizacaoDePagamento != null))
                throw new RecusaException("Frete com pagamento já autorizado!");
            if (conhecimentos.Any(c => c.IdContaContabil == null))
                throw new RecusaException("Um ou mais fretes ainda não foram contabilizados!");
            if (conhecimentos.Any(c => c.IdTransportadora != autorizacao.IdFornecedor || empresa(c) != autorizacao.IdEmpresa))
                throw new RecusaException("Os fretes não são do fornecedor e da empresa da autorização!");
            if (autorizacao.ValorAutorizado != conhecimentos.Sum(c => c.ValorTotalLiquido))
                throw new RecusaException("O valor autorizado difere do valor dos fretes!");
            if (autorizacao.Parcelas.Count == 0 || autorizacao.Parcelas.Sum(p => p.Valor) != autorizacao.ValorAutorizado)
                throw new RecusaException("A soma das parcelas difere do valor autorizado!");
            autorizacao.Id = Dados.ProximoId(Dados.AutorizacoesDePagamentoDeServicos, a => a.Id);
            Dados.AutorizacoesDePagamentoDeServicos.Add(autorizacao);
            foreach (var conhecimento in conhecimentos)
            {
                conhecimento.IdAutorizacaoDePagamento = autorizacao.Id;
                conhecimento.DataDeFechamento = autorizacao.Data;
                Dados.Registra(TabelaDeConhecimentos, conhecimento.Id, pedido.Usuario, $"Pagamento autorizado ({autorizacao.Id})");
            }
            return new IdentificadorDTO { Id = autorizacao.Id };
        }

        [Rota("POST", "FinanceiroAPI/CancelaAutorizacaoDePagamentoDeServicos")]
        public object CancelaAutorizacaoDePagamentoDeServicos(Pedido pedido)
        {
            var id = pedido.Le<int>();
            Dados.Exclui(Dados.AutorizacoesDePagamentoDeServicos, a => a.Id == id);
            foreach (var conhecimento in Dados.ConhecimentosDeTransporte.Where(c => c.IdAutorizacaoDePagamento == id))
            {
                conhecimento.IdAutorizacaoDePagamento = null;
                conhecimento.DataDeFechamento = null;
                Dados.Registra(TabelaDeConhecimentos, conhecimento.Id, pedido.Usuario, $"Autorização de pagamento cancelada ({id})");
            }
            return null;
        }

        /// <summary>
        /// The entry of a posted sale freight: its account debited and the carrier's supplier
        /// account credited with the net value. Null for a document not posted. Other origins are
        /// the sale notes' entries: their revenue and their stock write-off (lancamentoDaNota).
        /// </summary>
        [Rota("GET", "FinanceiroAPI/LancamentoContabilPorOrigem")]
        public LancamentoContabilDTO LancamentoContabilPorOrigem(Pedido pedido)
        {
            if (pedido.Argumentos[0] != "FreteDeVenda")
                return lancamentoDaNota(pedido.Argumentos[0], pedido.Inteiro(1));
            var conhecimento = Dados.ConhecimentosDeTransporte.FirstOrDefault(c => c.Id == pedido.Inteiro(1));
            var despesa = Dados.ContasContabeis.FirstOrDefault(c => c.Id == conhecimento?.IdContaContabil);
            if (despesa == null)
                return null;
            var transportadora = Dados.ClientesFornecedores.First(f => f.Id == conhecimento.IdTransportadora);
            var fornecedores = conta("Fornecedores", transportadora.IdContaFornecedor);
            var lancamento = new LancamentoContabilDTO
            {
                Id = conhecimento.Id,
                DataReferencia = conhecimento.DataDeEntrada ?? DateTime.Today,
                IdEmpresa = empresa(conhecimento),
                NumeroDocumento = $"Conhecimento {conhecimento.NumeroDoConhecimento}",
                Origem = "FreteDeVenda",
                IdOrigem = conhecimento.Id,
                Historico = $"Frete de venda - {transportadora.Nome}",
                Valor = conhecimento.ValorTotalLiquido
            };
            lancamento.Partidas.Add(partida(despesa, conhecimento.ValorTotalLiquido, 0));
            var credito = partida(fornecedores, 0, conhecimento.ValorTotalLiquido);
            credito.IdClienteFornecedor = transportadora.Id;
            credito.NomeDoClienteFornecedor = $"{transportadora.Id} - {transportadora.Nome}";
            lancamento.Partidas.Add(credito);
            return lancamento;
        }

        int empresa(ConhecimentoDeTransporteDTO conhecimento)
            => conhecimento.IdEmpresa ?? Dados.NotasFiscaisDeSaida.FirstOrDefault(n => n.Id == conhecimento.IdOrigem)?.IdEmpresa ?? 0;

        /// <summary>
        /// The rows of the freights given, with their note, client, storage places and the weight
        /// confirmed at delivery.
        /// </summary>
        FretesDeVendasDTO fretes(IEnumerable<ConhecimentoDeTransporteDTO> conhecimentos)
        {
            var lista = new FretesDeVendasDTO();
            foreach (var c in conhecimentos.OrderBy(c => c.DataDeEntrada))
            {
                var nota = Dados.NotasFiscaisDeSaida.FirstOrDefault(n => n.Id == c.IdOrigem);
                var confirmacao = Dados.ConfirmacoesDeEntrega.FirstOrDefault(e => e.IdNota == c.IdOrigem);
                var transportadora = Dados.ClientesFornecedores.FirstOrDefault(f => f.Id == c.IdTransportadora);
                var idEmpresa = empresa(c);
                lista.Itens.Add(new FretesDeVendasDTO.Item
                {
                    Id = c.Id,
                    DataDeEntrada = c.DataDeEntrada,
                    NumeroDoConhecimento = c.NumeroDoConhecimento,
                    NumeroNotaFiscal = nota == null ? null : $"{nota.NumeroNotaFiscal}/{nota.SerieNotaFiscal}",
                    IdEmpresa = idEmpresa,
                    NomeDaEmpresa = Dados.Empresas.FirstOrDefault(e => e.Id == idEmpresa)?.Nome,
                    NomesDosLocaisDeArmazenagem = nota == null ? null : string.Join(", ", nota.Itens.Select(i => i.NomeDoLocalDeArmazenagem).Where(l => !string.IsNullOrEmpty(l)).Distinct()),
                    NomeDoCliente = nota?.NomeDoCliente,
                    IdTransportadora = c.IdTransportadora ?? 0,
                    NomeDaTransportadora = transportadora?.Nome ?? c.NomeDaTransportadora,
                    CpfCnpjDaTransportadora = transportadora?.CnpjCpf ?? string.Empty,
                    NomeDoMotorista = c.NomeDoMotorista,
                    PlacaDoVeiculo1 = c.PlacaDoVeiculo1,
                    NomeDaContaContabil = c.NomeDaContaContabil,
                    NomeDoCentroDeCustos = c.NomeDoCentroDeCustos,
                    PesoLiquido = c.PesoLiquido,
                    PesoLiquidoConfirmado = confirmacao?.Itens.Sum(i => i.PesagemDeEntrada?.PesoLiquido),
                    ValorPorTonelada = c.ValorPorTonelada,
                    ValorTotalBruto = c.ValorTotalBruto,
                    PesoBaseDesconto = c.PesoBaseDesconto,
                    PrecoDesconto = c.PrecoDesconto,
                    ValorDesconto = c.ValorDesconto,
                    ValorTotalLiquido = c.ValorTotalLiquido,
                    DataDeFechamento = c.DataDeFechamento,
                    IdAutorizacaoDePagamento = c.IdAutorizacaoDePagamento,
                    // A freight paid on the weight at destination waits for the delivery's confirmation.
                    IsExigeConfirmacaoDeEntrega = c.TipoDeSincronizacaoDePesos == "Destino",
                    IsEntregaConfirmada = confirmacao != null
                });
            }
            return lista;
        }
    }
}
