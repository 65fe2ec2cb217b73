/*
 * Manages the list of vehicle owners taken from the Vendas service, with text search, sorting,
 * inclusion, editing and deletion, each allowed only when its Login access code passes. Atualiza
 * pulls the DTOs into proprietarios and wraps each one in a ProprietarioVM row in ProprietariosVM,
 * so a row and the backing list point at the same DTO. The view supplies EditaProprietario to show
 * the editor, and a false return cancels the operation. Errors are caught and shown through
 * view.ShowError, the cursor is reset in finally, and successful changes set
 * CacheLocal.ProprietariosDeVeiculos to null.
 */
using Constants.VO;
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
    public class ProprietariosDeVeiculosViewModel : VmBase, ISearchable
    {
        private readonly IViewServices view;
        private string textToSearch;
        private List<ProprietarioDeVeiculoDTO> proprietarios;
        /// <summary>
        /// Provided by the view: it edits the given DTO in place and returns true to accept or
        /// false to cancel. Both IncluiProprietario and AlteraProprietario invoke it directly, so
        /// it must be set before either runs.
        /// </summary>
        private Func<ProprietarioDeVeiculoDTO, bool> editaProprietario;
        private List<ProprietarioVM> proprietariosSelecionados;

        public string TextToSearch
        {
            get => textToSearch;
            set
            {
                if (string.Equals(textToSearch, value)) return;
                textToSearch = value;
                Notify(nameof(TextToSearch));
                try
                {
                    view.ShowWaitCursor();
                    // Filtering happens on the rows already in ProprietariosVM, after the new text
                    // is stored and announced.
                    ProprietariosVM.Search(textToSearch);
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

        public Func<ProprietarioDeVeiculoDTO, bool> EditaProprietario
        {
            get => editaProprietario;
            set
            {
                if (Equals(editaProprietario, value)) return;
                editaProprietario = value;
                Notify(nameof(EditaProprietario));
            }
        }
        /// <summary>
        /// Each flag checks a fixed access code with Login.PodeAcessar. The Inclui, Altera and
        /// Exclui methods test these flags again and throw "Sem permissão!" when they are false.
        /// </summary>
        public bool IsInclusaoDeProprietarioPermitida => Login.PodeAcessar(1089);
        public bool IsAlteracaoDeProprietarioPermitida => Login.PodeAcessar(1090);
        public bool IsExclusaoDeProprietarioPermitida => Login.PodeAcessar(1091);

        public List<ProprietarioVM> ProprietariosSelecionados
        {
            get => proprietariosSelecionados;
            set
            {
                if (Equals(proprietariosSelecionados, value)) return;
                proprietariosSelecionados = value;
                Notify(nameof(ProprietariosSelecionados));
            }
        }

        public ExtendedObservableCollection<ProprietarioVM> ProprietariosVM { get; } = new ExtendedObservableCollection<ProprietarioVM>();

        public ProprietariosDeVeiculosViewModel(IViewServices view)
        {
            this.view = view;
        }

        /// <summary>
        /// Order matters: recuperaProprietarios refreshes the backing list and carregaProprietarios
        /// rebuilds the rows from it. A failed fetch leaves the previous list, which is then
        /// reloaded into the grid.
        /// </summary>
        public void Atualiza()
        {
            recuperaProprietarios();
            carregaProprietarios();
        }

        public void Ordena(string nomeDaPropriedade)
        {
            try
            {
                view.ShowWaitCursor();
                ProprietariosVM.Sort(nomeDaPropriedade);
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

        public void IncluiProprietario()
        {
            try
            {
                if(!IsInclusaoDeProprietarioPermitida)
                    throw new Exception("Sem permissão!");

                // The new owner starts as active. If the editor returns false, the method exits
                // without adding a row or touching the cache.
                var novoProprietario = new ProprietarioDeVeiculoDTO { IsAtivo = true };
                if(!EditaProprietario(novoProprietario)) return;
                
                // The row is added to the grid only. The proprietarios list gains the owner on the
                // next Atualiza.
                ProprietariosVM.AddItem(new ProprietarioVM(novoProprietario));
                CacheLocal.ProprietariosDeVeiculos = null;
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

        public void AlteraProprietario()
        {
            try
            {
                if(!IsAlteracaoDeProprietarioPermitida)
                    throw new Exception("Sem permissão!");

                // The edit needs exactly one selected row. No selection, an empty list or more
                // than one row each stops the method with a message.
                if(ProprietariosSelecionados == null || !ProprietariosSelecionados.Any())
                    throw new Exception("Nenhum proprietário selecionado!");

                if(ProprietariosSelecionados.Count > 1)
                    throw new Exception("Para esta operação selecione apenas um proprietário!");
                
                view.ShowWaitCursor();
                var proprietarioVM = ProprietariosSelecionados.First();
                // Fetches the current record by Id so the editor works on a separate object.
                // Cancelling therefore leaves the row's DTO untouched.
                var proprietarioDto = Services.Vendas.ConsultaProprietarioDeVeiculo(Login.SessionId, proprietarioVM.Id);
                view.ShowDefaultCursor();

                if(proprietarioDto == null)
                    throw new Exception("Proprietário não encontrado!");

                if(!EditaProprietario(proprietarioDto)) return;

                // Accepted values are copied into the DTO the row wraps, which is shared with
                // proprietarios. NotifyAll refreshes the computed columns such as CnpjCpf and
                // InscricaoEstadual.
                ProprietarioDeVeiculoDTO.Copia(proprietarioDto, proprietarioVM.Proprietario);
                proprietarioVM.NotifyAll();
                CacheLocal.ProprietariosDeVeiculos = null;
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

        public void ExcluiProprietarios()
        {
            try
            {
                if(!IsExclusaoDeProprietarioPermitida)
                    throw new Exception("Sem permissão!");

                if(ProprietariosSelecionados == null || !ProprietariosSelecionados.Any())
                    throw new Exception("Nenhum proprietário selecionado!");

                if(!view.Confirm("Confirma a exclusão?")) return;

                view.ShowWaitCursor();
                
                // The service deletion comes first. Only if it returns are the rows and the DTOs
                // removed locally, so a failure changes nothing on screen.
                Services.Vendas.ExcluiProprietariosDeVeiculos(Login.SessionId, ProprietariosSelecionados.Select(o => o.Id).ToArray());

                view.ShowDefaultCursor();

                // Loops over a copy of the selection and drops each owner both from the grid and
                // from proprietarios.
                foreach(var proprietarioVM in ProprietariosSelecionados.ToList())
                {
                    ProprietariosVM.RemoveItem(proprietarioVM);
                    proprietarios.Remove(proprietarioVM.Proprietario);
                }

                CacheLocal.ProprietariosDeVeiculos = null;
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

        private void recuperaProprietarios()
        {
            try
            {
                view.ShowWaitCursor();

                // Overwrites proprietarios with a fresh list from the service. If the call throws,
                // the old list stays.
                proprietarios = Services.Vendas.ListaProprietariosDeVeiculos(Login.SessionId).ToList();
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

        private void carregaProprietarios()
        {
            try
            {
                ProprietariosVM.ClearAll();

                // Rows are rebuilt in Nome order. Sorting through Ordena later affects only
                // ProprietariosVM.
                foreach(var proprietario in proprietarios.OrderBy(p => p.Nome))
                    ProprietariosVM.AddItem(new ProprietarioVM(proprietario));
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

        public class ProprietarioVM : VmBase
        {
            public ProprietarioDeVeiculoDTO Proprietario { get; }

            public int Id => Proprietario.Id;
            public string Nome => Proprietario.Nome;
            /// <summary>
            /// Uses Cnpj when IsPessoaJuridica is true and Cpf otherwise, formatted by
            /// FormataCnpjCpf. The other document field is not shown.
            /// </summary>
            public string CnpjCpf => (Proprietario.IsPessoaJuridica ? Proprietario.Cnpj : Proprietario.Cpf).FormataCnpjCpf();
            public string Rntrc => Proprietario.Rntrc;
            /// <summary>
            /// Gives null whenever InscricaoEstadual is null, the bare number when only
            /// SiglaDaUnidadeDaFederacao is null, and number slash code otherwise. For example,
            /// "123" with "PR" gives "123/PR".
            /// </summary>
            public string InscricaoEstadual => Proprietario.InscricaoEstadual == null && Proprietario.SiglaDaUnidadeDaFederacao == null ? null :
                Proprietario.InscricaoEstadual == null ? null :
                Proprietario.SiglaDaUnidadeDaFederacao == null ? Proprietario.InscricaoEstadual : Proprietario.InscricaoEstadual + "/" + Proprietario.SiglaDaUnidadeDaFederacao;
            /// <summary>
            /// Looks up the TipoDeProprietario code in TipoDeProprietarioDeVeiculoVO. When Tipo
            /// returns null, the column shows null instead of throwing.
            /// </summary>
            public string TipoDeProprietario => TipoDeProprietarioDeVeiculoVO.Tipo(Proprietario.TipoDeProprietario)?.Nome;
            public string Situacao => Proprietario.IsAtivo ? "Ativo" : "Inativo";

            public ProprietarioVM(ProprietarioDeVeiculoDTO proprietario) => Proprietario = proprietario;
        }
    }
}
