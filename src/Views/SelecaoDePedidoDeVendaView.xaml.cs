/*
 * Hosts a dialog for picking sales orders from the given PedidosDeVendaDTO, with the view model as
 * DataContext. Each grid selection change passes the selected rows to the view model. A
 * double-click or the OK button calls AplicaSelecao and closes the dialog with a true result only
 * when that call returns true. The caller then reads PedidoSelecionado.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MaterialDesignThemes.Wpf;
using GRBase;
using GarraNo.ViewModels;
using DataTransfer.DTO;

namespace GarraNo.Views {
    public partial class SelecaoDePedidoDeVendaView : Window {

        private readonly ViewServices viewServices = new ViewServices();
        private readonly SelecaoDePedidoDeVendaViewModel viewModel;
        /// <summary>
        /// Null when the view model has no selected order.
        /// </summary>
        public PedidosDeVendaDTO.Pedido PedidoSelecionado { get { return viewModel.PedidoSelecionado?.Pedido; } }

        public SelecaoDePedidoDeVendaView(PedidosDeVendaDTO pedidos) {
            InitializeComponent();
            viewModel = new SelecaoDePedidoDeVendaViewModel(viewServices, pedidos);
            DataContext = viewModel;

            // The window is sized to 85% of the primary screen height.
            Height = SystemParameters.PrimaryScreenHeight * 0.85;

            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        private void gridPedidos_OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
            // The whole current multi-selection replaces the view model's list on every change,
            // not just the rows that were added.
            viewModel.PedidosSelecionados = gridPedidos.SelectedItems.Cast<SelecaoDePedidoDeVendaViewModel.PedidoVM>().ToList();
        }

        private void gridPedidos_OnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // Setting DialogResult closes a window opened with ShowDialog.
            if (viewModel.AplicaSelecao())
                this.DialogResult = true;
        }

        private void btOk_OnClick(object sender, RoutedEventArgs e) {
            if (viewModel.AplicaSelecao())
                this.DialogResult = true;
        }
    }
}
