/*
 * Backs a vehicle grid: it loads vehicle DTOs from the Vendas service, wraps each one in a
 * VeiculoVM row, and lets the view search, sort, add, edit and delete rows. Atualiza fills the
 * private veiculos list and rebuilds VeiculosVM from it, and ExcluiVeiculos relies on that list
 * having been loaded. Add, edit and delete each check a Login permission first, update the grid
 * rows in place, and then set CacheLocal.Veiculos to null. Each operation catches its own
 * exceptions, shows them through the view services, and restores the default cursor in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.Interfaces;
using GRBase.viewModel;
using Presentation.Infra.Collections;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// Converte o DTO em um objeto que a view possa tratar
    /// </summary>
    public class VeiculosViewModel : VmBase, ISearchable
    {
        #region Attributes & Properties

        #region Search and Sorts

        /// <summary>
        /// Expressão utilizada para pesquisar os valores na grade de dados.
        /// </summary>
        private string textToSearch;

        #endregion Search and Sorts


        /// <summary>
        /// Rows bound to the grid; Search and Sort act on this collection, and each row wraps a DTO
        /// taken from veiculos or created by IncluiVeiculo.
        /// </summary>
        public ExtendedObservableCollection<VeiculoVM> VeiculosVM { get; } = new ExtendedObservableCollection<VeiculoVM>();

        /// <summary>
        /// Objeto para manipulaçao da janela de edição 
        /// </summary>
        private Func<VeiculoDTO, bool> editaVeiculo;

        #region VeiculosSelecionados Property

        /// <summary>
        /// Veiculos selecionados no DataGrid da View.
        /// </summary>
        private List<VeiculoVM> veiculosSelecionados;

        #endregion VeiculosSelecionados Property

        #region TextToSearch Property

        /// <summary>
        /// Propriedade para acessar o textToSearch.
        /// </summary>
        public string TextToSearch
        {
            get => textToSearch;
            set
            {
                // Ordinal comparison, so assigning the same text again does not rerun the search,
                // but a change of case such as "abc" to "ABC" does.
                if (string.Equals(textToSearch, value, StringComparison.Ordinal))
                    return;

                textToSearch = value;
                // Notifies before searching, so the bound text is updated even if the search
                // throws.
                OnPropertyChanged();

                try
                {
                    view.ShowWaitCursor();
                    VeiculosVM.Search(textToSearch);
                }
                catch (Exception ex)
                {
                    view.ShowError(ex);
                }
                finally
                {
                    view.ShowDefaultCursor();
                }
            }
        }

        #endregion TextToSearch Property

        public Func<VeiculoDTO, bool> EditaVeiculo
        {
            get => editaVeiculo;
            set
            {
                // Delegate equality compares both method and target, so assigning the same method
                // on the same object raises no notification.
                if (Equals(editaVeiculo, value))
                    return;

                editaVeiculo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each read calls Login.PodeAcessar again; the result is not cached.
        /// </summary>
        public bool IsInclusaoDeVeiculoPermitida => Login.PodeAcessar(1084);
        public bool IsAlteracaoDeVeiculoPermitida => Login.PodeAcessar(1085);
        public bool IsExclusaoDeVeiculoPermitida => Login.PodeAcessar(1086);

        public List<VeiculoVM> VeiculosSelecionados
        {
            get => veiculosSelecionados;
            set
            {
                // List equality here is by reference, so a new list with the same items still
                // raises the notification.
                if (Equals(veiculosSelecionados, value))
                    return;

                veiculosSelecionados = value;
                OnPropertyChanged();
            }
        }

        #endregion Attributes & Properties

        #region Constructors

        /// <summary>
        /// Instancia uma ViewModel para definir métodos que a View necessita para processar os dados.
        /// </summary>
        /// <param name="view"></param>
        public VeiculosViewModel(IViewServices view)
        {
            this.view = view;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// If fetching fails, veiculos keeps its previous value; on a first call it stays null, and
        /// carregaVeiculos then clears the grid and shows the error thrown by OrderBy.
        /// </summary>
        public void Atualiza()
        {
            recuperaVeiculos();
            carregaVeiculos();
        }

        /// <summary>
        /// The property name comes from the view and is passed straight to the collection's Sort.
        /// </summary>
        public void Ordena(string nomeDaPropriedade)
        {
            try
            {
                view.ShowWaitCursor();
                VeiculosVM.Sort(nomeDaPropriedade);
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
           
        }

        public void IncluiVeiculo()
        {
            try
            {
                // Throwing here routes the message to the catch block, which shows it through the
                // view.
                if (!IsInclusaoDeVeiculoPermitida)
                    throw new Exception("Sem permissão!");

                // A new vehicle starts active; if EditaVeiculo returns false, nothing is added. If
                // EditaVeiculo was never assigned, the call throws and the error is shown.
                var veiculo = new VeiculoDTO { IsAtivo = true };
                if (!EditaVeiculo(veiculo))
                    return;

                // The new row is added to the grid only, not to veiculos, so that list holds only
                // what the last load returned.
                VeiculosVM.AddItem(new VeiculoVM(veiculo));
                CacheLocal.Veiculos = null;
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        public void AlteraVeiculo()
        {
            try
            {
                if (!IsAlteracaoDeVeiculoPermitida)
                    throw new Exception("Sem permissão!");

                // These two checks together require exactly one selected vehicle.
                if (VeiculosSelecionados == null || !VeiculosSelecionados.Any())
                    throw new Exception("Nenhum veículo selecionado!");

                if (VeiculosSelecionados.Count > 1)
                    throw new Exception("Para esta operação selecione apenas um veículo!");

                view.ShowWaitCursor();

                var vvm = VeiculosSelecionados.First();
                // Fetches the current server copy by Id, so the editor gets fresh data rather than
                // the DTO the grid row holds.
                var veiculo = Vendas.ConsultaVeiculo(Login.SessionId, vvm.Id);

                // Resets the cursor before editing so the editor is not shown with a wait cursor.
                view.ShowDefaultCursor();

                // A null result from the service becomes an error message instead of an empty
                // editor.
                if (veiculo == null)
                    throw new Exception("Veículo não encontrado!");

                if (!EditaVeiculo(veiculo))
                    return;

                // Copies the edited values into the DTO the row already wraps, keeping the same
                // row object; NotifyAll then refreshes derived columns such as TipoDeVeiculo and
                // Situacao.
                VeiculoDTO.Copia(veiculo, vvm.Veiculo);
                vvm.NotifyAll();
                CacheLocal.Veiculos = null;
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
            
        }

        public void ExcluiVeiculos()
        {
            try
            {
                if (!IsExclusaoDeVeiculoPermitida)
                    throw new Exception("Sem permissão!");

                if (VeiculosSelecionados == null || !VeiculosSelecionados.Any())
                    throw new Exception("Nenhum veículo selecionado!");

                // Cancelling returns before any service call; finally still runs.
                if (!view.Confirm("Confirma a exclusão?"))
                    return;

                view.ShowWaitCursor();
                // All selected ids go in one service call; if it throws, no row is removed.
                Vendas.ExcluiVeiculos(Login.SessionId, VeiculosSelecionados.Select(o => o.Id).ToArray());
                view.ShowDefaultCursor();

                // Iterates a copy so the loop is not disturbed if removing rows changes the
                // selection list.
                foreach (var v in VeiculosSelecionados.ToList())
                {
                    VeiculosVM.RemoveItem(v);
                    // Also removes the DTO from veiculos so a later carregaVeiculos does not bring
                    // the row back.
                    veiculos.Remove(v.Veiculo);
                }
                CacheLocal.Veiculos = null;
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
            
        }

        private void recuperaVeiculos()
        {
            try
            {
                view.ShowWaitCursor();
                // Materialised into a List so ExcluiVeiculos can remove entries from it.
                this.veiculos = Vendas.ListaVeiculos(Login.SessionId).ToList();
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        private void carregaVeiculos()
        {
            try
            {
                // Clears before adding, so calling Atualiza again does not duplicate rows.
                VeiculosVM.ClearAll();

                // Rows are rebuilt ordered by Placa, so an order chosen earlier with Ordena is not
                // kept after a reload.
                foreach (var item in veiculos.OrderBy(v => v.Placa))
                    VeiculosVM.AddItem(new VeiculoVM(item));
            }
            catch (Exception ex)
            {
                view.ShowError(ex);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        #endregion Methods

        #region Attributes

        /// <summary>
        /// Serviços da view.
        /// </summary>
        private readonly IViewServices view;

        /// <summary>
        /// Lista de veiculos que compões a grade de dados.
        /// </summary>
        private List<VeiculoDTO> veiculos;

        #endregion Attributes

        #region Classe VeiculoVM
        /// <summary>
        /// Classe definida para alimentar os dados necessários a grade de navegação dos veículos.
        /// </summary>
        public class VeiculoVM : VmBase
        {
            /// <summary>
            /// Every column reads live from this DTO, so changes copied into it show up after
            /// NotifyAll.
            /// </summary>
            public VeiculoDTO Veiculo { get; }
            public int Id => Veiculo.Id;
            public string Placa => Veiculo.Placa;
            public string SiglaDaUF => Veiculo.SiglaDaUF;
            public string Renavam => Veiculo.Renavam;
            public string NomeDoProprietario => Veiculo.NomeDoProprietario;
            public int Tara => Veiculo.Tara;
            public int? CapacidadeKg => Veiculo.CapacidadeKg;
            public int? CapacidadeM3 => Veiculo.CapacidadeM3;

            /// <summary>
            /// Translates the stored code into its display name; ?.Nome gives null, shown as an
            /// empty cell, when the code has no match.
            /// </summary>
            public string TipoDeRodado => Constants.VO.TipoDeRodadoVO.Tipo(Veiculo.TipoDeRodado)?.Nome;
            public string TipoDeCarroceria => Constants.VO.TipoDeCarroceriaVO.Tipo(Veiculo.TipoDeCarroceria)?.Nome;
            /// <summary>
            /// Example: IsVeiculoDeTracao true shows "Tração", false shows "Reboque".
            /// </summary>
            public string TipoDeVeiculo => Veiculo.IsVeiculoDeTracao ? "Tração" : "Reboque";
            public string Situacao => Veiculo.IsAtivo ? "Ativo" : "Inativo";

            public VeiculoVM(VeiculoDTO veiculo) { this.Veiculo = veiculo; }
        }
        #endregion Classe VeiculoVM
    }
}
