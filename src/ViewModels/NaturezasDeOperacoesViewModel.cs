/*
 * Maintains a bindable list of NaturezaVM rows that wrap NaturezaDeOperacaoDTO objects loaded over
 * REST, and edits them through the INaturezasDeOperacoesView. Include, alter and delete each clear
 * CacheLocal.NaturezasDeOperacoes after a successful change, so other readers reload it. Searching
 * happens whenever TextoParaBusca changes, and loading happens in the constructor through
 * Atualiza. The index-based actions ignore ArgumentOutOfRangeException without any message, and
 * the finally blocks always restore the default cursor.
 */
namespace GarraNo.ViewModels
{
    using System;
    using System.Collections.Generic;

    using System.Runtime.CompilerServices;
    using Facilities.Caches;
    using Facilities.classes;
    using DataTransfer.DTO;
    using GRBase.viewModel;
    using Interfaces;
    using Infra.Type;

    public class NaturezasDeOperacoesViewModel : VmBase
    {
        private readonly INaturezasDeOperacoesView view;
        // ReSharper disable InconsistentNaming
        // ReSharper disable NotAccessedField.Local
        private string textoParaBusca;
        /// <summary>
        /// Holds the raw list from the last fetch, and carregaNaturezas rebuilds the rows from it.
        /// If a fetch fails, the previous list stays in place.
        /// </summary>
        private List<NaturezaDeOperacaoDTO> naturezas;
        // ReSharper restore NotAccessedField.Local
        // ReSharper restore InconsistentNaming
        public ExtendedBindingList<NaturezaVM> Naturezas { get; } = new ExtendedBindingList<NaturezaVM>();

        public bool IsInclusaoPermitida => Login.PodeAcessar(940);

        public bool IsAlteracaoPermitida => Login.PodeAcessar(941);

        public bool IsExclusaoPermitida => Login.PodeAcessar(942);
        /// <summary>
        /// Read from the system-parameter cache on each access.
        /// </summary>
        public bool IsContratoDeVendaVisivel => Cache.ParametroDeSistemaCache.IsVerticalAgricola;

        public string TextoParaBusca
        {
            get { return this.textoParaBusca; }
            set
            {
                // An unchanged search text does not trigger another search or a notification.
                if (string.Equals(this.textoParaBusca, value)) { return; }
                this.textoParaBusca = value;
                this.NotifyThisPropertyChanged();
                this.pesquisaNaturezas();
            }
        }

        public NaturezasDeOperacoesViewModel(INaturezasDeOperacoesView view)
        {
            this.view = view;
            // The constructor calls the view straight away, so the view must be able to show
            // cursors and messages before this returns.
            this.Atualiza();
        }

