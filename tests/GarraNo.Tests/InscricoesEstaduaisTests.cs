/*
 * Covers the state registration list and its editor against the test server. ListaDeTeste plays
 * the list's view: when the list view model asks for an edit, it builds the editor's view model on
 * the same DTO and lets the test's Edicao action fill it. It then calls Salva and reports success
 * only if the editor view was closed. Other tests drive the editor directly, read the messages and
 * closing state left in a ViewDeTeste, and check through Vendas what the server stored.
 */
using System;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// Runs in the shared "Servidor" collection one test at a time, each test on a fresh server
    /// disposed at the end.
    /// </summary>
    [Collection("Servidor")]
    public class InscricoesEstaduaisTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The list's editor: runs the editor's view model on the DTO, as InscricaoEstadualView does.
        /// </summary>
        class ListaDeTeste : ViewDeTeste, IInscricoesEstaduaisView
        {
            /// <summary>
            /// Set by each test before Inclui or Altera; it runs on the editor's view model before
            /// Salva.
            /// </summary>
            public Action<InscricaoEstadualViewModel> Edicao;

            public bool EditaInscricao(InscricaoEstadualDTO inscricao, bool isModoConsulta)
            {
                var editor = new ViewDeTeste();
                var vm = new InscricaoEstadualViewModel(editor, inscricao, isModoConsulta);
                Edicao(vm);
                vm.Salva();
                // Fechada is nullable, so comparing with true turns null (never closed) into
                // false, which the list reads as not saved.
                return editor.Fechada == true;
            }
        }

        [Fact]
        public void IncluiAlteraEExcluiInscricao()
        {
            var view = new ListaDeTeste();
            var vm = new InscricoesEstaduaisViewModel(view);
            // The server starts with two registrations, the count the tests return to.
            Assert.Equal(2, vm.Inscricoes.Count);

            // SelecionaEndereco takes the address from the chosen company, so the new row shows
            // that company's name and address.
            view.Edicao = e => { e.IdEmpresa = 1; e.Numero = "131999999"; e.Nome = "Retiro"; e.IsEmissaoDeNFeHabilitada = true; e.SelecionaEndereco(); };
            vm.Inclui();
            Assert.Null(view.Mensagem);
            var nova = vm.Inscricoes.Single(i => i.Numero == "131999999");
            Assert.Equal("Fazenda Santa Luzia", nova.NomeDaEmpresa);
            Assert.StartsWith("Rodovia BR-163", nova.Endereco);

            // Only the name changes on edit, and both the server's copy and the refreshed list
            // carry it.
            view.Edicao = e => e.Nome = "Retiro Novo";
            vm.Altera(vm.Inscricoes.IndexOf(nova));
            Assert.Equal("Retiro Novo", Vendas.ConsultaInscricaoEstadual(null, nova.Id).Nome);
            Assert.Equal("Retiro Novo", vm.Inscricoes.Single(i => i.Id == nova.Id).Nome);

            // After the exclusion and a refresh, the list is back to the two starting
            // registrations.
            vm.Exclui(vm.Inscricoes.IndexOf(nova));
            vm.Atualiza();
            Assert.Equal(2, vm.Inscricoes.Count);
            Assert.DoesNotContain(vm.Inscricoes, i => i.Id == nova.Id);
        }

        [Fact]
        public void EditorSemCamposObrigatoriosMostraTodosOsErrosENaoSalva()
        {
            var editor = new ViewDeTeste();
            // NF-e issuing is on and a series and mode are set, but company, number, name, address
            // and MDF-e environment are not. Salva lists every problem in one message, keeps the
            // editor open and stores nothing.
            var inscricao = new InscricaoEstadualDTO { Ativa = true, IsEmissaoDeNFeHabilitada = true, SerieMDFe = "1", ModoDeProcessamentoNFe = "Não se aplica" };
            new InscricaoEstadualViewModel(editor, inscricao, false).Salva();

            foreach (var erro in new[] { "Empresa/produtor não informado!", "Número da inscrição não informado!", "Propriedade não informada!",
                                         "Endereço não informado!", "Ambiente MDFe não informado!", "Modo de processamento incompatível com NFe!" })
                Assert.Contains(erro, editor.Mensagem);
            Assert.Null(editor.Fechada);
            Assert.Equal(2, Vendas.ListaInscricoesEstaduais(null).Count);
        }

        [Fact]
        public void NotaNaoEletronicaExigeModoNaoSeAplica()
        {
            var editor = new ViewDeTeste();
            // NF-e issuing is off here, so any processing mode other than "Não se aplica" is
            // refused. With that mode set, the editor closes and the DTO gets the id assigned by
            // the server.
            var inscricao = new InscricaoEstadualDTO { IdEmpresa = 2, Numero = "1", Nome = "P", ModoDeProcessamentoNFe = "Assíncrono" };
            new InscricaoEstadualViewModel(editor, inscricao, false).Salva();
            Assert.Equal("Modo de processamento incompatível com notas fiscais não eletrônicas!", editor.Mensagem.Trim());

            var vm = new InscricaoEstadualViewModel(editor, inscricao, false) { ModoDeProcessamentoNFe = "Não se aplica" };
            vm.Salva();
            Assert.True(editor.Fechada);
            Assert.NotEqual(0, inscricao.Id);
        }

        [Fact]
        public void LigarNFePreencheAmbienteEModoEDesligarLimpa()
        {
            // Turning NF-e issuing on fills environment and mode with defaults; turning it off
            // clears both.
            var vm = new InscricaoEstadualViewModel(new ViewDeTeste(), new InscricaoEstadualDTO(), false) { IsEmissaoDeNFeHabilitada = true };
            Assert.Equal("Produção", vm.AmbienteNFe);
            Assert.Equal("Normal", vm.ModoNFe);
            vm.IsEmissaoDeNFeHabilitada = false;
            Assert.Null(vm.AmbienteNFe);
            Assert.Null(vm.ModoNFe);
        }

        [Fact]
        public void TrocarEmpresaDescartaEnderecoEContabilistaInativoNaoEhOferecido()
        {
            // Registration 1 is loaded from the server; accountant 2 is left out of the offered
            // list because it is inactive.
            var inscricao = Vendas.ConsultaInscricaoEstadual(null, 1);
            var vm = new InscricaoEstadualViewModel(new ViewDeTeste(), inscricao, false);
            Assert.DoesNotContain(vm.Contabilistas, c => c.Id == 2);
            // Changing company discards the address chosen for the old one and brings the new
            // company's name into the DTO.
            vm.IdEmpresa = 2;
            Assert.Null(vm.DescricaoDoEndereco);
            Assert.Equal("Sítio Boa Vista", inscricao.NomeDaEmpresa);
            // An id outside the offered list brings no accountant name, and unlinking clears the
            // id too.
            vm.IdContabilista = 2;
            Assert.Null(inscricao.NomeDoContabilista);
            vm.DesvinculaContabilista();
            Assert.Null(inscricao.IdContabilista);
        }

        [Fact]
        public void UsuarioSemPermissaoNaoIncluiNemExclui()
        {
            // A second server logged in as the consulting user. Edicao throws, so the editor must
            // never open, and Exclui leaves both registrations without any message.
            using (new ServidorDeTeste("consulta"))
            {
                var view = new ListaDeTeste { Edicao = e => throw new Exception("não deveria editar") };
                var vm = new InscricoesEstaduaisViewModel(view);
                vm.Inclui();
                vm.Exclui(0);
                Assert.Null(view.Mensagem);
                Assert.Equal(2, Vendas.ListaInscricoesEstaduais(null).Count);
            }
        }

        [Fact]
        public void ServidorRecusaVersaoAntigaENumeroRepetido()
        {
            // Two copies of registration 1: once one is saved, saving the older copy is refused as
            // changed by another user.
            var antiga = Vendas.ConsultaInscricaoEstadual(null, 1);
            var atual = Vendas.ConsultaInscricaoEstadual(null, 1);
            Vendas.SalvaInscricaoEstadual(null, atual);
            Assert.Contains("alterado por outro usuário", Assert.ThrowsAny<Exception>(() => Vendas.SalvaInscricaoEstadual(null, antiga)).Message);

            // 131234567 is already registration 1's number, so a new registration with it is
            // refused.
            var repetida = new InscricaoEstadualDTO { IdEmpresa = 1, Numero = "131234567", Nome = "Outra" };
            Assert.Contains("já cadastrada", Assert.ThrowsAny<Exception>(() => Vendas.SalvaInscricaoEstadual(null, repetida)).Message);
        }
    }
}
