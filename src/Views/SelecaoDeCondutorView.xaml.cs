/*
 * Lets the user pick drivers from a grid backed by SelecaoDeCondutorViewModel. Every grid
 * selection change is copied into the view model. OK or a double-click closes the window with
 * DialogResult true only when AplicaSelecao accepts the selection, and the caller then reads
 * CondutorSelecionado, which is null when nothing was applied. Including or altering a driver
 * passes EditaCondutor so the view model can open the driver form.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GRBase;
using DataTransfer.DTO;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;

namespace GarraNo.Views
{
    public partial class SelecaoDeCondutorView : Window
    {
        private readonly SelecaoDeCondutorViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();
        public CondutorDTO CondutorSelecionado => viewModel.CondutorSelecionado?.Condutor;

        public SelecaoDeCondutorView()
        {
            InitializeComponent();
            viewModel = new SelecaoDeCondutorViewModel(viewServices);
            DataContext = viewModel;
            Height = SystemParameters.PrimaryScreenHeight * 0.85;
            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        public bool EditaCondutor(CondutorDTO condutor)
        {
            // True only when the driver form closes with DialogResult true.
            return new CondutorView(condutor, false) {Owner = this}.ShowDialog() == true;
        }

        private void gridCondutores_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItems is non-generic, so it is cast row by row, and the whole list is
            // replaced on each change.
            viewModel.CondutoresSelecionados =
                ((System.Collections.IEnumerable) gridCondutores.SelectedItems).Cast<SelecaoDeCondutorViewModel.CondutorVM>().ToList();
        }

        private void gridCondutores_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (viewModel.AplicaSelecao())
            {
                DialogResult = true;
            }
        }

        #region Eventos da UI
        private void btIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.IncluiCondutor(EditaCondutor))
            {
                // After a successful include, selects the row at LastIndex, so the new driver is
                // highlighted when it sits at the end of the list.
                gridCondutores.SelectedIndex = viewModel.Condutores.LastIndex;
            }
        }

        private void btAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraCondutor(EditaCondutor);
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            // Restores the selection by position, not by driver, after the reload.
            int indice = gridCondutores.SelectedIndex;
            viewModel.AtualizaCondutores();
            gridCondutores.SelectedIndex = indice;
            gridCondutores.Focus();
        }

        private void btOk_OnClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.AplicaSelecao())
            {
                DialogResult = true;
            }
        }
        #endregion
    }
}
