/*
 * Maintains the list of state registrations shown by a view. Atualiza refreshes the company cache,
 * fetches every registration from the sales service into the private inscricoes list, then
 * rebuilds the bindable Inscricoes list with one InscricaoVM wrapper per DTO. Inclui, Altera and
 * Exclui check a Login permission, hand editing or confirmation to the view, change the bindable
 * list in place instead of reloading, and then clear CacheLocal.InscricoesEstaduais. The four row
 * actions show other exceptions through the view, ignore ArgumentOutOfRangeException from a bad
 * row index, and always reset the cursor.
 */
using GarraNo.Interfaces;
using Infra.Type;
using GRBase.viewModel;
using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients;
using System.Linq;
using Facilities.classes;
using Facilities.Caches;

namespace GarraNo.ViewModels
{
    public class InscricoesEstaduaisViewModel : VmBase
    {
        readonly IInscricoesEstaduaisView view;

        /// <summary>
        /// Bindable rows shown by the view; the actions below address rows by their index in this
        /// list.
        /// </summary>
        public ExtendedBindingList<InscricaoVM> Inscricoes { get; } = new ExtendedBindingList<InscricaoVM>();
        /// <summary>
        /// Raw result of the last successful fetch, read only by carregaInscricoes; if a fetch
        /// fails, the list held before (null before the first success) is what gets loaded.
        /// </summary>
        List<InscricaoEstadualDTO> inscricoes;

        /// <summary>
        /// Each flag calls Login.PodeAcessar on every read rather than caching the answer.
        /// </summary>
        public bool IsInclusaoPermitida { get => Login.PodeAcessar(532); }
        public bool IsAlteracaoPermitida { get => Login.PodeAcessar(533); }
        public bool IsExclusaoPermitida { get => Login.PodeAcessar(534); }

        public InscricoesEstaduaisViewModel(IInscricoesEstaduaisView view)
        {
            this.view = view;
            // Loading starts in the constructor, so the view must already accept cursor and
            // message calls when it creates this object.
            Atualiza();
        }

