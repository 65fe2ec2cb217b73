/*
 * A WPF dialog where the user marks purchases from a ComprasAVincularAContratosDeVendasDTO to link
 * to sales contracts. The constructor wraps the DTO in a view model and sets it as the
 * DataContext, and every marking and validation step runs through that view model. Pressing Return
 * and clicking Ok both ask it to finish. Space on the grid and a mouse-down on an item's text both
 * toggle a mark. After the dialog closes, the caller reads ComprasSelecionadas.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using GRBase;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;

namespace GarraNo.Views
{
    public partial class SelecaoDeComprasAVincularAContratosDeVendaView : Window
    {
        public List<ComprasAVincularAContratosDeVendasDTO.Item> ComprasSelecionadas => viewModel.ComprasSelecionadas;
   
        private readonly SelecaoDeComprasAVincularAContratosDeVendaViewModel viewModel;

        public SelecaoDeComprasAVincularAContratosDeVendaView(ComprasAVincularAContratosDeVendasDTO comprasAVincular)
        {
            InitializeComponent();
            viewModel = new SelecaoDeComprasAVincularAContratosDeVendaViewModel(new ViewServices(), comprasAVincular);
            DataContext = viewModel;
            // Caps the height at 95% of the screen's work area, so a 1040-pixel work area gives
            // 988 pixels.
            MaxHeight = SystemParameters.WorkArea.Height * 0.95;

            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        private void window_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Return is handled. It focuses btOk and then runs the Ok handler, so Enter and
            // the button share one path.
            if (e.Key != Key.Return) return;
            btOk.Focus();
            btOk_Click(sender, e);
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set only when the view model accepts the selection, so a rejected
            // selection leaves the window open.
            if (viewModel.FinalizaSelecao())
                DialogResult = true;
        }

        private void gridItens_OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Space) return;
            // Toggles by the grid's selected row index, not by the item object.
            viewModel.ComutaMarcacao(gridItens.SelectedIndex);
        }

        private void item_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Expects sender to be a TextBlock whose DataContext is an item's CompraAVincularVM,
            // and toggles that item directly.
            var compraVM = (sender as TextBlock).DataContext as SelecaoDeComprasAVincularAContratosDeVendaViewModel.CompraAVincularVM;
            viewModel.ComutaMarcacao(compraVM);
        }
    }
}
