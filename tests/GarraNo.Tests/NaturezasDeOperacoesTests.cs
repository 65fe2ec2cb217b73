/*
 * Tests for the list and the editor of operation natures, run against a test server that is
 * created for each test and disposed after it. EditorDeTeste answers the editor's account, group
 * and product pickers. ListaDeTeste runs each edit through a real NaturezaDeOperacaoViewModel,
 * calling the test's Edicao action before saving. The tests check results by reading them back
 * from the server through RestClient, not only from the view models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Rest;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one after another, so the tests here never overlap
    /// on the server.
    /// </summary>
    [Collection("Servidor")]
    public class NaturezasDeOperacoesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for every test, so each test gets a fresh server,
        /// which Dispose releases.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The editor's pickers: the first analytic account whose name holds the text asked for,
        /// the first group, the first item of that group.
        /// </summary>
        class EditorDeTeste : INaturezaDeOperacaoView
        {
            /// <summary>
            /// The edit actions change this between picks, so one editor can return different
            /// accounts.
            /// </summary>
            public string Conta = "Clientes";

            /// <summary>
            /// The call fetches the whole account list on every pick, and First throws if no name
            /// contains Conta.
            /// </summary>
            public ContaContabilDTO SelecionaContaContabil()
                => RestClient.Get<List<ContaContabilDTO>>("FinanceiroAPI/ContasContabeis", true).First(c => c.Nome.Contains(Conta));

            /// <summary>
            /// Only the first group counts here: the pick is the first item of that group, which
            /// the test expects to be "Milho em grão".
            /// </summary>
            public ItemDeEstoqueDTO SelecionaProduto(List<GrupoDeEstoqueDTO> grupos, List<ItemDeEstoqueDTO> itens)
                => itens.First(i => i.IdGrupo == grupos.First().Id);

            public GrupoDeEstoqueDTO SelecionaGrupoDeEstoque(List<GrupoDeEstoqueDTO> grupos) => grupos.First();
        }

        /// <summary>
        /// The list's editor: runs the editor's view model on the DTO, as NaturezaDeOperacaoView
        /// does, saving unless it is in consulta mode.
        /// </summary>
        class ListaDeTeste : ViewDeTeste, INaturezasDeOperacoesView
        {
            /// <summary>
            /// This must be set before any edit, because a null action throws on the call below.
            /// </summary>
            public Action<NaturezaDeOperacaoViewModel, EditorDeTeste> Edicao;

            public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
            {
                var editor = new EditorDeTeste();
                var vm = new NaturezaDeOperacaoViewModel(editor, natureza, isModoConsulta);
                Edicao(vm, editor);
                // Because of the short-circuit, consulta mode never calls Salva and returns false,
                // so the list treats the edit as not done.
                return !isModoConsulta && vm.Salva();
            }
        }

        [Fact]
        public void IncluiAlteraConsultaEExcluiNatureza()
        {
            var view = new ListaDeTeste();
            var vm = new NaturezasDeOperacoesViewModel(view);
            // These three names are the seeded natures the later counts of 3 and 4 rely on.
            Assert.Equal(new[] { "Remessa para armazém geral", "Venda de mercadoria (antiga)", "Venda de produção" }, vm.Naturezas.Select(n => n.Nome));

            // Setting Conta to "Receita" between the two account picks makes the debit account the
            // one matching "Clientes" and the credit account the one matching "Receita".
            view.Edicao = (e, picker) =>
            {
                e.Nome = "Venda interestadual";
                e.Descricao = "Venda de produção para fora do estado";
                e.Cfop = 6101;
                e.CstIcms = "00";
                e.AliquotaIcms = 12;
                e.CstPis = "01";
                e.CstCofins = "01";
                e.CstIpi = "53";
                e.AdicionaIbsCbs();
                // AdicionaIbsCbs creates the row at index 0. The situation is set before the class
                // because the classes offered depend on it; class 1 is saved as code "000001".
                e.QuadroDeIbsCbs[0].IdSituacaoTributaria = 1;
                e.QuadroDeIbsCbs[0].IdClasseTributaria = 1;
                e.IsContabilizavel = true;
                e.AdicionaRegraDeContabilizacao();
                var regra = e.RegrasDeContabilizacao[0];
                e.SelecionaProduto(regra);
                e.SelecionaContaDebitoDoValorDaOperacao(regra);
                picker.Conta = "Receita";
                e.SelecionaContaCreditoDoValorDaOperacao(regra);
            };
            // Inclui opens the edit through ListaDeTeste; a null Mensagem means the view was shown
            // no error.
            vm.Inclui();
            Assert.Null(view.Mensagem);
            var nova = vm.Naturezas.Single(n => n.Nome == "Venda interestadual");
            // The nature is read back from the server to prove it was saved, not just listed.
            var salva = RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", nova.Id);
            Assert.Equal(6101, salva.Cfop);
            Assert.Equal("000001", salva.ParametrosIbsCbs.Single().ClasseTributaria.Codigo);
            var regraSalva = salva.RegrasDeContabilizacao.Single();
            Assert.Equal(("Milho em grão", "Clientes", "Receita de venda de produção"),
                         (regraSalva.Produto.Nome, regraSalva.ContaDebitoDoValorDaOperacao.Nome, regraSalva.ContaCreditoDoValorDaOperacao.Nome));

            view.Edicao = (e, picker) => e.Cfop = 5101;
            // Altera and Consulta take the nature's index in the current list.
            vm.Altera(vm.Naturezas.IndexOf(nova));
            Assert.Equal(5101, RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", nova.Id).Cfop);
            Assert.Equal(5101, vm.Naturezas.Single(n => n.Id == nova.Id).Cfop);

            // What the read-only editor touches never reaches the listed record.
            view.Edicao = (e, picker) => { Assert.True(e.IsModoConsulta); Assert.Equal("FECHAR", e.RotuloDoBotaoCancelar); e.Nome = "Outro"; };
            // The editor returns false without saving in consulta mode, so the name typed inside
            // the action is lost.
            vm.Consulta(vm.Naturezas.IndexOf(nova));
            Assert.Equal("Venda interestadual", nova.Nome);

            // The search filters the list to one match; clearing it brings back all 4, the three
            // seeded plus the new one.
            vm.TextoParaBusca = "interestadual";
            Assert.Equal(nova, vm.Naturezas.Single());
            vm.TextoParaBusca = "";
            Assert.Equal(4, vm.Naturezas.Count);

            vm.Exclui(vm.Naturezas.IndexOf(nova));
            // The list is reloaded from the server, so a count of 3 shows that the deletion was
            // saved.
            vm.Atualiza();
            Assert.Equal(3, vm.Naturezas.Count);
        }

        [Fact]
        public void EditorRecusaNomeEmBrancoEAliquotasForaDosLimites()
        {
            var natureza = new NaturezaDeOperacaoDTO { IdTipo = 1 };
            // Properties set in the initializer run after the constructor, so each setter is
            // validated as if typed. The name of spaces counts as blank; 50.01 breaks the 50%
            // limit; -1 breaks the 0% floor; 100 for the reduction is accepted.
            var vm = new NaturezaDeOperacaoViewModel(new EditorDeTeste(), natureza, false)
            {
                Nome = "   ", Descricao = "Venda", AliquotaIcms = 50.01m, PercReducaoBcIcms = 100, AliquotaPis = -1
            };
            Assert.False(vm.Salva());
            Assert.Equal(new[] { "Informação obrigatória" }, vm.GetErrors(nameof(vm.Nome)));
            Assert.Equal(new[] { "Máximo 50%" }, vm.GetErrors(nameof(vm.AliquotaIcms)));
            Assert.Equal(new[] { "Mínimo 0%" }, vm.GetErrors(nameof(vm.AliquotaPis)));
            Assert.Null(vm.GetErrors(nameof(vm.PercReducaoBcIcms)));
            // An Id of 0 shows that the failed save sent nothing.
            Assert.Equal(0, natureza.Id);

            vm.Nome = "Venda";
            vm.AliquotaIcms = 50;
            vm.AliquotaPis = 0;
            Assert.True(vm.Salva());
            // A successful save writes the new Id into the same DTO.
            Assert.NotEqual(0, natureza.Id);
        }

        [Fact]
        public void DesligarContabilizacaoOuTrocarTipoLimpaContasDasRegras()
        {
            var natureza = RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", 1);
            var vm = new NaturezaDeOperacaoViewModel(new EditorDeTeste(), natureza, false);
            // For the seeded nature 1, only the debit stock account is shown.
            Assert.True(vm.IsContaDebitoMovEstoqueVisivel);
            Assert.False(vm.IsContaCreditoMovEstoqueVisivel);

            // An incoming type hides the outgoing stock account, and its value goes with it.
            vm.IdTipo = Constants.VO.TipoDeNaturezaDeOperacaoVO.Entrada.Id;
            Assert.Null(natureza.RegrasDeContabilizacao[0].ContaDebitoMovEstoque);
            Assert.NotNull(natureza.RegrasDeContabilizacao[0].ContaDebitoDoValorDaOperacao);

            // Switching off contabilização clears the rules in both the DTO and the view model.
            // Visibility still reports true, and the test asserts that as it stands.
            vm.IsContabilizavel = false;
            Assert.Empty(natureza.RegrasDeContabilizacao);
            Assert.Empty(vm.RegrasDeContabilizacao);
            Assert.True(vm.IsRegrasDeContabilizacaoVisiveis);
        }

        [Fact]
        public void QuadroDeIbsCbsFiltraClassesPelaSituacaoELimpaOParRegular()
        {
            var natureza = new NaturezaDeOperacaoDTO();
            var vm = new NaturezaDeOperacaoViewModel(new EditorDeTeste(), natureza, false);
            vm.AdicionaIbsCbs();
            var linha = vm.QuadroDeIbsCbs.Single();
            // Four situations are offered, and no class is offered until a situation is chosen.
            Assert.Equal(new[] { "000", "200", "410", "550" }, linha.SituacoesTributarias.Select(s => s.Situacao.Cst));
            Assert.Empty(linha.ClassesTributarias);

            // Situation 4 (CST 550) leaves exactly one class, 550002. Picking class 4 then enables
            // the regular situation pair.
            linha.IdSituacaoTributaria = 4;
            Assert.Equal("550002", linha.ClassesTributarias.Single().Classe.Codigo);
            linha.IdClasseTributaria = 4;
            Assert.True(linha.IsSituacaoTributariaRegularHabilitada);
            linha.IdSituacaoTributariaRegular = 1;
            linha.IdClasseTributariaRegular = 1;
            // The regular pair chosen in the row is written straight into the DTO's parameters.
            Assert.Equal("000001", natureza.ParametrosIbsCbs[0].ClasseTributariaRegular.Codigo);

            // A situation of its own again: the class goes, and a class without regular taxation
            // drops the regular pair.
            linha.IdSituacaoTributaria = 2;
            Assert.Null(natureza.ParametrosIbsCbs[0].ClasseTributaria);
            linha.IdClasseTributaria = 2;
            Assert.False(linha.IsClasseTributariaRegularHabilitada);
            Assert.Null(natureza.ParametrosIbsCbs[0].SituacaoTributariaRegular);
            Assert.Null(natureza.ParametrosIbsCbs[0].ClasseTributariaRegular);

            // Removing the row also removes its parameter from the DTO.
            vm.ExcluiIbsCbs(linha);
            Assert.Empty(natureza.ParametrosIbsCbs);
        }

        /// <summary>
        /// The editor's view model shows its messages through its own ViewServices; the test's
        /// services take their place.
        /// </summary>
        static ServicosDeTeste servicosDe(NaturezaDeOperacaoViewModel vm)
        {
            // Reflection swaps the private viewServices field so that Salva's messages land in
            // servicos. If the field is renamed, GetField returns null and the call throws.
            var servicos = new ServicosDeTeste();
            typeof(NaturezaDeOperacaoViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);
            return servicos;
        }

        [Fact]
        public void RegrasRepetidasSemContasERetencoesIncompletasNaoSeSalvam()
        {
            var natureza = RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", 1);
            var vm = new NaturezaDeOperacaoViewModel(new EditorDeTeste(), natureza, false);
            var servicos = servicosDe(vm);
            // This adds a second, empty rule at index 1, which lacks three accounts; the messages
            // come one per line, and Trim drops the trailing line break.
            vm.AdicionaRegraDeContabilizacao();
            Assert.False(vm.Salva());
            Assert.Equal(new[] { "Conta de débito do valor da operação não informada!", "Conta de crédito do valor da operação não informada!",
                                 "Conta de débito do movimento de estoque não informada!" },
                         servicos.Mensagem.Trim().Split(new[] { Environment.NewLine }, StringSplitOptions.None));

            // Copying the product from rule 0 makes two rules share one product.
            vm.RegrasDeContabilizacao[1].Regra.Produto = natureza.RegrasDeContabilizacao[0].Produto;
            Assert.False(vm.Salva());
            Assert.StartsWith("É permitida apenas uma regra de contabilização para cada produto!", servicos.Mensagem);

            vm.ExcluiRegraDeContabilizacao(vm.RegrasDeContabilizacao[1]);
            vm.AdicionaRetencao();
            vm.Retencoes[1].Percentagem = 2;
            Assert.False(vm.Salva());
            Assert.Equal("Nome da retenção não informado na linha 2!" + Environment.NewLine + "Conta débito da retenção não informada na linha 2!", servicos.Mensagem.Trim());
            // TimeStamp "1" shows that none of the refused saves reached the server.
            Assert.Equal("1", RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", 1).TimeStamp);
        }

        [Fact]
        public void InformacoesAdicionaisPerdemAcentos()
        {
            var natureza = new NaturezaDeOperacaoDTO();
            new NaturezaDeOperacaoViewModel(new EditorDeTeste(), natureza, false) { InformacoesAdicionaisFisco = "Não incidência – art. 3º" };
            // Accents become plain letters and the dash and "º" are dropped. The spaces around the
            // dash remain, which is why "incidencia" is followed by two spaces.
            Assert.Equal("Nao incidencia  art. 3", natureza.InformacoesAdicionaisFisco);
        }

        [Fact]
        public void ServidorRecusaNomeRepetidoCfopDesconhecidoEClasseDeOutraSituacao()
        {
            // Lower case and a trailing space still clash with the seeded "Venda de produção".
            var natureza = new NaturezaDeOperacaoDTO { Nome = "venda de produção " };
            Assert.Contains("Já existe", Assert.ThrowsAny<Exception>(() => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaNaturezaDeOperacao", natureza)).Message);
            natureza.Nome = "Nova";
            natureza.Cfop = 5999;
            Assert.Contains("CFOP 5999 não cadastrado", Assert.ThrowsAny<Exception>(() => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaNaturezaDeOperacao", natureza)).Message);
            // Clearing the CFOP makes the third save fail only on the class, which the server says
            // does not belong to situation 1.
            natureza.Cfop = null;
            natureza.ParametrosIbsCbs.Add(new NaturezaDeOperacaoDTO.ParametroIbsCbsDTO
            {
                SituacaoTributaria = new NaturezaDeOperacaoDTO.SituacaoTributariaDTO { Id = 1 },
                ClasseTributaria = new NaturezaDeOperacaoDTO.ClasseTributariaDTO { Id = 2 }
            });
            Assert.Contains("não pertence", Assert.ThrowsAny<Exception>(() => RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaNaturezaDeOperacao", natureza)).Message);
        }

        [Fact]
        public void UsuarioSemPermissaoNaoIncluiAlteraNemExclui()
        {
            // The inner server runs with the "consulta" profile. Inclui, Altera and Exclui must
            // then do nothing: Edicao would throw if reached, no message is shown, and the server
            // still lists 3 natures.
            using (new ServidorDeTeste("consulta"))
            {
                var view = new ListaDeTeste { Edicao = (e, p) => throw new Exception("não deveria editar") };
                var vm = new NaturezasDeOperacoesViewModel(view);
                vm.Inclui();
                vm.Altera(0);
                vm.Exclui(0);
                Assert.Null(view.Mensagem);
                Assert.Equal(3, RestClient.Get<List<NaturezaDeOperacaoDTO>>("VendasAPI/NaturezasDeOperacoes").Count);
            }
        }
    }
}
