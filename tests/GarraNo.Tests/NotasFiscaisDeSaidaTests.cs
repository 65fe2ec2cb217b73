using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using GRPecuaria.Views;
using Newtonsoft.Json;
using WebserviceClients.Rest;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class NotasFiscaisDeSaidaTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list's dialogs: the note and client editors, the purchase-note picker and the
        /// unknown unit's question do what the test tells them; every other editor and picker
        /// cancels.
        /// </summary>
        internal class NotasDeTeste : ViewDeTeste, INotasFiscaisDeSaidaView
        {
            public Func<NotaFiscalDeSaidaDTO, bool> Nota = n => false;
            public Func<ClienteFornecedorDTO, bool> Cliente = c => false;
            public Func<NotaFiscalDeCompraDTO> Compra = () => null;
            public string OpcaoDeUnidade;
            public bool Consulta;
            public bool ApresentaNota(NotaFiscalDeSaidaDTO nota, bool isModoConsulta) { Consulta = isModoConsulta; return Nota(nota); }
            public bool SelecionaNotaDeCompra(out NotaFiscalDeCompraDTO nota) { nota = Compra(); return nota != null; }
            public bool ApresentaFatura(FaturaDTO faturaDTO, bool isModoConsulta) => false;
            public bool EditaConfirmacaoEntrega(ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta) => false;
            public UnidadeDeMedidaDTO SelecionaUnidade(List<UnidadeDeMedidaDTO> unidades) => null;
            public bool EditaCliente(ClienteFornecedorDTO cliente) => Cliente(cliente);
            public string ExibeMensagemDeUnidadeNaoCadastrada(string mensagem) => OpcaoDeUnidade;
            public List<MovimentosDeRebanhoDTO.Movimento> Movimentos;
            public MovimentoDeRebanhoDTO Movimento;
            public MovimentosDeRebanhoDTO.Movimento SelecionaMovimentoDeRebanho(List<MovimentosDeRebanhoDTO.Movimento> movimentos) => (Movimentos = movimentos).FirstOrDefault();
            public Func<MovimentoDeRebanhoDTO, bool> EdicaoDeMovimento = m => false;
            public bool EditaMovimentoDeRebanho(MovimentoDeRebanhoDTO movimento, bool isModoConsulta) { Movimento = movimento; return EdicaoDeMovimento(movimento); }
            public string SelecionaPastaParaExportacao() => null;
            public string EditaJustificativaDeCancelamentoDeNFe() => null;
            public string EditaTextoDeCartaDeCorrecaoDeNFe() => null;
            public void ConsultaEventos(NotaFiscalDeSaidaDTO nota) { }
            public bool EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis) => false;
            public Func<ConhecimentoDeTransporteDTO, bool> Conhecimento = c => false;
            public bool EditaConhecimentoDeTransporte(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta) => Conhecimento(conhecimento);
            public List<string> Anexos;
            public new void ConsultaDocumentosVinculados(string titulo, string origem, int idOrigem)
                => Anexos = WebserviceClients.Services.Administracao.ListaDocumentosCompartilhados(Login.SessionId, origem, idOrigem).Select(d => d.Nome).ToList();
            public bool EditaJustificativa(JustificativaDTO justificativa) => false;
        }

        /// <summary>
        /// The herd module's movement editor as its OK does.
        /// </summary>
        class MovimentoDeTeste : MovimentoDeRebanhoView
        {
            public MovimentoDeTeste(MovimentoDeRebanhoDTO movimento) : base(movimento, false) { }
            public bool Ok() => Valida();
        }

        /// <summary>
        /// The notes of the first ten days of December 2026: 2101 (60,000), 2102 (56,000), 2103
        /// (35,000, the other client) and 1 (30,000), then the totals row.
        /// </summary>
        internal static NotasFiscaisDeSaidaViewModel lista(NotasDeTeste view, int mes = 12, int ultimoDia = 10)
        {
            Login.SetPreferencia("FiltroDeNotasFiscaisDeSaida", JsonConvert.SerializeObject(new FiltroDeNotasFiscaisDeSaidaDTO
            {
                Periodo = new BasicPeriodoDTO(new DateTime(2026, mes, 1), new DateTime(2026, mes, ultimoDia))
            }));
            return new NotasFiscaisDeSaidaViewModel(view);
        }

        /// <summary>
        /// The note editor as its "Salvar" does.
        /// </summary>
        internal static bool salva(NotaFiscalDeSaidaDTO nota)
        {
            using (var tela = new NotaFiscalDeSaidaView(nota, false))
                return tela.Salva();
        }

        [Fact]
        public void ListaPeloFiltroComTotaisEExclui()
        {
            var view = new NotasDeTeste();
            var vm = lista(view);
            Assert.Equal(new int?[] { 2101, 2102, 2103, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            Assert.Equal(181000m, vm.Notas.Last().ValorLiquido);
            using (var tela = new NotasFiscaisDeSaidaView())
            {
                tela.Show();
                Assert.Equal(5, ((DataGridView)tela.Controls.Find("grid", true).Single()).RowCount);
                var antes = DateTime.Now.AddSeconds(-1);
                typeof(NotasFiscaisDeSaidaView).GetMethod("miExportarParaExcel_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tela, new object[] { null, EventArgs.Empty });
                Assert.True(new DirectoryInfo(FileWriter.Pasta).GetFiles("*.xlsx").Max(f => f.LastWriteTime) >= antes);
            }

            view.IdsEscolhidos = new List<int> { 1 };
            vm.SelecionaClientes();
            vm.AplicaFiltro();
            Assert.Equal(new int?[] { 2101, 2102, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            Assert.Equal(146000m, vm.Notas.Last().ValorLiquido);

            vm.IndicesDasNotasSelecionadas = new[] { 1 };
            vm.ExcluiNota();
            Assert.Null(view.Mensagem);
            Assert.Equal(new int?[] { 2101, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            vm.Atualiza();
            Assert.Equal(new int?[] { 2101, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            Assert.Equal(90000m, vm.Notas.Last().ValorLiquido);
        }

        /// <summary>
        /// Sorting by a column or searching keeps the totals row last, whatever it sums.
        /// </summary>
        [Fact]
        public void OrdenaEPesquisaComALinhaDeTotaisPorUltimo()
        {
            var vm = lista(new NotasDeTeste());
            vm.OrdenaNotas("NumeroNotaFiscal");
            Assert.Equal(new int?[] { 2103, 2102, 2101, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            vm.OrdenaNotas("ValorLiquido");
            Assert.Equal(new int?[] { 2101, 2102, 2103, 1, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            Assert.Equal(181000m, vm.Notas.Last().ValorLiquido);
            vm.TextoParaBusca = "2102";
            Assert.Equal(new int?[] { 2102, null }, vm.Notas.Select(n => n.NumeroNotaFiscal));
            Assert.Equal(vm.Notas[0].ValorLiquido, vm.Notas.Last().ValorLiquido);
        }

        /// <summary>
        /// Note 9101 altered and copied through the editor (the copy's item takes the taxes of the
        /// nature), then consulted and its log shown.
        /// </summary>
        [Fact]
        public void AlteraCopiaEConsultaPeloEditor()
        {
            var view = new NotasDeTeste { Nota = salva };
            var vm = lista(view);
            vm.IndicesDasNotasSelecionadas = new[] { 0 };
            vm.AlteraNota();
            Assert.Null(view.Mensagem);
            var alterada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101);
            Assert.NotNull(alterada.TimeStamp);
            Assert.Equal(60000m, alterada.ValorLiquido);

            vm.CopiaNota();
            Assert.Null(view.Mensagem);
            Assert.Equal(6, vm.Notas.Count);
            Assert.Equal(60000m, vm.Notas[4].ValorLiquido);
            Assert.Equal(241000m, vm.Notas.Last().ValorLiquido);
            var item = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", vm.Notas[4].Id).Itens.Single();
            Assert.Equal(new[] { 60000m, 7200m, 990m, 4560m }, new[] { item.ValorBcIcms, item.ValorIcms, item.ValorPis, item.ValorCofins });

            vm.IndicesDasNotasSelecionadas = new[] { 0 };
            vm.ConsultaNota();
            Assert.True(view.Consulta);
            vm.ConsultaHistoricoDaNota();
            Assert.Equal("NOTAS FISCAIS DE SAÍDA 9101", view.Historico);
        }

        /// <summary>
        /// Note 9001 (November 2026) is in an invoice: the server refuses its deletion and the
        /// list keeps it.
        /// </summary>
        [Fact]
        public void ExclusaoDeNotaFaturadaERecusada()
        {
            var view = new NotasDeTeste();
            var vm = lista(view, 11, 30);
            vm.IndicesDasNotasSelecionadas = new[] { 0 };
            vm.ExcluiNota();
            Assert.Equal("A nota pertence a uma fatura; exclua a fatura antes.", view.Mensagem);
            Assert.Equal(9001, vm.Notas[0].Id);
            Assert.Equal(3, vm.Notas.Count);
        }

        /// <summary>
        /// The item editor's dialogs: every one cancels.
        /// </summary>
        internal class ItemDeTeste : ViewDeTeste, IItemDeNotaFiscalDeSaidaView
        {
            public bool ApresentaUnidadeDeMedida(UnidadeDeMedidaDTO unidade) => false;
            public bool ApresentaItemDeEstoque(ItemDeEstoqueDTO item) => false;
            public ClassificacoesDeProdutosDTO.Item SelecionaRomaneio(ClassificacoesDeProdutosDTO classificacoes) => null;
            public bool EditaRomaneio(ClassificacaoDeProdutoDTO classificacao, bool isModoConsulta) => false;
            public DataTransfer.Proxy.LavouraProxy SelecionaLavoura(List<DataTransfer.Proxy.LavouraProxy> lavouras) => null;
            public LoteDeEstoqueDTO SelecionaLoteDeEstoque(ItemDeEstoqueDTO itemDeEstoque) => null;
            public Func<IpiDTO, bool> Ipi = i => false;
            public Func<IbsCbsIsDTO.IsDTO, bool> IS = i => false;
            public bool EditaIpi(IpiDTO ipi, bool isModoConsulta) => Ipi(ipi);
            public bool EditaIbsCbs(IbsCbsIsDTO.IbsCbsDTO imposto, GRIbsCbs.CalculadoraIbsCbs.ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta) => false;
            public bool EditaIS(IbsCbsIsDTO.IsDTO imposto) => IS(imposto);
        }

        /// <summary>
        /// A new note's starting item is edited in the item editor (100 bags at 150.00, ICMS 00 at 12%), then
        /// the note editor saves it: the server keeps the item's
        /// values and totals the note from it; the credit account stays the next note's default.
        /// </summary>
        [Fact]
        public void IncluiNotaComUmItem()
        {
            var itemView = new ItemDeTeste();
            var incluida = new NotaFiscalDeSaidaDTO();
            var view = new NotasDeTeste
            {
                Nota = nota =>
                {
                    incluida = nota;
                    nota.IdCliente = 1;
                    nota.NaturezaDeOperacao = CacheLocal.NaturezasDeOperacoes.First();
                    var item = nota.Itens.Single();
                    var vm = new ItemDeNotaFiscalDeSaidaViewModel(itemView, item, nota, CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual), false);
                    vm.IdItemDeEstoque = 1;
                    vm.Especificacoes = "Soja em grão";
                    vm.IdUnidadeDeMedida = 2;
                    vm.Quantidade = 100;
                    vm.ValorUnitario = 150;
                    vm.CstIcms = "00";
                    vm.AliquotaIcms = 12;
                    vm.IdContaCredito = 5;
                    vm.IdContaDebito = 2;
                    vm.AplicaAlteracoes();
                    return itemView.Fechada == true && salva(nota);
                }
            };
            var notas = lista(view, 12, 31);
            notas.IncluiNota(Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscal);
            Assert.Null(itemView.Mensagem);
            Assert.Null(view.Mensagem);

            var gravada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", incluida.Id);
            var itemSalvo = gravada.Itens.Single();
            Assert.Equal(new[] { 15000m, 15000m, 1800m }, new[] { itemSalvo.ValorTotal, itemSalvo.ValorBcIcms, itemSalvo.ValorIcms });
            Assert.Equal(new[] { 15000m, 15000m }, new[] { gravada.ValorTotalDosProdutos, gravada.ValorLiquido });
            Assert.Equal(5, Login.GetPreferenciaAsInt("ID_CONTA_DE_RECEITA"));
        }

        /// <summary>
        /// On the item (100 bags at 150.00) the IPI at 5% (750.00) and the IS (30.00) enter its net
        /// value and the note's; a withholding at 1.5% edited to 200.00 in its dialog is kept, and
        /// the server stores the totals and the amount receivable from them.
        /// </summary>
        [Fact]
        public void IpiISERetencoesEntramNosTotais()
        {
            var itemView = new ItemDeTeste
            {
                Ipi = ipi => new IpiViewModel(ipi, false) { CstIpi = "50", AliquotaIpi = 5 }.Salva(),
                IS = imposto => new ISViewModel(imposto) { IdCst = 1, ValorBcIs = 1500, AliquotaIs = 2, ValorIs = 30 }.Salva()
            };
            var incluida = new NotaFiscalDeSaidaDTO();
            var view = new NotasDeTeste
            {
                Nota = nota =>
                {
                    incluida = nota;
                    nota.IdCliente = 1;
                    nota.NaturezaDeOperacao = CacheLocal.NaturezasDeOperacoes.First();
                    var item = nota.Itens.Single();
                    var vm = new ItemDeNotaFiscalDeSaidaViewModel(itemView, item, nota, CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual), false);
                    vm.IdItemDeEstoque = 1;
                    vm.IdUnidadeDeMedida = 2;
                    vm.Quantidade = 100;
                    vm.ValorUnitario = 150;
                    vm.AlteraIpi();
                    item.IbsCbsIs = item.IbsCbsIs ?? new IbsCbsIsDTO();
                    vm.LancaIs();
                    Assert.Equal(15780m, vm.ValorLiquido);

                    nota.Retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO> { new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = "Funrural" } };
                    var retencoes = new RetencoesEmNotaFiscalDeSaidaViewModel(new ViewDeTeste(), nota.Retencoes, 15780m, false);
                    retencoes.Retencoes[0].Percentagem = 1.5m;
                    retencoes.Retencoes[0].Valor = 200m;
                    return salva(nota);
                }
            };
            lista(view, 12, 31).IncluiNota(Constants.VO.TipoDeNotaFiscalDeSaidaVO.NotaFiscal);
            Assert.Null(itemView.Mensagem);
            Assert.Null(view.Mensagem);

            var gravada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", incluida.Id);
            Assert.Equal(new[] { 750m, 30m, 15780m }, new[] { gravada.Itens.Single().ValorIpi, gravada.Itens.Single().IbsCbsIs.Is.ValorIs.Value, gravada.Itens.Single().ValorLiquido });
            Assert.Equal(new[] { 15000m, 15780m, 200m, 15580m }, new[] { gravada.ValorTotalDosProdutos, gravada.ValorLiquido, gravada.ValorTotalDasRetencoes, gravada.ValorTotalParaRecebimento });
        }

        /// <summary>
        /// On note 2101's item (60,000.00): the ICMS at 12% deferred by half after CST 51 is
        /// 3,600.00; the IPI at 5%, proposed again once a freight of 1,000.00 is added, is 3,050.00.
        /// </summary>
        [Fact]
        public void IcmsDiferidoEIpiComFreteRecalculadosNoItem()
        {
            var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101);
            var itemView = new ItemDeTeste { Ipi = ipi => new IpiViewModel(ipi, false) { CstIpi = "50", AliquotaIpi = 5 }.Salva() };
            var vm = new ItemDeNotaFiscalDeSaidaViewModel(itemView, nota.Itens[0], nota, CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual), false);
            vm.CstIcms = "51";
            vm.AliquotaIcms = 12;
            vm.PercDiferimentoIcms = 50;
            Assert.Equal(3600m, vm.ValorIcms);

            vm.AlteraIpi();
            vm.ValorFrete = 1000;
            itemView.Ipi = ipi => new IpiViewModel(ipi, false).Salva();
            vm.AlteraIpi();
            Assert.Null(itemView.Mensagem);
            Assert.Equal(3050m, vm.ValorIpi);
        }

        /// <summary>
        /// The agricultural data edited in their dialog (a pesticide prescription) are saved with
        /// the note and read back.
        /// </summary>
        [Fact]
        public void DadosAgropecuariosSalvosComANota()
        {
            var nota = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101);
            nota.DadosAgropecuarios = new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO { Tipo = "Defensivos" };
            var vm = new DadosAgropecuariosNFeViewModel(nota.DadosAgropecuarios, false);
            vm.Defensivos[0].NumeroDoReceituario = "123";
            vm.Defensivos[0].CpfDoResponsavel = "52998224725";
            Assert.True(vm.Salva());
            Assert.True(salva(nota));

            var gravados = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", 9101).DadosAgropecuarios;
            Assert.Equal("Defensivos", gravados.Tipo);
            Assert.Equal(new[] { "123", "52998224725" }, new[] { gravados.Defensivos.Single().NumeroDoReceituario, gravados.Defensivos.Single().CpfDoResponsavel });
        }

        /// <summary>
        /// The item's bases and taxes by its situations: 1,000.00 less a 100.00 discount, ICMS at
        /// 12% reduced by 20% (CST 20), half deferred (51), none when exempt (40), substitution
        /// at 17% less the own ICMS (10), and PIS/COFINS only where the situation taxes them.
        /// </summary>
        [Fact]
        public void BasesEImpostosDoItemPelasSituacoes()
        {
            NotaFiscalDeSaidaDTO.ItemDTO calcula(string cstIcms, Action<NotaFiscalDeSaidaDTO.ItemDTO> ajusta = null)
            {
                var item = new NotaFiscalDeSaidaDTO.ItemDTO { Quantidade = 10, ValorUnitario = 100, ValorDesconto = 100, CstIcms = cstIcms, AliquotaIcms = 12, CstPis = "01", AliquotaPis = 1.65m, CstCofins = "06", AliquotaCofins = 7.6m };
                ajusta?.Invoke(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.Calcula(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(item);
                GRBase.BusinessRules.ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(item);
                return item;
            }

            var reduzida = calcula("20", i => i.PercReducaoBcIcms = 20);
            Assert.Equal(new[] { 1000m, 900m, 720m, 86.40m, 900m, 14.85m, 0m, 0m }, new[] { reduzida.ValorTotal, reduzida.ValorLiquido, reduzida.ValorBcIcms, reduzida.ValorIcms, reduzida.ValorBcPis, reduzida.ValorPis, reduzida.ValorBcCofins, reduzida.ValorCofins });
            Assert.Equal(54m, calcula("51", i => i.PercDiferimentoIcms = 50).ValorIcms);
            var isenta = calcula("40");
            Assert.Equal(new[] { 0m, 0m }, new[] { isenta.ValorBcIcms, isenta.ValorIcms });
            var st = calcula("10", i => i.AliquotaIcmsSt = 17);
            Assert.Equal(new[] { 900m, 153m - 108m }, new[] { st.ValorBcIcmsSt, st.ValorIcmsSt });
            Assert.Equal(0m, calcula("00").ValorBcIcmsSt);
        }

        /// <summary>
        /// A freight is launched on note 2101 (30,000 kg at 100.00 a tonne, as the transport
        /// document's editor saves it): the row shows it, it is among the sale freights, its
        /// accounting entry balances; then it is deleted.
        /// </summary>
        [Fact]
        public void LancaContabilizaEExcluiFreteDaNota()
        {
            var view = new NotasDeTeste
            {
                Conhecimento = c =>
                {
                    c.IdTransportadora = 9201;
                    c.NumeroDoConhecimento = "4001";
                    c.ValorPorTonelada = 100;
                    c.IdContaContabil = 9101;
                    return new FretesDeVendasTests.ConhecimentoDeTeste(c).Ok();
                }
            };
            var vm = lista(view);
            vm.LancaConhecimentoDeTransporte(new[] { 0 });
            Assert.Null(view.Mensagem);
            Assert.Equal(3000m, vm.Notas[0].Nota.ValorTotalLiquidoDoFrete);
            var id = vm.Notas[0].Nota.IdConhecimentoDeTransporte.Value;
            Assert.Contains(RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", true, false).Itens, f => f.Id == id && f.PesoLiquido == 30000m);

            vm.ConsultaLancamentoContabilDoFrete(new[] { 0 });
            Assert.Null(view.Mensagem);
            Assert.Equal(3000m, view.Lancamento.Partidas.Sum(p => p.ValorDebito));
            Assert.Equal(3000m, view.Lancamento.Partidas.Sum(p => p.ValorCredito));

            vm.ExcluiConhecimentoDeTransporte(new[] { 0 });
            Assert.Null(view.Mensagem);
            Assert.Null(vm.Notas[0].Nota.IdConhecimentoDeTransporte);
            Assert.DoesNotContain(RestClient.Get<FretesDeVendasDTO>("VendasAPI/FretesDeVendas", true, true).Itens, f => f.Id == id);
        }

        /// <summary>
        /// A file attached to note 2101 is listed from its row; the totals row is refused.
        /// </summary>
        [Fact]
        public void AnexosDaNotaSemALinhaDeTotais()
        {
            var view = new NotasDeTeste();
            var vm = lista(view);
            var arquivo = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "romaneio-2101.txt");
            System.IO.File.WriteAllText(arquivo, "romaneio");
            GRBase.servicos.ImportadorDeDocumentosCompartilhados.Envia("NF 2101", "Nota Fiscal de Saída", vm.Notas[0].Id.Value, arquivo);

            vm.ConsultaAnexos(new[] { 0 });
            Assert.Equal(new[] { "romaneio-2101.txt" }, view.Anexos);

            view.Anexos = null;
            vm.ConsultaAnexos(new[] { vm.Notas.LastIndex });
            Assert.Equal("Selecione um registro válido.", view.Mensagem);
            Assert.Null(view.Anexos);
            view.Mensagem = null;
            vm.AnexaArquivos(new[] { vm.Notas.LastIndex });
            Assert.Equal("Selecione um registro válido.", view.Mensagem);
        }

        /// <summary>
        /// Note 2101 (out on 1 December 2026): of the herd's movements only the unlinked outbound
        /// one within 120 days is offered; once linked it opens from the note, and it is unlinked.
        /// </summary>
        [Fact]
        public void VinculaAbreEDesvinculaMovimentoDeRebanho()
        {
            var view = new NotasDeTeste();
            var vm = lista(view);
            vm.VinculaMovimentoDeRebanho(new[] { 0 });
            Assert.Null(view.Mensagem);
            Assert.Equal(new int?[] { 9601 }, view.Movimentos.Select(m => m.IdMovimento));

            vm.AlteraMovimentoDeRebanho(new[] { 0 });
            Assert.Equal("GTA 1201", view.Movimento.NumeroDocumento);

            view.Movimentos = null;
            vm.DesvinculaMovimentoDeRebanho(new[] { 0 });
            Assert.Equal(new int?[] { 9601 }, view.Movimentos.Select(m => m.IdMovimento));
            Assert.Empty(WebserviceClients.Services.PecuariaService.ListaMovimentosDeRebanhoVinculadosANotaDeSaida(Login.SessionId, 9101));
            vm.AlteraMovimentoDeRebanho(new[] { 0 });
            Assert.Equal("Não há movimentos vinculados a essa nota!", view.Mensagem);
        }

        /// <summary>
        /// A new movement made from note 2101 starts with the note's number; the herd module's
        /// editor saves it as the note's outbound movement on its exit date, and it opens from the
        /// note.
        /// </summary>
        [Fact]
        public void MovimentoDeRebanhoNovoSalvoEAbertoPelaNota()
        {
            var view = new NotasDeTeste { EdicaoDeMovimento = m => new MovimentoDeTeste(m).Ok() };
            var vm = lista(view);
            vm.IncluiMovimentoDeRebanho(new[] { 0 });
            Assert.Null(view.Mensagem);
            var novo = Assert.Single(WebserviceClients.Services.PecuariaService.ListaMovimentosDeRebanhoVinculadosANotaDeSaida(Login.SessionId, 9101));
            Assert.Equal(new object[] { view.Movimento.Id, new DateTime(2026, 12, 1) }, new object[] { novo.IdMovimento, novo.Data });

            view.Movimento = null;
            vm.AlteraMovimentoDeRebanho(new[] { 0 });
            Assert.Equal(new[] { "2101", "Kg" }, new[] { view.Movimento.NumeroDocumento, view.Movimento.UnidadeDoPreco });
        }

        /// <summary>
        /// Note 9002's revenue entry (two items): the client debited with what the items credit to
        /// revenue; its nature (cattle sale) moves no stock, so its write-off is not found. Note
        /// 9001's write-off: 1,000 bags of soy at the average cost of 84.50.
        /// </summary>
        [Fact]
        public void LancamentoContabilDaReceitaDaNota()
        {
            var view = new NotasDeTeste();
            var vm = lista(view, 11, 30);
            vm.IndicesDasNotasSelecionadas = new[] { vm.Notas.ToList().FindIndex(n => n.Id == 9002) };
            vm.ConsultaLancamentoContabilDaNota("Nota Fiscal de Saída");
            Assert.Null(view.Mensagem);
            Assert.Equal(3, view.Lancamento.Partidas.Count);
            Assert.Equal(view.Lancamento.Partidas.Sum(p => p.ValorCredito), view.Lancamento.Partidas.Sum(p => p.ValorDebito));
            Assert.Equal(vm.Notas.Single(n => n.Id == 9002).ValorLiquido, view.Lancamento.Valor);

            vm.ConsultaLancamentoContabilDaNota("Baixa de Estoque NF Saída");
            Assert.Equal("Lançamento não encontrado!", view.Mensagem);

            vm.IndicesDasNotasSelecionadas = new[] { vm.Notas.ToList().FindIndex(n => n.Id == 9001) };
            vm.ConsultaLancamentoContabilDaNota("Baixa de Estoque NF Saída");
            Assert.Equal(new[] { 84500m, 84500m, 84500m }, new[] { view.Lancamento.Valor, view.Lancamento.Partidas.Sum(p => p.ValorDebito), view.Lancamento.Partidas.Sum(p => p.ValorCredito) });
        }

        /// <summary>
        /// Note 9001's direct shipment is one of the entries the server keeps: its stock taken from
        /// the third party's warehouse. Note 9002 has none.
        /// </summary>
        [Fact]
        public void LancamentoContabilDoEmbarqueDireto()
        {
            var view = new NotasDeTeste();
            var vm = lista(view, 11, 30);
            vm.IndicesDasNotasSelecionadas = new[] { vm.Notas.ToList().FindIndex(n => n.Id == 9001) };
            vm.ConsultaLancamentoContabilDaNota("Embarque Direto NF Saída");
            Assert.Null(view.Mensagem);
            Assert.Equal(new[] { 84500m, 84500m }, new[] { view.Lancamento.Partidas.Sum(p => p.ValorDebito), view.Lancamento.Partidas.Sum(p => p.ValorCredito) });

            vm.IndicesDasNotasSelecionadas = new[] { vm.Notas.ToList().FindIndex(n => n.Id == 9002) };
            vm.ConsultaLancamentoContabilDaNota("Embarque Direto NF Saída");
            Assert.Equal("Lançamento não encontrado!", view.Mensagem);
        }

        /// <summary>
        /// Note 9001's averbação has come without its XML: the user is told; a row without
        /// averbação does nothing.
        /// </summary>
        [Fact]
        public void AverbacaoSemXml()
        {
            var view = new NotasDeTeste();
            var vm = lista(view, 11, 30);
            vm.VisualizaAverbacao(vm.Notas.ToList().FindIndex(n => n.Id == 9002));
            Assert.Null(view.Mensagem);
            vm.VisualizaAverbacao(vm.Notas.ToList().FindIndex(n => n.Id == 9001));
            Assert.Equal("Não há um arquivo xml disponível para este evento!", view.Mensagem);
        }

        /// <summary>
        /// Note 9001 was weighed at destination (60,000 kg out, 58,800 kg in): once its freight is
        /// deleted, the new transport document is proposed on the destination's weights with the
        /// shortfall beyond the tolerance as its discount base.
        /// </summary>
        [Fact]
        public void FretePropostoPeloTicketDeDestino()
        {
            ConhecimentoDeTransporteDTO proposto = null;
            var view = new NotasDeTeste { Conhecimento = c => { proposto = c; return false; } };
            var vm = lista(view, 11, 30);
            var indice = vm.Notas.ToList().FindIndex(n => n.Id == 9001);
            vm.ExcluiConhecimentoDeTransporte(new[] { indice });
            vm.LancaConhecimentoDeTransporte(new[] { indice });
            Assert.Null(view.Mensagem);
            Assert.Equal("TICKET_DE_DESTINO", proposto.TipoDeSincronizacaoDePesos);
            Assert.Equal(new[] { 58800m, 1200m }, new[] { proposto.PesoLiquido, proposto.PesoBaseDesconto });
            Assert.Equal(9001, proposto.IdOrigem);
            Assert.Null(vm.Notas[indice].Nota.IdConhecimentoDeTransporte);

            Assert.Equal(600m, GRCompras.BusinessRules.FreteCalculator.CalculaPesoBaseDesconto(60000, 58800, 1));
            Assert.Equal(0m, GRCompras.BusinessRules.FreteCalculator.CalculaPesoBaseDesconto(60000, 59700, 1));
        }
    }
}
