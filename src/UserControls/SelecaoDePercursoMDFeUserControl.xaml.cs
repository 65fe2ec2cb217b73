/*
 * Builds the list of units for an MDF-e route by moving rows between two grids, one holding the
 * units still available and one holding those already chosen. All moving is done by the view
 * model; this control only collects grid selections and hands them over, through the buttons for
 * several rows at once or a double-click for a single row.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GRBase;
using GarraNo.ViewModels;

namespace GarraNo.UserControls
{
    public partial class SelecaoDePercursoMDFeUserControl : UserControl
    {
        #region Propriedades

        /// <summary>
        /// Public so code outside the control can reach both collections and the units chosen.
        /// </summary>
        public SelecaoDePercursoMDFeViewModel ViewModel { get; }


        #endregion

        #region Construtores

        public SelecaoDePercursoMDFeUserControl()
        {
            InitializeComponent();

            ViewModel = new SelecaoDePercursoMDFeViewModel(new ViewServices());
            // Bound after InitializeComponent because the named grids exist only once the XAML has
            // loaded.
            gridUnidadesParaSelecao.ItemsSource = ViewModel.UnidadesParaSelecao;
            gridUnidadesSelecionadas.ItemsSource = ViewModel.UnidadesSelecionadas;
        }

        #endregion

        #region Eventos

        private void btIncluirSelecao_OnClick(object sender, RoutedEventArgs e)
        {
            // Every highlighted row is passed in one call, so a multi-selection moves several
            // units at once.
            var selecoes = gridUnidadesParaSelecao.SelectedItems.Cast<SelecaoDePercursoMDFeViewModel.UnidadeVM>()
                .Select(i => i).ToList();
            ViewModel.IncluiUnidadesSelecionadas(selecoes);
        }

        private void btRemoverSelecao_OnClick(object sender, RoutedEventArgs e)
        {
            var selecoes = gridUnidadesSelecionadas.SelectedItems.Cast<SelecaoDePercursoMDFeViewModel.UnidadeVM>()
                .Select(i => i).ToList();
            ViewModel.RemoveUnidadesSelecionadas(selecoes);
        }

        private void gridUnidadesParaSelecao_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click passes only the grid's current SelectedItem, wrapped in a one-item
            // list so the same view model method can be reused.
            var selecoes = new List<SelecaoDePercursoMDFeViewModel.UnidadeVM>
                {gridUnidadesParaSelecao.SelectedItem as SelecaoDePercursoMDFeViewModel.UnidadeVM};
            ViewModel.IncluiUnidadesSelecionadas(selecoes);
        }

        private void gridUnidadesSelecionadas_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Mirrors the include path: the single selected unit goes back to the available list.
            var selecoes = new List<SelecaoDePercursoMDFeViewModel.UnidadeVM>
                {gridUnidadesSelecionadas.SelectedItem as SelecaoDePercursoMDFeViewModel.UnidadeVM};
            ViewModel.RemoveUnidadesSelecionadas(selecoes);
        }

        #endregion
    }
}