        public void Inclui()
        {
            try
            {
                if (!IsInclusaoPermitida)
                    return;

                // A new registration starts active, with a non-null empty address and the
                // processing mode "Assíncrono", so the edit form has defaults to show.
                var inscricao = new InscricaoEstadualDTO() { Ativa = true, Endereco = new InscricaoEstadualDTO.EnderecoDTO(), ModoDeProcessamentoNFe = "Assíncrono" };
                // No service call is made here; if the view reports success, the DTO is added to
                // the list as the view left it.
                if (!view.EditaInscricao(inscricao, false))
                    return;

                Inscricoes.AddItem(new InscricaoVM(inscricao));
                CacheLocal.InscricoesEstaduais = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
        public void Altera(int indice)
        {
            try
            {
                if (!IsAlteracaoPermitida)
                    return;

                // An index outside the list, such as -1 when no row is selected, throws
                // ArgumentOutOfRangeException, which the catch below ignores without a message.
                var inscricaoVm = Inscricoes[indice];

                view.showWaitCursor();
                // Editing works on a fresh copy from the server, so cancelling the edit leaves the
                // row's DTO untouched.
                var inscricao = WebserviceClients.Services.Vendas.ConsultaInscricaoEstadual(Login.SessionId, inscricaoVm.Id);
                // The cursor is reset before the edit dialog opens so the user does not see the
                // wait cursor while editing.
                view.showDefaultCursor();

                if (!view.EditaInscricao(inscricao, false))
                    return;
                // Copia gets the edited copy and the row's DTO; the row keeps the same
                // InscricaoVM, so ResetBindings below is what makes the view redraw the new
                // values.
                InscricaoEstadualDTO.Copia(inscricao, inscricaoVm.Inscricao);

                Inscricoes.ResetBindings();
                CacheLocal.InscricoesEstaduais = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }
        public void Exclui(int indice)
        {
            try
            {
                if (!IsExclusaoPermitida)
                    return;

                if (!view.Confirma("Confirma a exclusão?"))
                    return;

                var inscricao = Inscricoes[indice].Inscricao;

                view.showWaitCursor();
                // The server delete runs before the row is removed, so a failed call leaves the
                // row and the cache untouched.
                WebserviceClients.Services.Vendas.ExcluiInscricaoEstadual(Login.SessionId, inscricao.Id);
                view.showDefaultCursor();

                Inscricoes.RemoveAt(indice);
                CacheLocal.InscricoesEstaduais = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void Consulta(int indice)
        {
            try
            {
                // Unlike the other actions, Consulta reports an unselected row (-1) with a message
                // instead of ignoring it.
                if (indice < 0)
                    throw new Exception("Nenhuma inscrição selecionada!");

                var inscricao = Inscricoes[indice].Inscricao;
                // Opens the view with true, unlike the false used by Inclui and Altera; the result
                // is ignored and the cache is not cleared.
                view.EditaInscricao(inscricao, true);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void Atualiza()
        {
            try
            {
                view.showWaitCursor();
                // Only the company cache is refreshed, and it happens before the registrations are
                // fetched.
                Cache.Atualiza(new List<CacheBase>() { Cache.EmpresaCache });
                recuperaInscricoes();
                carregaInscricoes();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public void Ordena(string nomeDaPropriedade)
        {
            Inscricoes.Sort(nomeDaPropriedade);
        }

        private void recuperaInscricoes()
        {
            try
            {
                view.showWaitCursor();
                inscricoes = WebserviceClients.Services.Vendas.ListaInscricoesEstaduais(Login.SessionId).ToList();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private void carregaInscricoes()
        {
            try
            {
                // List-change events are off while the list is rebuilt, so the bound view gets one
                // reset at the end instead of one notice per row.
                Inscricoes.RaiseListChangedEvents = false;
                Inscricoes.ClearAll();

                foreach (var inscricao in inscricoes)
                {
                    Inscricoes.AddItem(new InscricaoVM(inscricao));
                }

                Inscricoes.RaiseListChangedEvents = true;
                Inscricoes.ResetBindings();
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        /// <summary>
        /// Read-only display wrapper; boolean fields become text labels such as "Ativa"/"Inativa"
        /// and "Automático"/"Manual".
        /// </summary>
        public class InscricaoVM : VmBase
        {
            public InscricaoEstadualDTO Inscricao { get; }

            public int Id { get => Inscricao.Id; }
            public string Numero { get => Inscricao.Numero; }
            public string NomeDaEmpresa { get => Inscricao.NomeDaEmpresa; }
            public string Nome { get => Inscricao.Nome; }
            public string Situacao { get => Inscricao.Ativa ? "Ativa" : "Inativa"; }
            public string SerieNF { get => Inscricao.SerieNF; }
            public string MetodoNumeracao { get => Inscricao.IsNumeracaoAutomatica ? "Automático" : "Manual"; }
            /// <summary>
            /// Joins address parts with spaces and the state abbreviation after " - ", e.g. "Rua A
            /// 10 Centro Campinas - SP"; a null address yields null.
            /// </summary>
            public string Endereco { get => Inscricao.Endereco == null ? null : Inscricao.Endereco.Logradouro + " " + Inscricao.Endereco.Numero + " " + Inscricao.Endereco.Bairro + " " + Inscricao.Endereco.Municipio.Nome + " - " + Inscricao.Endereco.Municipio.UnidadeDaFederacao.Sigla; }
            public string EmissaoNFeHabilitada { get => Inscricao.IsEmissaoDeNFeHabilitada ? "Sim" : "Não"; }
            public string AmbienteNFe { get => Inscricao.AmbienteNFe; }
            public string ModoNFe { get => Inscricao.ModoNFe; }
            public string ModoDeProcessamentoNFe { get => Inscricao.ModoDeProcessamentoNFe; }
            public string SerieMDFe { get => Inscricao.SerieMDFe; }
            public string MetodoNumeracaoMDFe { get => Inscricao.IsNumeracaoAutomaticaMDFe ? "Automático" : "Manual"; }
            public string AmbienteMDFe { get => Inscricao.AmbienteMDFe; }
            public string PerfilEFD { get => Inscricao.PerfilEFD; }
            public string NomeDoContabilista { get => Inscricao.NomeDoContabilista; }

            public InscricaoVM(InscricaoEstadualDTO inscricao)
            {
                Inscricao = inscricao;
            }
        }
    }
}
