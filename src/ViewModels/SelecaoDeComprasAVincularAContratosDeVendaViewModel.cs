/*
 * Lets the user tick purchases from a supplied list before they are linked to sales contracts. At
 * construction each DTO item is wrapped once in a CompraAVincularVM that holds a check flag.
 * Toggling goes through ComutaMarcacao, and ComprasSelecionadas rebuilds the list of ticked items
 * on each read. FinalizaSelecao accepts the selection only when at least one item is ticked;
 * otherwise it raises HasErrorItens so the error message becomes visible.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DataTransfer.DTO;
using GRBase.Interfaces;
using GRBase.viewModel;

namespace GarraNo.ViewModels
{
    public class SelecaoDeComprasAVincularAContratosDeVendaViewModel : VmBase
    {
        private readonly IViewServices viewServices;
        private readonly ComprasAVincularAContratosDeVendasDTO comprasAVincular;

        private bool hasErrorItens;
        public bool HasErrorItens { get => hasErrorItens; private set
            {
                if (hasErrorItens == value)
                    return;
                hasErrorItens = value;
                notify(() => VisibilidadeErro);
                notify(() => HasErrorItens);
            }}
        
        /// <summary>
        /// Uses Hidden rather than Collapsed, so the message keeps its space in the layout while
        /// not shown.
        /// </summary>
        public string VisibilidadeErro => HasErrorItens ? "Visible" : "Hidden";
        /// <summary>
        /// Computed on each read in collection order; it is a new list, so changing it ticks
        /// nothing.
        /// </summary>
        public List<ComprasAVincularAContratosDeVendasDTO.Item> ComprasSelecionadas 
            => ComprasAVincularVM.Where(c => c.IsChecked).Select(c => c.Item).ToList();

        public ObservableCollection<CompraAVincularVM> ComprasAVincularVM { get; } = new ObservableCollection<CompraAVincularVM>();
        
        public SelecaoDeComprasAVincularAContratosDeVendaViewModel(IViewServices viewServices, ComprasAVincularAContratosDeVendasDTO comprasAVincular)
        {
            this.viewServices = viewServices;
            this.comprasAVincular = comprasAVincular;
            carregaComprasAVincular();
        }

        public bool FinalizaSelecao()
        {
            try
            {
                validaFormulario();
                // True only when neither the base error collection nor the item check reports a
                // problem.
                return !(HasErrors || HasErrorItens);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        public void ComutaMarcacao(int indice)
        {
            try
            {
                // An index outside the collection throws, and the empty catch drops it, leaving
                // every flag unchanged.
                ComprasAVincularVM[indice].IsChecked = !ComprasAVincularVM[indice].IsChecked;
            }
            catch {}
        }
        public void ComutaMarcacao(CompraAVincularVM compraAVincular)
        {
            try
            {
                // A null argument likewise ends in the empty catch without effect.
                compraAVincular.IsChecked = !compraAVincular.IsChecked;
            }
            catch {}
        }

        private void carregaComprasAVincular()
        {
            try
            {
                viewServices.ShowWaitCursor();
                foreach(var item in comprasAVincular.Itens)
                    ComprasAVincularVM.Add(new CompraAVincularVM(item));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void validaFormulario()
        {
            errors.Clear();
            // All is true on an empty collection, so an empty purchase list also counts as an
            // error.
            HasErrorItens = ComprasAVincularVM.All(p => !p.IsChecked);
            // Raised again even when the flag did not change, since the setter returns early on an
            // unchanged value.
            notify(()=> VisibilidadeErro);
        }

        public class CompraAVincularVM : VmBase
        {
            private bool isChecked;
            public ComprasAVincularAContratosDeVendasDTO.Item Item { get; }

            public bool IsChecked { get => isChecked; set 
            {
                if (isChecked == value)
                    return;

                isChecked = value;
                notify(() => IsChecked);
            }}

            public virtual int? IdOrdem => Item.IdOrdem;
            public virtual DateTime? DataDeElaboracao => Item.DataDeElaboracao;
            public virtual string NomeDoFornecedor => Item.NomeDoFornecedor;
            public virtual decimal Quantidade => Item.Quantidade;
            /// <summary>
            /// The quantity is converted to 60 kg sacks rounded to two places, and the value is
            /// divided by that rounded count. For example, Quantidade 100 gives 1.67 sacks, and
            /// Valor 200 then gives 119.76. A zero quantity returns zero instead of dividing.
            /// </summary>
            public virtual decimal PrecoPorSaca60Kg
            {
                get
                {
                    if(Item.Quantidade == decimal.Zero)
                        return decimal.Zero;

                    var quantidadeDeSacas = decimal.Round(Item.Quantidade/60, 2);
                    return decimal.Round(Item.Valor/quantidadeDeSacas, 2);
                }
            }
            public virtual decimal Valor => Item.Valor;

            public CompraAVincularVM(ComprasAVincularAContratosDeVendasDTO.Item item)
            {
                Item = item;
            }
        }
    }
}
