using System;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The sale notes' list and their deletion, and the screen parts the installation offers.
    /// </summary>
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/ElementosDeInterface")]
        public object ElementosDeInterface(Pedido pedido) => Dados.ElementosDeInterface;

        /// <summary>
        /// A row per note issued in the period, of the companies, registrations and clients
        /// chosen, with its items' products, quantities, CFOPs and contracts summed up, its freight bill
        /// and the protocol of its last averbação.
        /// </summary>
        [Rota("POST", "VendasAPI/ListaNotasFiscaisDeSaida")]
        public NotasFiscaisDeSaidaDTO ListaNotasFiscaisDeSaida(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDeNotasFiscaisDeSaidaDTO>();
            var notas = Dados.NotasFiscaisDeSaida.Where(n => n.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date && n.DataDeEmissao.Date <= filtro.Periodo.DataFinal.Date
                && (!filtro.IsFiltrarEmpresas || filtro.IdsEmpresas.Contains(n.IdEmpresa))
                && (!filtro.IsFiltrarInscricoesEstaduais || filtro.IdsInscricoesEstaduais.Contains(n.IdInscricaoEstadual ?? 0))
                && (!filtro.IsFiltrarClientes || filtro.IdsClientes.Contains(n.IdCliente))).OrderBy(n => n.DataDeEmissao).ThenBy(n => n.Id);

            var lista = new NotasFiscaisDeSaidaDTO();
            foreach (var n in notas)
            {
                var empresa = Dados.Empresas.FirstOrDefault(e => e.Id == n.IdEmpresa);
                var cliente = Dados.ClientesFornecedores.FirstOrDefault(c => c.Id == n.IdCliente);
                var inscricao = Dados.InscricoesEstaduais.FirstOrDefault(i => i.Id == n.IdInscricaoEstadual);
                var confirmacao = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == n.Id);
                var frete = Dados.ConhecimentosDeTransporte.FirstOrDefault(c => c.IdOrigem == n.Id);
                var juntos = new Func<Func<NotaFiscalDeSaidaDTO.ItemDTO, string>, string>(f => string.Join(", ", n.Itens.Select(f).Where(s => !string.IsNullOrEmpty(s)).Distinct()));

                lista.Notas.Add(new NotasFiscaisDeSaidaDTO.Nota
                {
                    Id = n.Id, IdPedido = n.IdPedido, NumeroDoPedido = n.NumeroDoPedido, IdFatura = n.IdFatura,
                    IdEmpresa = n.IdEmpresa, NomeDaEmpresa = empresa?.RazaoSocial ?? n.NomeDaEmpresa, NomeFantasiaDaEmpresa = empresa?.Nome,
                    IdInscricaoEstadual = n.IdInscricaoEstadual ?? 0, NomeDaInscricaoEstadual = n.DescricaoDaInscricaoEstadual ?? inscricao?.Numero,
                    IdCliente = n.IdCliente, NomeDoCliente = cliente?.Nome ?? n.NomeDoCliente, CnpjCpfDoCliente = cliente?.CnpjCpf ?? n.CnpjCpfDoCliente,
                    NumeroNotaFiscal = n.NumeroNotaFiscal, SerieNotaFiscal = n.SerieNotaFiscal, ChaveDeAcesso = n.ChaveDeAcesso, SituacaoNFe = n.SituacaoNFe,
                    DataDeEmissao = n.DataDeEmissao, DataDeSaida = n.DataDeSaida, DataDeCarregamento = n.DataDeCarregamento,
                    NomeDaNaturezaDaOperacao = n.NaturezaDeOperacao?.Descricao, NomeDoTipo = n.Tipo?.Nome ?? n.TipoDeNotaFiscal, AnoAgricola = n.NomeDoAnoAgricola,
                    PlacaDoVeiculo = n.PlacaDoVeiculo, Transportadora = n.NomeDaTransportadora == null ? null : new NotasFiscaisDeSaidaDTO.TransportadoraDTO { Nome = n.NomeDaTransportadora },
                    NomesDosProdutos = juntos(i => i.ItemDeEstoque?.Nome), AbreviaturaDaUnidadeDeMedida = juntos(i => i.AbreviaturaDaUnidadeDeMedida),
                    NomesDosLocaisDeArmazenagem = juntos(i => i.NomeDoLocalDeArmazenagem), NumerosDosContratos = juntos(i => i.NumeroDoContrato),
                    IdsContratos = n.Itens.Where(i => i.IdContratoDeVendaDeGraos != null).Select(i => i.IdContratoDeVendaDeGraos.Value).Distinct().ToList(),
                    Cfops = n.Itens.Where(i => i.CfopSaida != null).Select(i => i.CfopSaida.Value).Distinct().ToList(),
                    Quantidade = n.Itens.Sum(i => i.Quantidade),
                    ValorTotalDosProdutos = n.Itens.Sum(i => i.ValorTotal), ValorLiquido = n.Itens.Sum(i => i.ValorLiquido),
                    ValorAcrescimosEDescontos = n.Itens.Sum(i => i.ValorLiquido - i.ValorTotal),
                    ValorTotalDasDuplicatas = n.Duplicatas.Sum(d => d.Valor), ValorRecebido = n.Duplicatas.Sum(d => d.ValorRecebido),
                    IdConhecimentoDeTransporte = frete?.Id, ValorTotalLiquidoDoFrete = frete?.ValorTotalLiquido ?? n.ValorTotalLiquidoDoFrete,
                    NumeroDoProtocoloDeAverbacao = n.Eventos?.LastOrDefault(e => e.NomeEvento == "Averbação")?.NumeroProtocolo,
                    DispensaConfirmacao = n.DispensaConfirmacao, DataDaConfirmacaoDeEntrega = confirmacao?.DataDaEntrega, ValorLiquidoConfirmado = n.ValorLiquidoConfirmado
                });
            }
            return lista;
        }

        /// <summary>
        /// Stores the note with its totals computed from its items and withholdings; an empty note, or one
        /// without company or client, is refused.
        /// </summary>
        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/Salva")]
        public IdentificadorDTO SalvaNotaFiscalDeSaida(Pedido pedido)
        {
            var nota = pedido.Le<NotaFiscalDeSaidaDTO>();
            if (nota.IdEmpresa == 0 || nota.IdCliente == 0)
                throw new RecusaException("Informe a empresa e o cliente da nota.");
            if (nota.Itens.Count == 0)
                throw new RecusaException("A nota não tem itens.");
            nota.ValorTotalDosProdutos = nota.Itens.Sum(i => i.ValorTotal);
            nota.ValorLiquido = nota.Itens.Sum(i => i.ValorLiquido);
            nota.ValorAcrescimosEDescontos = nota.ValorLiquido - nota.ValorTotalDosProdutos;
            nota.ValorTotalDasRetencoes = nota.Retencoes?.Sum(r => r.Valor) ?? 0;
            nota.ValorTotalParaRecebimento = nota.ValorLiquido - nota.ValorTotalDasRetencoes;
            return Dados.Salva(Dados.NotasFiscaisDeSaida, nota, n => n.Id, (n, id, ts) => { n.Id = id; n.TimeStamp = ts; }, n => n.TimeStamp);
        }

        /// <summary>
        /// The note with the access key given, or else of the company with the number and series
        /// given; null when there is none.
        /// </summary>
        [Rota("GET", "VendasAPI/NotasFiscaisDeSaida/PelaChaveOuNumero")]
        public NotaFiscalDeSaidaDTO NotaFiscalDeSaidaPelaChaveOuNumero(Pedido pedido)
        {
            var chave = pedido.Argumentos[0];
            return Dados.NotasFiscaisDeSaida.FirstOrDefault(n => n.ChaveDeAcesso == chave)
                ?? Dados.NotasFiscaisDeSaida.FirstOrDefault(n => n.IdEmpresa == pedido.Inteiro(1) && n.NumeroNotaFiscal == pedido.Argumentos[2] && n.SerieNotaFiscal == pedido.Argumentos[3]);
        }

        /// <summary>
        /// The credit account of the latest note's item with the CFOP given; null when no item
        /// of that CFOP has one.
        /// </summary>
        [Rota("GET", "VendasAPI/NotasFiscaisDeSaida/UltimaClassificacaoContabilDoCfop")]
        public int? UltimaClassificacaoContabilDoCfop(Pedido pedido)
            => Dados.NotasFiscaisDeSaida.OrderByDescending(n => n.DataDeEmissao).ThenByDescending(n => n.Id).SelectMany(n => n.Itens)
                .FirstOrDefault(i => i.CfopSaida == pedido.Inteiro(0) && i.CodificacaoDoCredito?.IdContaContabil != null)?.CodificacaoDoCredito.IdContaContabil;

        /// <summary>
        /// Stores a unit of measure (the import registers the units its file names).
        /// </summary>
        [Rota("POST", "EstoqueAPI/SalvaUnidadeDeMedida")]
        public IdentificadorDTO SalvaUnidadeDeMedida(Pedido pedido)
            => Dados.Salva(Dados.UnidadesDeMedida, pedido.Le<UnidadeDeMedidaDTO>(), u => u.Id, (u, id, ts) => u.Id = id, u => null);

        /// <summary>
        /// Removes the note; one in an invoice (fatura) or authorised at SEFAZ is refused.
        /// </summary>
        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/Exclui")]
        public object ExcluiNotaFiscalDeSaida(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == pedido.Le<int>());

            if (nota.IdFatura != null)
                throw new RecusaException("A nota pertence a uma fatura; exclua a fatura antes.");
            if (nota.SituacaoNFe == "Autorizada")
                throw new RecusaException("A NF-e da nota está autorizada; cancele-a antes.");

            Dados.NotasFiscaisDeSaida.Remove(nota);
            return null;
        }

        /// <summary>
        /// Removes a note's freight bill; one whose payment is authorised is refused.
        /// </summary>
        [Rota("POST", "ComprasAPI/ExcluiConhecimentoDeTransporte")]
        public object ExcluiConhecimentoDeTransporte(Pedido pedido)
        {
            var conhecimento = Dados.Consulta(Dados.ConhecimentosDeTransporte, c => c.Id == pedido.Le<int>());
            if (conhecimento.IdAutorizacaoDePagamento != null)
                throw new RecusaException("Operação não permitida para fretes com pagamento autorizado!");
            Dados.ConhecimentosDeTransporte.Remove(conhecimento);
            return null;
        }

        /// <summary>
        /// The weights a note's freight is paid on: at origin its items' net weight (gross from its
        /// volumes, or the net); at destination the entry weighings of its delivery's confirmation,
        /// used when there are any.
        /// </summary>
        [Rota("GET", "VendasAPI/NotasFiscaisDeSaida/PesoTransportado")]
        public PesoTransportadoDTO PesoTransportado(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == pedido.Inteiro(0));
            var liquido = nota.Itens.Sum(i => i.PesoLiquido ?? 0);
            var bruto = nota.Volumes.Sum(v => v.PesoBruto ?? 0);
            var peso = new PesoTransportadoDTO
            {
                TipoDeSincronizacao = Constants.VO.TipoDeSincronizacaoDePesosVO.NFDeSaida.Codigo,
                PesoOrigem = new PesoTransportadoDTO.PesoDTO { PesoLiquido = liquido, PesoBruto = bruto > 0 ? bruto : liquido, Tara = (bruto > liquido ? bruto - liquido : 0).ToString() }
            };
            var entradas = Dados.ConfirmacoesDeEntrega.FirstOrDefault(c => c.IdNota == nota.Id)?.Itens.Select(i => i.PesagemDeEntrada).Where(p => p != null && p.PesoLiquido > 0).ToList();
            if (entradas?.Count > 0)
            {
                peso.TipoDeSincronizacao = Constants.VO.TipoDeSincronizacaoDePesosVO.TicketDeDestino.Codigo;
                peso.PesoDestino = new PesoTransportadoDTO.PesoDTO { PesoLiquido = entradas.Sum(p => p.PesoLiquido), PesoBruto = entradas.Sum(p => p.PesoBruto), Tara = entradas.Sum(p => p.Tara).ToString() };
            }
            return peso;
        }

        /// <summary>
        /// A sale note's entries. Its revenue ("Nota Fiscal de Saída"): the client's account debited
        /// with the note's net value, the revenue account credited with each item's net value. Its
        /// stock write-off ("Baixa de Estoque NF Saída"), see baixaDeEstoque. Any other (the direct
        /// shipment, "Embarque Direto NF Saída") is a record of the entries kept, found by origin
        /// and note.
        /// </summary>
        LancamentoContabilDTO lancamentoDaNota(string origem, int idNota)
        {
            var nota = Dados.NotasFiscaisDeSaida.FirstOrDefault(n => n.Id == idNota);
            if (nota == null || nota.Itens.Count == 0)
                return null;
            if (origem == "Baixa de Estoque NF Saída")
                return baixaDeEstoque(nota);
            if (origem != "Nota Fiscal de Saída")
                return Dados.LancamentosContabeis.FirstOrDefault(l => l.Origem == origem && l.IdOrigem == idNota);
            var cliente = Dados.ClientesFornecedores.FirstOrDefault(c => c.Id == nota.IdCliente);
            var clientes = conta("Clientes", cliente?.IdContaCliente);
            var receita = Dados.ContasContabeis.First(c => c.Nome == "Receita de venda de produção");
            var valor = nota.Itens.Sum(i => i.ValorLiquido);
            var lancamento = new LancamentoContabilDTO
            {
                Id = nota.Id, DataReferencia = nota.DataDeEmissao, IdEmpresa = nota.IdEmpresa, Origem = origem, IdOrigem = nota.Id,
                NumeroDocumento = $"NF {nota.NumeroNotaFiscal}", Historico = $"Venda - {cliente?.Nome ?? nota.NomeDoCliente}", Valor = valor
            };
            var debito = partida(clientes, valor, 0);
            debito.IdClienteFornecedor = nota.IdCliente;
            debito.NomeDoClienteFornecedor = cliente?.Nome;
            lancamento.Partidas.Add(debito);
            foreach (var item in nota.Itens)
                lancamento.Partidas.Add(partida(receita, 0, item.ValorLiquido));
            return lancamento;
        }

        /// <summary>
        /// The stock write-off of a note whose nature (carried by the note, else the stored one)
        /// moves stock: each item's cost (quantity × its stock item's average unit cost) debited
        /// to the nature's rule for the item, else to the cost of goods sold, and credited to the
        /// rule's account, else the item's stock account, else the farm products' stock. Items
        /// without a cost stay out; null when none is left.
        /// </summary>
        LancamentoContabilDTO baixaDeEstoque(NotaFiscalDeSaidaDTO nota)
        {
            var natureza = nota.NaturezaDeOperacao ?? Dados.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == nota.IdNaturezaDeOperacao);
            var custos = nota.Itens.Where(i => i.ItemDeEstoque != null && Dados.CustosMediosDeEstoque.ContainsKey(i.ItemDeEstoque.Id))
                .Select(i => (item: i.ItemDeEstoque, custo: Math.Round(i.Quantidade * Dados.CustosMediosDeEstoque[i.ItemDeEstoque.Id], 2))).ToList();
            if (natureza?.IsMovimentacaoDeEstoque != true || custos.Count == 0)
                return null;
            var lancamento = new LancamentoContabilDTO
            {
                Id = nota.Id, DataReferencia = nota.DataDeEmissao, IdEmpresa = nota.IdEmpresa, Origem = "Baixa de Estoque NF Saída", IdOrigem = nota.Id,
                NumeroDocumento = $"NF {nota.NumeroNotaFiscal}", Historico = $"Baixa de estoque - {nota.NomeDoCliente}", Valor = custos.Sum(c => c.custo)
            };
            foreach (var (item, custo) in custos)
            {
                var regra = natureza.ObtemRegraDeContabilizacao(item.Id, item.IdGrupo);
                lancamento.Partidas.Add(partida(conta("Custo dos produtos vendidos", regra?.ContaDebitoMovEstoque?.Id), custo, 0));
                lancamento.Partidas.Add(partida(conta("Estoque de produtos agrícolas", regra?.ContaCreditoMovEstoque?.Id, item.IdContaDeEstoque), 0, custo));
            }
            return lancamento;
        }

        /// <summary>
        /// The first of the accounts given that exists, else the one of the name given.
        /// </summary>
        ContaContabilDTO conta(string padrao, params int?[] ids)
            => ids.Select(id => Dados.ContasContabeis.FirstOrDefault(c => c.Id == id)).FirstOrDefault(c => c != null) ?? Dados.ContasContabeis.First(c => c.Nome == padrao);

        static LancamentoContabilDTO.Partida partida(ContaContabilDTO conta, decimal debito, decimal credito)
            => new LancamentoContabilDTO.Partida { IdContaContabil = conta.Id, CodigoReduzidoDaContaContabil = conta.CodigoReduzido, NomeDaContaContabil = $"{conta.CodigoReduzido} - {conta.Nome}", ValorDebito = debito, ValorCredito = credito };
    }
}
