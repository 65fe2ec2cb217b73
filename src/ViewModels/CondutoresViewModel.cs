/*
 * Lists drivers fetched from the Vendas service and lets the user search, sort, add, edit and
 * delete them, with each action checked against a Login access code. Atualiza loads the DTOs into
 * condutores and then wraps each one in a CondutorVM row inside CondutoresVM, so a row and the
 * backing list hold the same DTO object. The actual editing is handed to the EditaCondutor
 * function supplied by the view, which returns false to cancel. The methods catch errors and show
 * them through view.ShowError, reset the cursor in finally, and set CacheLocal.Condutores to null
 * after each successful change.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.Interfaces;
using GRBase.viewModel;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients;

namespace GarraNo.ViewModels
{
    public class CondutoresViewModel : VmBase, ISearchable
    {
        private readonly IViewServices view;
        private string textToSearch;
        private List<CondutorDTO> condutores;
        /// <summary>
        /// Set by the view: it receives a DTO to edit in place and returns true when the user
        /// confirms or false to cancel. It must be assigned before IncluiCondutor or AlteraCondutor
        /// runs, or invoking it throws and the error is shown.
        /// </summary>
        private Func<CondutorDTO, bool> editaCondutor;
        private List<CondutorVM> condutoresSelecionados;

        public string TextToSearch
        {
            get => textToSearch;
            set
            {
                if (string.Equals(textToSearch, value)) return;
                textToSearch = value;
                Notify(nameof(TextToSearch));
                // The filter runs on CondutoresVM only after the new text has been stored and
                // announced, and it runs under a wait cursor.
                try
                {
                    view.ShowWaitCursor();
                    CondutoresVM.Search(textToSearch);
                }
                catch(Exception e)
                {
                    view.ShowError(e);
                }
                finally
                {
                    view.ShowDefaultCursor();
                }
            }
        }

        public Func<CondutorDTO, bool> EditaCondutor
        {
            get => editaCondutor;
            set
            {
                if (Equals(editaCondutor, value)) return;
                editaCondutor = value;
                Notify(nameof(EditaCondutor));
            }
        }
        /// <summary>
        /// Each flag asks Login.PodeAcessar about a fixed access code. The action methods test
        /// these flags again before doing any work, so disabling a button is not the only guard.
        /// </summary>
        public bool IsInclusaoDeCondutorPermitida => Login.PodeAcessar(1094);
        public bool IsAlteracaoDeCondutorPermitida => Login.PodeAcessar(1095);
        public bool IsExclusaoDeCondutorPermitida => Login.PodeAcessar(1096);

        public List<CondutorVM> CondutoresSelecionados
        {
            get => condutoresSelecionados;
            set
            {
                if (Equals(condutoresSelecionados, value)) return;
                condutoresSelecionados = value;
                Notify(nameof(CondutoresSelecionados));
            }
        }

        public ExtendedObservableCollection<CondutorVM> CondutoresVM { get; } = new ExtendedObservableCollection<CondutorVM>();

        public CondutoresViewModel(IViewServices view)
        {
            this.view = view;
        }

        /// <summary>
        /// Fetches first and then rebuilds the rows. If the fetch fails, its error is shown and
        /// carregaCondutores still runs with whatever condutores held before.
        /// </summary>
        public void Atualiza()
        {
            recuperaCondutores();
            carregaCondutores();
        }

        public void Ordena(string nomeDaPropriedade)
        {
            try
            {
                view.ShowWaitCursor();
                CondutoresVM.Sort(nomeDaPropriedade);
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public void IncluiCondutor()
        {
            try
            {
                if(!IsInclusaoDeCondutorPermitida)
                    throw new Exception("Sem permissão!");

                // A new driver starts as active before the editor sees it. On cancel, no row is
                // added and the cache is left alone.
                var novoCondutor = new CondutorDTO { IsAtivo = true };
                if(!EditaCondutor(novoCondutor)) return;
                
                // Only the visible rows gain the new driver. The condutores list is not touched
                // here and changes only on the next Atualiza.
                CondutoresVM.AddItem(new CondutorVM(novoCondutor));
                CacheLocal.Condutores = null;
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public void AlteraCondutor()
        {
            try
            {
                if(!IsAlteracaoDeCondutorPermitida)
                    throw new Exception("Sem permissão!");

                // Exactly one row must be selected. A null or empty selection and a multiple
                // selection are both rejected with a message.
                if(CondutoresSelecionados == null || !CondutoresSelecionados.Any())
                    throw new Exception("Nenhum condutor selecionado!");

                if(CondutoresSelecionados.Count > 1)
                    throw new Exception("Para esta operação selecione apenas um condutor!");
                
                view.ShowWaitCursor();
                var condutorVM = CondutoresSelecionados.First();
                // The editor works on a freshly fetched copy rather than on the row's own DTO, so
                // cancelling leaves the row unchanged.
                var condutorDto = Services.Vendas.ConsultaCondutor(Login.SessionId, condutorVM.Id);
                view.ShowDefaultCursor();

                if(condutorDto == null)
                    throw new Exception("Condutor não encontrado!");

                if(!EditaCondutor(condutorDto)) return;

                // Once accepted, the values are carried into the row's DTO, which for rows built
                // by carregaCondutores is the same object stored in condutores. NotifyAll then
                // makes the bound columns re-read it.
                CondutorDTO.Copia(condutorDto, condutorVM.Condutor);
                condutorVM.NotifyAll();
                CacheLocal.Condutores = null;
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public void ExcluiCondutores()
        {
            try
            {
                if(!IsExclusaoDeCondutorPermitida)
                    throw new Exception("Sem permissão!");

                if(CondutoresSelecionados == null || !CondutoresSelecionados.Any())
                    throw new Exception("Nenhum condutor selecionado!");

                if(!view.Confirm("Confirma a exclusão?")) return;

                view.ShowWaitCursor();
                
                // Local rows are removed only after this call returns. If it throws, the grid,
                // condutores and the selection stay as they were.
                Services.Vendas.ExcluiCondutores(Login.SessionId, CondutoresSelecionados.Select(o => o.Id).ToArray());

                view.ShowDefaultCursor();

                // Iterates a copy of the selection and also removes each row's DTO from
                // condutores, so the backing list keeps matching the grid.
                foreach(var condutorVM in CondutoresSelecionados.ToList())
                {
                    CondutoresVM.RemoveItem(condutorVM);
                    condutores.Remove(condutorVM.Condutor);
                }

                CacheLocal.Condutores = null;
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        private void recuperaCondutores()
        {
            try
            {
                view.ShowWaitCursor();

                // Replaces condutores with a new list. On failure the field keeps its previous
                // value.
                condutores = Services.Vendas.ListaCondutores(Login.SessionId).ToList();
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        private void carregaCondutores()
        {
            try
            {
                CondutoresVM.ClearAll();

                // Rows are rebuilt in Nome order. A later Ordena reorders only CondutoresVM, not
                // condutores.
                foreach(var condutor in condutores.OrderBy(c => c.Nome))
                    CondutoresVM.AddItem(new CondutorVM(condutor));
            }
            catch(Exception e)
            {
                view.ShowError(e);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public class CondutorVM : VmBase
        {
            public CondutorDTO Condutor { get; }

            public int Id => Condutor.Id;
            public string Nome => Condutor.Nome;
            /// <summary>
            /// Every property reads the wrapped DTO on each access, which is why NotifyAll after an
            /// edit is enough to refresh the row. Cpf goes through FormataCnpjCpf, and Situacao
            /// maps IsAtivo true to "Ativo" and false to "Inativo".
            /// </summary>
            public string Cpf => Condutor.Cpf.FormataCnpjCpf();
            public string Situacao => Condutor.IsAtivo ? "Ativo" : "Inativo";

            public CondutorVM(CondutorDTO condutor) => Condutor = condutor;
        }
    }
}