        public void Inclui()
        {
            try
            {
                if (!this.IsInclusaoPermitida) { return; }

                // A new record starts active, as type Saida, with empty collections, so the editor
                // never receives null lists.
                var natureza = new NaturezaDeOperacaoDTO
                {
                    IsAtiva = true,
                    IdTipo = Constants.VO.TipoDeNaturezaDeOperacaoVO.Saida.Id,
                    Retencoes = new List<NaturezaDeOperacaoDTO.RetencaoDTO>(),
                    RegrasDeContabilizacao = new List<NaturezaDeOperacaoDTO.RegraDeContabilizacaoDTO>(),
                    ParametrosIbsCbs = new List<NaturezaDeOperacaoDTO.ParametroIbsCbsDTO>()
                };

                if (!this.view.EditaNaturezaDeOperacao(natureza, false)) { return; }

                // The new row is appended at the end of the list rather than placed in sorted
                // position.
                this.Naturezas.AddItem(new NaturezaVM(natureza));
                CacheLocal.NaturezasDeOperacoes = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        public void Altera(int indice)
        {
            try
            {
                if (!this.IsAlteracaoPermitida) { return; }

                var nVm = this.Naturezas[indice];
                this.view.showWaitCursor();
                // The full record is fetched by id instead of editing the copy already in the
                // list.
                var natureza = WebserviceClients.Rest.RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", nVm.Id);
                this.view.showDefaultCursor();

                if (!this.view.EditaNaturezaDeOperacao(natureza, false)) { return; }

                // Copia receives the edited DTO and the instance held by the row. NotifyAll then
                // raises change notifications so the bound row redraws.
                NaturezaDeOperacaoDTO.Copia(natureza, nVm.Natureza);
                nVm.NotifyAll();
                CacheLocal.NaturezasDeOperacoes = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        public void Exclui(int indice)
        {
            try
            {
                if (!this.IsExclusaoPermitida) { return; }

                // The prompt comes before the index is read, so an invalid index is only ignored
                // after the user confirms.
                if (!this.view.Confirma("Confirma a exclusão?")) { return; }

                var natureza = this.Naturezas[indice].Natureza;
                this.view.showWaitCursor();
                WebserviceClients.Rest.RestClient.Post("VendasAPI/ExcluiNaturezaDeOperacao", natureza.Id);
                this.view.showDefaultCursor();

                // The row is removed only after the server call returns without throwing.
                this.Naturezas.RemoveAt(indice);
                CacheLocal.NaturezasDeOperacoes = null;
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        public void Consulta(int indice)
        {
            try
            {
                // A clone is shown read-only, so nothing the dialog does can alter the listed
                // record, and the dialog's result is ignored.
                var natureza = this.Naturezas[indice].Natureza.Clona();
                this.view.EditaNaturezaDeOperacao(natureza, true);
            }
            catch (ArgumentOutOfRangeException) { }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        public void Atualiza()
        {
            try
            {
                this.view.showWaitCursor();
                // The company cache is refreshed before the records are reloaded.
                Cache.Atualiza(new List<CacheBase> { Cache.EmpresaCache });
                this.recuperaNaturezas();
                this.carregaNaturezas();
            }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        /// <summary>
        /// A read-only projection for the grid that turns flags into "Sim"/"Não" and the active
        /// flag into "Ativa"/"Inativa". Every property reads the wrapped DTO on access.
        /// </summary>
        public class NaturezaVM : VmBase
        {
            public NaturezaDeOperacaoDTO Natureza { get; }

            public int Id => this.Natureza.Id;

            public string Nome => this.Natureza.Nome;

            public string Descricao => this.Natureza.Descricao;

            public string Situacao => this.Natureza.IsAtiva ? "Ativa" : "Inativa";

            /// <summary>
            /// HabilitadoParaNFe and IsHabilitadoParaNFe return the same value.
            /// </summary>
            public string HabilitadoParaNFe => this.Natureza.IsHabilitadoParaNFe ? "Sim" : "Não";

            public string IsHabilitadoParaNFe => this.Natureza.IsHabilitadoParaNFe ? "Sim" : "Não";

            public string IsMovimentacaoDeMercadorias => this.Natureza.IsMovimentacaoDeMercadorias ? "Sim" : "Não";

            public string IsMovimentacaoDeEstoque => this.Natureza.IsMovimentacaoDeEstoque ? "Sim" : "Não";

            public string IsContabilizavel => this.Natureza.IsContabilizavel ? "Sim" : "Não";

            public string IsDevolucao => this.Natureza.IsDevolucao ? "Sim" : "Não";

            public string IsGeraContasAReceber => this.Natureza.IsGerarContasAReceber ? "Sim" : "Não";

            public int? Cfop => this.Natureza.Cfop;

            public string CEnqIpi => this.Natureza.CEnqIpi;

            public string CstIcms => this.Natureza.CstIcms;

            public string CstPis => this.Natureza.CstPis;

            public string CstCofins => this.Natureza.CstCofins;

            public string CstIpi => this.Natureza.CstIpi;

            public string Csosn => this.Natureza.Csosn;

            public string ModalidadeBcIcms => this.Natureza.ModalidadeBcIcms;

            public string ModalidadeBcIcmsSt => this.Natureza.ModalidadeBcIcmsSt;

            public decimal? PercReducaoBcIcms => this.Natureza.PercReducaoBcIcms;

            public decimal? AliquotaIcms => this.Natureza.AliquotaIcms;

            public decimal? AliquotaIcmsSt => this.Natureza.AliquotaIcmsSt;

            public decimal? AliquotaPis => this.Natureza.AliquotaPis;

            public decimal? AliquotaCofins => this.Natureza.AliquotaCofins;

            public decimal? AliquotaIpi => this.Natureza.AliquotaIpi;

            public NaturezaVM(NaturezaDeOperacaoDTO natureza)
            {
                this.Natureza = natureza;
            }
        }

        private void recuperaNaturezas()
        {
            try
            {
                this.view.showWaitCursor();
                // On failure the message is shown and the field keeps its earlier list. On the
                // first load it stays null, so the following foreach throws and carregaNaturezas
                // reports that.
                this.naturezas = WebserviceClients.Rest.RestClient.Get<List<NaturezaDeOperacaoDTO>>("VendasAPI/NaturezasDeOperacoes");
            }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally { this.view.showDefaultCursor(); }
        }

        private void carregaNaturezas()
        {
            try
            {
                // Per-item notifications are switched off during the rebuild, and the single
                // ResetBindings afterwards redraws everything once.
                this.Naturezas.RaiseListChangedEvents = false;
                this.Naturezas.ClearAll();

                foreach (var item in this.naturezas)
                {
                    this.Naturezas.AddItem(new NaturezaVM(item));
                }
                this.Naturezas.RaiseListChangedEvents = true;
                this.Naturezas.ResetBindings();
            }
            catch (Exception ex) { this.view.showMessage(ex); }
        }

        private void pesquisaNaturezas()
        {
            try
            {
                this.view.showWaitCursor();
                // Notifications are switched back on and reset in the finally block, so a failed
                // Search does not leave the list silent.
                this.Naturezas.RaiseListChangedEvents = false;
                this.Naturezas.Search(this.TextoParaBusca);
            }
            catch (Exception ex) { this.view.showMessage(ex); }
            finally
            {
                this.Naturezas.RaiseListChangedEvents = true;
                this.Naturezas.ResetBindings();
                this.view.showDefaultCursor();
            }
        }

        /// <summary>
        /// Sorts by the property named in the string.
        /// </summary>
        public void Ordena(string nomeDaPropriedade) { this.Naturezas.Sort(nomeDaPropriedade); }
    }
}
