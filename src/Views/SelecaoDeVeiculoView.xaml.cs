/*
 * A WPF dialog for choosing a vehicle from a grid backed by SelecaoDeVeiculoViewModel. Grid
 * selection changes are copied into the view model as VeiculoVM lists. Include and alter actions
 * pass EditaVeiculo to the view model as the editor callback. Double-click and Ok both go through
 * ExecutaOk. The caller then reads VeiculoSelecionado, which is null when the view model holds no
 * selected item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DataTransfer.DTO;
using GRBase;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;

namespace GarraNo.Views
{
    public partial class SelecaoDeVeiculoView : Window
    {
        public VeiculoDTO VeiculoSelecionado => viewModel.VeiculoSelecionado?.Veiculo;

        private readonly SelecaoDeVeiculoViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();

        public SelecaoDeVeiculoView()
        {
            InitializeComponent();

            viewModel = new SelecaoDeVeiculoViewModel(viewServices);
            DataContext = viewModel;

            // 85% of the primary screen height; a 1080-pixel screen gives 918.
            Height = SystemParameters.PrimaryScreenHeight * 0.85;

            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        /// <summary>
        /// Used as a callback by the view model. It opens VeiculoView modally, owned by this
        /// window, and returns true only if that view closes with true; a null result becomes
        /// false.
        /// </summary>
        public bool EditaVeiculo(VeiculoDTO veiculo)
        {
            var veiculoView = new VeiculoView(veiculo, false) { Owner = this };
            return veiculoView.ShowDialog().GetValueOrDefault();
        }

        private void gridVeiculos_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Copies every selected row on each change, so multi-row selection reaches the view
            // model whole.
            viewModel.VeiculosSelecionados = gridVeiculos.SelectedItems.Cast<SelecaoDeVeiculoViewModel.VeiculoVM>().ToList();
        }

        private void gridVeiculos_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ExecutaOk();
        }

        private void btIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.IncluiVeiculo(EditaVeiculo))
            {
                // After a successful include, selects the row at the view model's LastIndex.
                gridVeiculos.SelectedIndex = viewModel.VeiculosVM.LastIndex;
            }
        }

        private void btAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraVeiculo(EditaVeiculo);
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            // The position is saved before the refresh and reapplied afterward, so the same row
            // index is selected even if a different vehicle now sits there.
            var index = gridVeiculos.SelectedIndex;
            viewModel.AtualizaVeiculos();
            gridVeiculos.SelectedIndex = index;
            gridVeiculos.Focus();
        }

        private void btOk_OnClick(object sender, RoutedEventArgs e)
        {
            ExecutaOk();
        }

        private void ExecutaOk()
        {
            // Closes with true only when the view model accepts the selection.
            if (viewModel.AplicaSelecao()) DialogResult = true;
        }
    }
}
