using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;
using static Constants.Enumeration;

namespace GarraNo.Tests
{
    /// <summary>
    /// The note editor's view model (NotaFiscalDeSaidaViewModel), as NotaFiscalDeSaidaView and
    /// its WPF controls drive it.
    /// </summary>
    [Collection("Servidor")]
    public class NotaFiscalDeSaidaTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The editor's dialogs: the item and place editors do what the test tells them, the
        /// rule asks three instalments, the first order and the last forecast are chosen.
        /// </summary>
        class EditorDeTeste : ViewDeTeste, INotaFiscalDeSaidaView
        {
            public Func<NotaFiscalDeSaidaDTO.ItemDTO, NotaFiscalDeSaidaDTO, bool> Item = (i, n) => false;
            public Func<ClienteFornecedorDTO, bool> Cliente = c => false;
            public bool EditaItem(NotaFiscalDeSaidaDTO.ItemDTO item, NotaFiscalDeSaidaDTO nota, InscricaoEstadualDTO inscricaoEstadual, bool modoConsulta) => Item(item, nota);
            public bool EditaCliente(ClienteFornecedorDTO cliente) => Cliente(cliente);
            public PedidosDeVendaDTO.Pedido SelecionaPedido(PedidosDeVendaDTO pedidos) => pedidos.Pedidos.FirstOrDefault();
            public bool EditaRegraDeParcelamento(RegraDeParcelamentoDTO regra) { regra.NumeroDeParcelas = 3; return true; }
            public bool EditaJustificativa(JustificativaDTO justificativa) => false;
            public bool EditaRetencoes(List<NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes, decimal baseDeCalculoDasRetencoes, bool isModoConsulta) => false;
            public PrevisaoDeContaAReceberDTO SelecionaPrevisao(List<PrevisaoDeContaAReceberDTO> previsoes) => previsoes.Last();
            public bool EditaDadosAgropecuarios(NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios, bool isModoConsulta) => false;
            public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta) => false;
        }

        /// <summary>
        /// From the list's "Incluir": the client and the nature "Venda de produção" (CFOP 5101,
        /// FUNRURAL 1.5%) are chosen, a new delivery place is included, the starting item is
        /// removed and two items (100 and 50 bags at 150.00) come from the item editor with the
        /// nature's CFOP and taxes (ICMS 12%, PIS 1.65%, COFINS 7.6%); the note saved holds the
        /// header and totals that agree with its items.
        /// </summary>
        [Fact]
        public void IncluiNotaComDoisItensPeloEditor()
        {
            var itemView = new NotasFiscaisDeSaidaTests.ItemDeTeste();
            var quantidades = new Queue<decimal>(new[] { 100m, 50m });
            var editor = new EditorDeTeste
            {
                Item = (item, nota) =>
                {
                    var vm = new ItemDeNotaFiscalDeSaidaViewModel(itemView, item, nota, CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual), false);
                    vm.IdItemDeEstoque = 1;
                    vm.IdUnidadeDeMedida = 2;
                    vm.Quantidade = quantidades.Dequeue();
                    vm.ValorUnitario = 150;
                    vm.AplicaAlteracoes();
                    return itemView.Fechada == true;
                },
                Cliente = local =>
                {
                    local.Nome = "Armazém Vale Verde";
                    local.Cep = "78455-000";
                    local.CnpjCpf = "04252011000110";
                    local.Id = Administracao.SalvaClienteFornecedor(null, local);
                    return true;
                }
            };
            NotaFiscalDeSaidaViewModel editada = null;
            var view = new NotasFiscaisDeSaidaTests.NotasDeTeste
            {
                Nota = nota =>
                {
                    editada = new NotaFiscalDeSaidaViewModel(editor, nota, false);
                    editada.IdCliente = 2;
                    editada.IdNaturezaDeOperacao = 1;
                    editada.IncluiLocalDeEntrega();
                    editada.ExcluiItem(nota.Itens.Single());
                    editada.IncluiItem();
                    editada.IncluiItem();
                    return editada.Salva();
                }
            };
            NotasFiscaisDeSaidaTests.lista(view, 12, 31).IncluiNota(Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscal);
            Assert.Null(itemView.Mensagem);
            Assert.Null(editor.Mensagem);
            Assert.Null(view.Mensagem);
            Assert.Contains(editada.OpcoesDeLocaisDeEntrega, l => l.Nome == "Armazém Vale Verde");

            var gravada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", editada.Nota.Id);
            Assert.Equal("Cooperativa Agroindustrial Vale Verde", gravada.NomeDoCliente);
            Assert.Equal(new[] { "Venda de produção", "78455000" }, new[] { gravada.NaturezaDeOperacao.Nome, gravada.LocalDeEntrega.Cep.Replace("-", "") });
            Assert.Equal(new[] { 15000m, 7500m }, gravada.Itens.Select(i => i.ValorTotal));
            Assert.Equal(new int?[] { 5101, 5101 }, gravada.Itens.Select(i => i.CfopSaida));
            Assert.Equal(new[] { 1800m, 247.5m, 1140m, 900m, 123.75m, 570m }, gravada.Itens.SelectMany(i => new[] { i.ValorIcms, i.ValorPis, i.ValorCofins }));
            Assert.Equal(new[] { 22500m, 22500m, 337.5m, 22162.5m }, new[] { gravada.ValorTotalDosProdutos, gravada.ValorLiquido, gravada.ValorTotalDasRetencoes, gravada.ValorTotalParaRecebimento });
        }

        /// <summary>
        /// Note 9101 (60,000.00 less FUNRURAL): the rule splits what is receivable into three
        /// monthly instalments; then order PV-001 is tied to it and its last open forecast
        /// becomes the note's one instalment.
        /// </summary>
        [Fact]
        public void ParcelamentoPedidoEPrevisaoDaNota()
        {
            var editor = new EditorDeTeste();
            var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101);
            var vm = new NotaFiscalDeSaidaViewModel(editor, nota, false);
            vm.EditaParcelamento();
            Assert.Equal(new[] { "1/3", "2/3", "3/3" }, nota.Duplicatas.Select(d => d.NumeroParcela));
            Assert.Equal(nota.ValorTotalParaRecebimento, nota.Duplicatas.Sum(d => d.Valor));
            Assert.True(nota.Duplicatas.Zip(nota.Duplicatas.Skip(1), (a, b) => a.DataVencimento < b.DataVencimento).All(x => x));

            var previsao = new ContaAReceber { Origem = "Pedido de Venda", IdOrigem = 1, IdCliente = 1, ValorPrincipal = 1000, DataEmissao = new DateTime(2026, 11, 20) };
            var regra = new RegraDeParcelamentoDTO { NumeroDeParcelas = 2, FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Mensal };
            var previsoes = ParcelamentoDePrevisaoFinanceira.Parcela(previsao, regra);
            ParcelamentoDePrevisaoFinanceira.Salva(previsoes);
            vm.SelecionaPedido();
            Assert.Null(editor.Mensagem);
            Assert.Equal(new object[] { 1, "PV-001", 1 }, new object[] { nota.IdPedido, nota.NumeroDoPedido, vm.IdCliente });
            var duplicata = nota.Duplicatas.Single();
            Assert.Equal(previsoes.Last().Id, duplicata.IdContaAReceber);
            Assert.Equal(new object[] { previsoes.Last().DataVencimento, nota.ValorTotalParaRecebimento }, new object[] { duplicata.DataVencimento, duplicata.Valor });
        }

        /// <summary>
        /// An item whose editor refuses it (a packing list asked before the unit, then no
        /// quantity) is not added; a note without client is refused by the server and keeps no
        /// id; altering a nature or a delivery place with none chosen says so.
        /// </summary>
        [Fact]
        public void RecusasDoEditor()
        {
            var itemView = new NotasFiscaisDeSaidaTests.ItemDeTeste();
            var mensagens = new List<string>();
            var editor = new EditorDeTeste
            {
                Item = (item, n) =>
                {
                    var itemVM = new ItemDeNotaFiscalDeSaidaViewModel(itemView, item, n, null, false);
                    itemVM.IncluiClassificacao();
                    mensagens.Add(itemView.Mensagem);
                    itemVM.AplicaAlteracoes();
                    return itemView.Fechada == true;
                }
            };
            var nota = new NotaFiscalDeSaidaDTO { IdEmpresa = 1 };
            var vm = new NotaFiscalDeSaidaViewModel(editor, nota, false);
            vm.IncluiItem();
            Assert.Equal("Para esta operação, informe primeiro a unidade de medida!", mensagens.Single());
            Assert.NotNull(itemView.Mensagem);
            Assert.Empty(nota.Itens);
            Assert.False(vm.Salva());
            Assert.Equal("Informe a empresa e o cliente da nota.", editor.Mensagem);
            Assert.Equal(0, nota.Id);
            vm.AlteraNaturezaDeOperacao();
            Assert.Equal("Nenhuma natureza de operação selecionada!", editor.Mensagem);
            vm.AlteraLocalDeEntrega();
            Assert.Equal("Nenhum local de entrega selecionado!", editor.Mensagem);
        }

        /// <summary>
        /// The item editor as typed in: the total the view model computes shows at once, and the
        /// field being typed keeps its unfinished number.
        /// </summary>
        [Fact]
        public void EditorDeItemMostraOTotalAoDigitar()
        {
            var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101);
            var item = nota.Itens[0];
            using (var tela = new GarraNo.Views.ItemDeNotaFiscalDeSaidaView(item, nota, CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual), false))
            {
                tela.Show();
                System.Windows.Forms.Control campo(string nome) => tela.Controls.Find(nome, true).Single();
                campo("tbValorUnitario").Text = "10";
                campo("tbQuantidade").Text = "3";
                Assert.Equal(30m, item.ValorTotal);
                Assert.Equal(item.ValorTotal.ToString(), campo("tbValorTotal").Text);
                var digitado = "45" + System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                campo("tbValorTotal").Text = digitado;
                Assert.Equal(45m, item.ValorTotal);
                Assert.Equal(digitado, campo("tbValorTotal").Text);
            }
        }
    }
}
