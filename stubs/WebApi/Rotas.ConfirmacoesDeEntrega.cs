using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using DataTransfer.Proxy;

namespace WebApi
{
    /// <summary>
    /// The delivery confirmations of the sale notes and the invoices of the notes.
    /// </summary>
    public partial class Rotas
    {
        /// <summary>
        /// A row per item of each note issued in the period, of the companies, registrations and
        /// clients chosen, with what the confirmation says arrived: the gross (the entry
        /// classification's base, or the quantity typed), the classification's discounts and the
        /// net (gross less discounts).
        /// </summary>
        [Rota("POST", "VendasAPI/ListaConfirmacoesDeEntrega")]
        public ConfirmacoesDeEntregaDTO ListaConfirmacoesDeEntrega(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDeConfirmacoesDeEntregaDTO>();
            var notas = Dados.NotasFiscaisDeSaida.Where(n => n.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date && n.DataDeEmissao.Date <= filtro.Periodo.DataFinal.Date
                && (!filtro.IsFiltrarEmpresas || filtro.IdsEmpresas.Contains(n.IdEmpresa))
                && (!filtro.IsFiltrarInscricoesEstaduais || filtro.IdsInscricoesEstaduais.Contains(n.IdInscricaoEstadual ?? 0))
                && (!filtro.IsFiltrarClientes || filtro.IdsClientes.Contains(n.IdCliente))).OrderBy(n => n.DataDeEmissao).ToList();
            var lista = new ConfirmacoesDeEntregaDTO
            {
                Empresas = Dados.Empresas.Where(e => notas.Any(n => n.IdEmpresa == e.Id)).Select(e => new ConfirmacoesDeEntregaDTO.Pessoa { Id = e.Id, Nome = e.Nome }).ToList(),
                Clientes = Dados.ClientesFornecedores.Where(c => notas.Any(n => n.IdCliente == c.Id)).Select(c => new ConfirmacoesDeEntregaDTO.Pessoa { Id = c.Id, Nome = c.Nome, CnpjCpf = c.CnpjCpf }).ToList()
            };
            foreach (var nota in notas)
            {
                var confirmacao = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == nota.Id);
                foreach (var item in nota.Itens)
                {
                    var contrato = Dados.ContratosDeVendaDeGraos.FirstOrDefault(c => c.Id == item.IdContratoDeVendaDeGraos);
                    var confirmado = confirmacao?.Itens.FirstOrDefault(i => i.IdItemDeNota == item.Id);
                    var bruta = (decimal?)confirmado?.ClassificacaoDeEntrada?.QuantidadeBase ?? 0;
                    var descontos = confirmado?.ClassificacaoDeEntrada?.Itens.Sum(i => i.QuantidadeDesconto ?? 0) ?? 0;
                    lista.Confirmacoes.Add(new ConfirmacoesDeEntregaDTO.Confirmacao
                    {
                        IdNota = nota.Id, IdItemDeNota = item.Id, IdFatura = nota.IdFatura,
                        DataDeSaida = nota.DataDeSaida == default(DateTime) ? (DateTime?)null : nota.DataDeSaida,
                        NumeroNotaFiscal = nota.NumeroNotaFiscal, SerieNotaFiscal = nota.SerieNotaFiscal,
                        IdEmpresa = nota.IdEmpresa, IdCliente = nota.IdCliente, IdInscricaoEstadual = nota.IdInscricaoEstadual ?? 0,
                        NumeroDaInscricaoEstadual = nota.NumeroDaInscricaoEstadual ?? Dados.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual)?.Numero,
                        IdNaturezaDaOperacao = nota.IdNaturezaDeOperacao, NomeDaNaturezaDaOperacao = nota.NaturezaDeOperacao?.Descricao,
                        IdItemDeEstoque = item.ItemDeEstoque?.Id ?? 0, NomeDoItemDeEstoque = item.ItemDeEstoque?.Nome, AbreviaturaDaUnidadeDeMedida = item.AbreviaturaDaUnidadeDeMedida,
                        IdContrato = item.IdContratoDeVendaDeGraos, NumeroDoContrato = contrato?.Numero ?? item.NumeroDoContrato, NumeroDoContratoDoCliente = contrato?.NumeroDoContratoDoCliente,
                        CriterioPesoEClassificacao = contrato?.Criterio, PlacaDoVeiculo = nota.PlacaDoVeiculo,
                        IdLocalDeArmazenagem = item.IdLocalDeArmazenagem, NomeDoLocalDeArmazenagem = item.NomeDoLocalDeArmazenagem,
                        QuantidadeBrutaSaida = confirmado?.ClassificacaoDeSaida?.QuantidadeBase ?? 0,
                        QuantidadeDescontosSaida = confirmado?.ClassificacaoDeSaida?.Itens.Sum(i => i.QuantidadeDesconto ?? 0) ?? 0,
                        QuantidadeLiquidaSaida = item.Quantidade, ValorLiquidoSaida = item.ValorLiquido,
                        IsDispensaConfirmacao = nota.DispensaConfirmacao,
                        DataDaConfirmacaoDeEntrega = confirmacao?.DataDaEntrega,
                        QuantidadeBrutaConfirmada = confirmado == null ? (decimal?)null : bruta > 0 ? bruta : confirmado.QuantidadeEntrada,
                        QuantidadeDescontosConfirmada = confirmado == null ? (decimal?)null : descontos,
                        QuantidadeLiquidaConfirmada = confirmado == null ? (decimal?)null : bruta > 0 ? bruta - descontos : confirmado.QuantidadeEntrada,
                        ValorLiquidoConfirmado = confirmado?.ValorTotalEntrada,
                        Apropriacoes = confirmado == null || !confirmado.ApropriacoesPorContrato.Any() ? null : confirmado.ApropriacoesPorContrato.Select(a => new ConfirmacoesDeEntregaDTO.ApropriacaoPorContrato
                        {
                            IdApropriacao = a.Id, IdItemDeConfirmacaoDeEntrega = a.IdItemDeConfirmacaoDeEntrega, IdContrato = a.IdContrato,
                            NumeroDoContrato = a.NumeroDoContrato, NumeroDoContratoDoCliente = a.NumeroDoContratoDoCliente,
                            CriterioDePesoEClassificacao = Dados.ContratosDeVendaDeGraos.FirstOrDefault(c => c.Id == a.IdContrato)?.Criterio,
                            IdFatura = nota.IdFatura, Percentagem = a.Percentagem, Quantidade = a.Quantidade
                        }).ToList()
                    });
                }
            }
            return lista;
        }

        /// <summary>
        /// The note with its nature of operation as registered.
        /// </summary>
        [Rota("GET", "VendasAPI/NotasFiscaisDeSaida/Nota")]
        public NotaFiscalDeSaidaDTO NotaFiscalDeSaida(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == pedido.Inteiro(0));
            nota.NaturezaDeOperacao = Dados.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == nota.IdNaturezaDeOperacao) ?? nota.NaturezaDeOperacao;
            return nota;
        }

        /// <summary>
        /// The note's confirmation, or a new one (Id 0) with the note's items, weights, values and
        /// volumes as they left, for the user to fill with what arrived.
        /// </summary>
        [Rota("GET", "VendasAPI/ConfirmacaoDeEntrega")]
        public ConfirmacaoDeEntregaDTO ConfirmacaoDeEntrega(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == pedido.Inteiro(0));
            var gravada = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == nota.Id);
            if (gravada != null)
                return gravada;
            var primeiroContrato = Dados.ContratosDeVendaDeGraos.FirstOrDefault(c => nota.Itens.Any(i => i.IdContratoDeVendaDeGraos == c.Id));
            return new ConfirmacaoDeEntregaDTO
            {
                IdNota = nota.Id, IdEmpresa = nota.IdEmpresa, IdCliente = nota.IdCliente, IdAnoAgricola = nota.IdAnoAgricola,
                NumeroNFSaida = nota.NumeroNotaFiscal, SerieNFSaida = nota.SerieNotaFiscal, DataDeEmissao = nota.DataDeEmissao,
                CriterioPesoEClassificacao = primeiroContrato?.Criterio,
                Itens = nota.Itens.Select(i =>
                {
                    var contrato = Dados.ContratosDeVendaDeGraos.FirstOrDefault(c => c.Id == i.IdContratoDeVendaDeGraos);
                    var estoque = Dados.ItensDeEstoque.FirstOrDefault(e => e.Id == i.ItemDeEstoque?.Id);
                    return new ConfirmacaoDeEntregaDTO.Item
                    {
                        IdNota = nota.Id, IdItemDeNota = i.Id, IdContrato = i.IdContratoDeVendaDeGraos,
                        NumeroDoContrato = contrato?.Numero ?? i.NumeroDoContrato, NumeroDoContratoDoCliente = contrato?.NumeroDoContratoDoCliente,
                        ItemDeEstoque = new ConfirmacaoDeEntregaDTO.Produto { Id = i.ItemDeEstoque?.Id ?? 0, Nome = i.ItemDeEstoque?.Nome, AbreviaturaDaUnidadeDeMedida = i.AbreviaturaDaUnidadeDeMedida, IdCultura = estoque?.IdCultura ?? i.ItemDeEstoque?.IdCultura },
                        PesagemDeSaida = new ConfirmacaoDeEntregaDTO.Pesagem { PesoBruto = i.PesoLiquido ?? 0, PesoLiquido = i.PesoLiquido ?? 0 },
                        QuantidadeSaida = i.Quantidade, ValorUnitarioSaida = i.ValorUnitario, ValorTotalSaida = i.ValorTotal
                    };
                }).ToList(),
                Volumes = nota.Itens.Select(i => new ConfirmacaoDeEntregaDTO.Volume { Especie = "Volumes", QuantidadeSaida = i.NumeroDeVolumes, PesoBrutoSaida = i.PesoLiquido, PesoLiquidoSaida = i.PesoLiquido }).ToList()
            };
        }

        /// <summary>
        /// Stores the confirmation of a note not yet invoiced: the date of arrival, not before the
        /// note's, and, for an item shared among contracts, shares of known contracts adding up to
        /// the quantity confirmed. A confirmation replaces the note's waiver.
        /// </summary>
        [Rota("POST", "VendasAPI/SalvaConfirmacaoDeEntrega")]
        public IdentificadorDTO SalvaConfirmacaoDeEntrega(Pedido pedido)
        {
            var confirmacao = pedido.Le<ConfirmacaoDeEntregaDTO>();
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == confirmacao.IdNota);
            if (nota.IdFatura != null)
                throw new RecusaException("Nota já faturada: a confirmação não pode ser alterada!");
            if (confirmacao.DataDaEntrega == default(DateTime))
                throw new RecusaException("Informe a data da entrega!");
            if (confirmacao.DataDaEntrega.Date < nota.DataDeEmissao.Date)
                throw new RecusaException("A data da entrega é anterior à emissão da nota!");
            if (confirmacao.Id == 0 && Dados.ConfirmacoesDeEntrega.Any(c => c.IdNota == nota.Id))
                throw new RecusaException("A nota já tem confirmação de entrega!");
            foreach (var item in confirmacao.Itens.Where(i => i.ApropriacoesPorContrato.Any()))
            {
                if (item.ApropriacoesPorContrato.Any(a => !Dados.ContratosDeVendaDeGraos.Any(c => c.Id == a.IdContrato)))
                    throw new RecusaException("Apropriação sem contrato de venda!");
                if (item.ApropriacoesPorContrato.Sum(a => a.Quantidade) != (item.QuantidadeEntrada ?? 0))
                    throw new RecusaException("A soma das apropriações difere da quantidade confirmada!");
            }
            // Items and shares get ids of their own, as the database would give them.
            var itens = Dados.ConfirmacoesDeEntrega.SelectMany(c => c.Itens).ToList();
            var idDeItem = itens.Select(i => i.Id).DefaultIfEmpty(0).Max();
            var idDeApropriacao = itens.SelectMany(i => i.ApropriacoesPorContrato).Select(a => a.Id).DefaultIfEmpty(0).Max();
            foreach (var item in confirmacao.Itens)
            {
                if (item.Id == 0) item.Id = ++idDeItem;
                foreach (var apropriacao in item.ApropriacoesPorContrato)
                {
                    if (apropriacao.Id == 0) apropriacao.Id = ++idDeApropriacao;
                    apropriacao.IdItemDeConfirmacaoDeEntrega = item.Id;
                }
            }
            nota.DispensaConfirmacao = false;
            return Dados.Salva(Dados.ConfirmacoesDeEntrega, confirmacao, c => c.Id, (c, id, ts) => c.Id = id, c => null);
        }

        [Rota("POST", "VendasAPI/ExcluiConfirmacaoDeEntrega")]
        public object ExcluiConfirmacaoDeEntrega(Pedido pedido)
        {
            var id = pedido.Le<int>();
            var confirmacao = Dados.Consulta(Dados.ConfirmacoesDeEntrega, c => c.Id == id);
            if (Dados.NotasFiscaisDeSaida.Any(n => n.Id == confirmacao.IdNota && n.IdFatura != null))
                throw new RecusaException("Nota já faturada: a confirmação não pode ser excluída!");
            Dados.Exclui(Dados.ConfirmacoesDeEntrega, c => c.Id == id);
            return null;
        }

        /// <summary>
        /// Waives the confirmation of notes that have none.
        /// </summary>
        [Rota("POST", "VendasAPI/DispensaConfirmacaoDeEntrega")]
        public object DispensaConfirmacaoDeEntrega(Pedido pedido)
        {
            var notas = pedido.Le<int[]>().Select(id => Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == id)).ToList();
            var confirmada = notas.FirstOrDefault(n => Dados.ConfirmacoesDeEntrega.Any(c => c.IdNota == n.Id));
            if (confirmada != null)
                throw new RecusaException($"A nota {confirmada.NumeroNotaFiscal} já tem confirmação de entrega!");
            notas.ForEach(n => n.DispensaConfirmacao = true);
            return null;
        }

        /// <summary>
        /// A new invoice of notes not yet invoiced, of one client and at most one contract (the one
        /// given, if any): each note is worth its confirmed value when its delivery was confirmed,
        /// else its net value; one installment, due in 30 days, takes the whole.
        /// </summary>
        [Rota("POST", "VendasAPI/CriaFaturaDeNotasFiscaisDeSaida")]
        public FaturaDTO CriaFaturaDeNotasFiscaisDeSaida(Pedido pedido)
        {
            var pedida = pedido.Le<FaturaDTO>();
            var fatura = new FaturaDTO { IdContrato = pedida.IdContrato, DataDeEmissao = DateTime.Today, Notas = notasDaFatura(pedida.Notas.Select(n => n.IdNota), pedida.IdContrato) };
            fatura.Duplicatas.Add(new FaturaDTO.Duplicata { DataDeVencimento = DateTime.Today.AddDays(30), Valor = fatura.ValorLiquido });
            return fatura;
        }

        /// <summary>
        /// Stores an invoice whose installments add up to its value (the notes' values computed
        /// again) and links its notes to it.
        /// </summary>
        [Rota("POST", "VendasAPI/SalvaFatura")]
        public IdentificadorDTO SalvaFatura(Pedido pedido)
        {
            var fatura = pedido.Le<FaturaDTO>();
            var anteriores = Dados.NotasFiscaisDeSaida.Where(n => fatura.Id != 0 && n.IdFatura == fatura.Id).ToList();
            anteriores.ForEach(n => n.IdFatura = null);
            try
            {
                fatura.Notas = notasDaFatura(fatura.Notas.Select(n => n.IdNota), fatura.IdContrato);
                if (!fatura.Duplicatas.Any() || fatura.Duplicatas.Any(d => d.Valor <= 0))
                    throw new RecusaException("Informe as duplicatas da fatura!");
                if (fatura.ValorTotalDasDuplicatas != fatura.ValorLiquido)
                    throw new RecusaException("O total das duplicatas difere do valor da fatura!");
            }
            catch
            {
                anteriores.ForEach(n => n.IdFatura = fatura.Id);
                throw;
            }
            var id = Dados.Salva(Dados.Faturas, fatura, f => f.Id, (f, novo, ts) => f.Id = novo, f => null);
            foreach (var nota in fatura.Notas)
                Dados.NotasFiscaisDeSaida.First(n => n.Id == nota.IdNota).IdFatura = id.Id;
            return id;
        }

        [Rota("GET", "ComprasAPI/UnidadesDeMedida")]
        public List<UnidadeDeMedidaDTO> UnidadesDeMedida(Pedido pedido) => Dados.UnidadesDeMedida.OrderBy(u => u.Abreviatura).ToList();

        [Rota("GET", "GraosAPI/TabelasDeClassificacaoDeGraos")]
        public List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacaoDeGraos(Pedido pedido) => Dados.TabelasDeClassificacaoDeGraos;

        /// <summary>
        /// The contracts of the company, client and crop year of the product, to share a confirmed
        /// item among them (the contracts' list answers this when asked with four arguments).
        /// </summary>
        List<ContratoDeVendaDeGraosProxy> contratosParaApropriacao(Pedido pedido)
        {
            int? argumento(int i) => string.IsNullOrEmpty(pedido.Argumentos[i]) ? (int?)null : pedido.Inteiro(i);
            return Dados.ContratosDeVendaDeGraos
                .Where(c => c.IdEmpresa == argumento(0) && c.IdCliente == argumento(1) && (argumento(2) == null || c.IdAnoAgricola == argumento(2)) && c.IdItemDeEstoque == argumento(3))
                .Select(c => new ContratoDeVendaDeGraosProxy { IdContrato = c.Id, Numero = c.Numero, NumeroDoContratoDoCliente = c.NumeroDoContratoDoCliente }).ToList();
        }

        /// <summary>
        /// The notes of an invoice with their values; refuses notes unknown, already invoiced (in
        /// another invoice), of more than one client, or of a contract other than the invoice's.
        /// </summary>
        List<FaturaDTO.Nota> notasDaFatura(IEnumerable<int> ids, int? idContrato)
        {
            var notas = ids.Distinct().Select(id => Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == id)).ToList();
            if (!notas.Any())
                throw new RecusaException("Selecione as notas da fatura!");
            var faturada = notas.FirstOrDefault(n => n.IdFatura != null);
            if (faturada != null)
                throw new RecusaException($"A nota {faturada.NumeroNotaFiscal} já está faturada!");
            if (notas.Select(n => n.IdCliente).Distinct().Count() > 1)
                throw new RecusaException("Notas de mais de um cliente!");
            var contratos = notas.SelectMany(n => n.Itens).Select(i => i.IdContratoDeVendaDeGraos).Where(c => c != null).Distinct().ToList();
            if (contratos.Count > 1 || (contratos.Count == 1 && idContrato != null && contratos[0] != idContrato))
                throw new RecusaException("Notas de mais de um contrato de venda!");
            return notas.Select(n =>
            {
                var confirmacao = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == n.Id);
                return new FaturaDTO.Nota
                {
                    IdNota = n.Id, NumeroNotaFiscal = n.NumeroNotaFiscal, SerieNotaFiscal = n.SerieNotaFiscal,
                    Valor = confirmacao == null ? n.Itens.Sum(i => i.ValorLiquido) : confirmacao.Itens.Sum(i => i.ValorTotalEntrada ?? 0)
                };
            }).ToList();
        }
    }
}
