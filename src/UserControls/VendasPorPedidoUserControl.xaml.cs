/*
 * Code-behind for a WPF list of sales orders with a filter panel. The constructor creates and
 * loads the view model, then sets it as DataContext and applies saved column preferences to the
 * grid. Include and alter commands receive EditaPedido as a callback that opens the order dialog.
 * The company, client and stock-item popups are filled from the view model's lists the first time
 * they open, then relay their selected ids and names back through PropertyChanged until OK applies
 * the filter or Cancel discards it. Date pickers write the chosen date into bound text boxes, and
 * the export handlers render the grid to a spreadsheet or PDF.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using ExcelUtility;
using Facilities.classes;
using GRBase;
using GRBase.Interfaces;
using GRBase.UserControls;
using GRBase.Views;
using GarraNo.ViewModels;
using GarraNo.Views;
using PdfUtility;
using Presentation.Infra.Context;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace GarraNo.UserControls
{
    public partial class VendasPorPedidoUserControl
    {
        private readonly IntPtr parentOwner;
        private readonly VendasPorPedidoViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();

        public VendasPorPedidoUserControl(IntPtr parentOwner)
        {
            this.parentOwner = parentOwner;
            // Unlike a delegate set once on the view model, EditaPedido is passed on each include
            // or alter call.
            viewModel = new VendasPorPedidoViewModel(viewServices);
            // Rows are loaded before the XAML is built; no ItemsSource is assigned in code, so the
            // grid must get its rows through DataContext bindings.
            viewModel.Atualiza();
            InitializeComponent();
            DataContext = viewModel;
            textBoxLocalizar.ViewModel = viewModel;
            // The class name is the preference key, matching the key miSelecionarColunas gives to
            // SelecaoDeColunasView.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridPedidos);
        }

        public bool EditaPedido(PedidoDeVendaDTO pedido)
        {
            var view = new PedidoDeVendaView(pedido);
            new System.Windows.Interop.WindowInteropHelper(view) { Owner = parentOwner };
            return view.ShowDialog() == true;
        }

        /// <summary>
        /// Failures opening the file are shown to the user instead of being thrown; the method
        /// returns null in every case.
        /// </summary>
        public object ApresentaPdf(string fileName)
        {
            try
            {
                PdfViewer.View(fileName);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }

            return null;
        }

        /// <summary>
        /// Uses the tunnelling preview event, so these keys are seen before focused child controls
        /// handle them.
        /// </summary>
        private void view_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Insert:
                    viewModel.IncluiPedido(EditaPedido);
                    break;

                case Key.F2:
                    viewModel.AlteraPedido(EditaPedido);
                    break;

                // Delete pressed inside a TextBox, such as the search box or a date field, edits
                // text instead of deleting the selected orders.
                case Key.Delete when !(e.OriginalSource is TextBox):
                    viewModel.ExcluiPedidos();
                    break;

                case Key.F5:
                    viewModel.Atualiza();
                    break;
            }
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Atualiza();
        }

        private void dpDataInicial_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The picker only helps fill the text box; the filter value is whatever the bound text
            // box holds.
            var datePicker = sender as DatePicker;
            var tbDataInicial = this.tbDataInicial;

            // Nothing is written when the selection is null, which also covers the picker being
            // cleared further down.
            if (datePicker.SelectedDate == null)
                return;

            // Day and month are padded to two digits and the year has four; the "/" in a custom
            // format prints the current culture's date separator.
            tbDataInicial.Text = datePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            // A TextBox binding normally updates its source when focus leaves, so the value is
            // pushed now to reach the view model at once.
            tbDataInicial.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            datePicker.Text = "";
        }

        private void dpDataFinal_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            var datePicker = sender as DatePicker;
            var tbDataFinal = this.tbDataFinal;

            if (datePicker.SelectedDate == null)
                return;

            // Same steps as the start date: format the date, push it through the binding, then
            // clear the picker.
            tbDataFinal.Text = datePicker.SelectedDate.Value.ToString("dd/MM/yyyy");
            tbDataFinal.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            datePicker.Text = "";
        }

        private void btEmpresas_OnClick(object sender, RoutedEventArgs e)
        {
            // While the popup's list is still null, its lists and current selection are copied
            // from the view model and the handler is subscribed; later clicks only reopen the
            // popup.
            if (selecaoDeEmpresasUserControl.ViewModel.Empresas == null)
            {
                selecaoDeEmpresasUserControl.ViewModel.Empresas = viewModel.Empresas;
                // The popup starts with the company ids already in the view model's filter.
                selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados = viewModel.IdsEmpresasSelecionadas;
                selecaoDeEmpresasUserControl.ViewModel.PropertyChanged += selecaoDeEmpresas_PropertyChanged;
            }

            popupEmpresas.IsOpen = true;
        }

        /// <summary>
        /// Ids and display names are relayed separately, each when its own property changes in the
        /// popup.
        /// </summary>
        private void selecaoDeEmpresas_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelecaoDeEmpresasViewModel.IdsSelecionados):
                    viewModel.IdsEmpresasSelecionadas = selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados;
                    break;
                case nameof(SelecaoDeEmpresasViewModel.NomesSelecionados):
                    viewModel.NomesDasEmpresasSelecionadas = selecaoDeEmpresasUserControl.ViewModel.NomesSelecionados;
                    break;
            }
        }

        private void btClientes_OnClick(object sender, RoutedEventArgs e)
        {
            // Same lazy setup as the company popup, for clients and suppliers.
            if (selecaoDeClientesUserControl.ViewModel.ClientesFornecedores == null)
            {
                selecaoDeClientesUserControl.ViewModel.ClientesFornecedores = viewModel.Clientes;
                selecaoDeClientesUserControl.ViewModel.IdsSelecionados = viewModel.IdsClientesSelecionados;
                selecaoDeClientesUserControl.ViewModel.PropertyChanged += selecaoDeClientes_PropertyChanged;
            }

            popupClientes.IsOpen = true;
        }

        private void selecaoDeClientes_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelecaoDeClientesFornecedoresViewModel.IdsSelecionados):
                    viewModel.IdsClientesSelecionados = selecaoDeClientesUserControl.ViewModel.IdsSelecionados;
                    break;
                case nameof(SelecaoDeClientesFornecedoresViewModel.NomesSelecionados):
                    viewModel.NomesDosClientesSelecionados = selecaoDeClientesUserControl.ViewModel.NomesSelecionados;
                    break;
            }
        }

        private void btProdutos_OnClick(object sender, RoutedEventArgs e)
        {
            // Same lazy setup, for stock items.
            if (selecaoDeItensDeEstoqueUserControl.ViewModel.ItensDeEstoque == null)
            {
                selecaoDeItensDeEstoqueUserControl.ViewModel.ItensDeEstoque = viewModel.ItensDeEstoque;
                selecaoDeItensDeEstoqueUserControl.ViewModel.IdsSelecionados = viewModel.IdsItensDeEstoqueSelecionados;
                selecaoDeItensDeEstoqueUserControl.ViewModel.PropertyChanged +=
                    selecaoDeItensDeEstoque_PropertyChanged;
            }

            popupProdutos.IsOpen = true;
        }

        private void selecaoDeItensDeEstoque_PropertyChanged(object sender,
            System.ComponentModel.PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case nameof(SelecaoDeItensDeEstoqueViewModel.IdsSelecionados):
                    viewModel.IdsItensDeEstoqueSelecionados = selecaoDeItensDeEstoqueUserControl.ViewModel.IdsSelecionados;
                    break;
                case nameof(SelecaoDeItensDeEstoqueViewModel.NomesSelecionados):
                    viewModel.NomesDosItensDeEstoqueSelecionados = selecaoDeItensDeEstoqueUserControl.ViewModel.NomesSelecionados;
                    break;
            }
        }

        private void btCancelar_OnClick(object sender, RoutedEventArgs e)
        {
            // The view model's current company ids are read before CancelaFiltro runs, and the
            // popup is reset to them; with the handler subscribed, this assignment may relay the
            // same ids straight back.
            selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados = viewModel.IdsEmpresasSelecionadas;
            viewModel.CancelaFiltro();
        }

        private void btOk_OnClick(object sender, RoutedEventArgs e)
        {
            // The chosen ids are already in the view model, so this applies the filter.
            viewModel.AplicaFiltro();
        }

        private void miExportarParaExcel_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                viewServices.ShowWaitCursor();
                // The grid itself is exported, so the file holds the columns as they are currently
                // set up.
                WpfXlsViewer.View(gridPedidos, Context.NomeDoAplicativo, "254 - Pedidos de Venda");
                viewServices.ShowDefaultCursor();
            }
            catch (Exception exception)
            {
                viewServices.ShowError(exception);
            }
        }

        private void miExportarParaPdf_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var formConfig = new GRBase.generico.FConfiguraImpressao();
                // Cancelling skips the wait cursor, but the finally block still resets it.
                if (formConfig.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                viewServices.ShowWaitCursor();

                var pagesizeIndex = formConfig.cbPapel.SelectedIndex;
                // Only the exact text "Paisagem" sets landscape to true.
                var landscape = formConfig.cbOrientacao.Text == "Paisagem";

                PdfViewer.View(FileWriter.Write(
                    WpfPdfBuilder.Build(pagesizeIndex, gridPedidos, "Pedidos de Venda", null, Context.NomeDoAplicativo,
                        landscape)));
            }
            catch (Exception exception)
            {
                viewServices.ShowError(exception);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void tbDataFinal_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (System.Windows.Controls.TextBox)sender;
            // SelectAll is queued on the dispatcher so it runs after focus handling finishes,
            // which keeps a mouse click that places the caret from undoing the selection.
            textBox.Dispatcher.BeginInvoke((Action)(() => { textBox.SelectAll(); }));
        }

        private void tbDataInicial_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (System.Windows.Controls.TextBox)sender;
            textBox.Dispatcher.BeginInvoke((Action)(() => { textBox.SelectAll(); }));
        }

        private void btIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.IncluiPedido(EditaPedido);
        }

        private void btAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraPedido(EditaPedido);
        }

        private void gridPedidos_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // The built-in sort is suppressed; the view model sorts by the column's member path
            // and the arrow mirrors the collection's resulting direction.
            e.Handled = true;
            viewModel.Ordena(e.Column.SortMemberPath);
            e.Column.SortDirection = viewModel.Pedidos.SortDirection;
        }

        private void gridPedidos_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Cast requires every selected row to be a PedidoVM, or it throws
            // InvalidCastException.
            viewModel.PedidosSelecionados = gridPedidos.SelectedItems.Cast<VendasPorPedidoViewModel.PedidoVM>().ToList();
        }

        private void gridPedidos_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.AlteraPedido(EditaPedido);
        }

        private void miSelecionarColunas_OnClick(object sender, RoutedEventArgs e)
        {
            var view = new SelecaoDeColunasView(gridPedidos, GetType().Name);
            // A null dialog result counts as false, so the layout is refreshed only after
            // confirmation.
            if (view.ShowDialog().GetValueOrDefault())
            {
                gridPedidos.UpdateLayout();
            }
        }

        private void miExcluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.ExcluiPedidos();
        }

        private void btExportar_OnClick(object sender, RoutedEventArgs e)
        {
            popupExportar.IsOpen = true;
        }

        private void btMaisAcoes_OnClick(object sender, RoutedEventArgs e)
        {
            popupMaisAcoes.IsOpen = true;
        }
    }
}
