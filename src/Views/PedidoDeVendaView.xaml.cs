/*
 * Edits a sales order in a window whose controls bind to a PedidoDeVendaViewModel built from the
 * given order. Click handlers forward to the view model, and where a step needs a dialog the view
 * passes EditaCliente or SelecionaProdutos as a callback, so the view model never opens windows
 * itself. Typing in the client combo box restarts a 600 ms timer whose tick runs one search. A
 * successful Salva closes the window with DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GRBase;
using DataTransfer.DTO;
using GRBase.cadastro.Views;
using GRBase.selecao;
using GRBase.selecao.Views;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;
using GarraNo.Builders;
using PdfUtility;

namespace GarraNo.Views
{
    public partial class PedidoDeVendaView : Window
    {
        private readonly PedidoDeVendaViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();

        public PedidoDeVendaView(PedidoDeVendaDTO pedido)
        {
            InitializeComponent();
            DataContext = viewModel = new PedidoDeVendaViewModel(viewServices, pedido);
            // Sizes the window to 85% of the primary screen height, e.g. 918 units on a screen
            // 1080 high.
            Height = SystemParameters.PrimaryScreenHeight * 0.85;
            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        /// <summary>
        /// Opens the client form modally and returns true only when it closes with OK; the using
        /// block disposes the form either way. The view model gets this as the edit callback for
        /// including and altering clients.
        /// </summary>
        public bool EditaCliente(ClienteFornecedorDTO cliente)
        {
            using (ClienteFornecedorView frm = new ClienteFornecedorView(cliente, false))
            {
                frm.ShowDialog();
                return frm.DialogResult == System.Windows.Forms.DialogResult.OK;
            }
        }

        /// <summary>
        /// Returns null when the selection dialog is cancelled or closed, otherwise the items the
        /// user picked from the given list.
        /// </summary>
        public List<ItemDeEstoqueDTO> SelecionaProdutos(List<ItemDeEstoqueDTO> produtos)
        {
            SelecaoDeItensDeEstoqueView selecao = new SelecaoDeItensDeEstoqueView(produtos) { Owner = this };
            if (selecao.ShowDialog() != true)
            {
                return null;
            }

            return selecao.ItensSelecionados;
        }

        #region Eventos da View

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The timer is wired here and left stopped, so no search runs until the first key
            // press.
            timerProprietarios.Tick += timerClientes_Tick;
            timerProprietarios.Interval = new TimeSpan(0, 0, 0, 0, 600);
            timerProprietarios.Stop();

            cbEmpresa.Focus();
        }

        private readonly System.Windows.Threading.DispatcherTimer timerProprietarios = new System.Windows.Threading.DispatcherTimer();
        private void timerClientes_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopping first makes each burst of typing produce a single search.
                timerProprietarios.Stop();
                viewServices.ShowWaitCursor();

                viewModel.Clientes.Search(clientesSearchProperties, cbCliente.Text);
                // Opens the list only when there is text to match, and clears the selection so the
                // previously chosen client does not stay selected over the new results.
                cbCliente.IsDropDownOpen = !string.IsNullOrEmpty(cbCliente.Text);
                cbCliente.SelectedIndex = -1;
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

        private readonly List<string> clientesSearchProperties = new List<string> { "Nome", "NomeFantasia", "CpfCnpjFormatado" };
        /// <summary>
        /// Debounces the search: each key press restarts the 600 ms countdown, so typing several
        /// letters quickly triggers one search 600 ms after the last. Tab and Return are skipped so
        /// that leaving or confirming the field does not search again.
        /// </summary>
        private void cbCliente_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab || e.Key == Key.Return)
            {
                return;
            }

            timerProprietarios.Stop();
            timerProprietarios.Start();
        }


        private void btSalvar_OnClick(object sender, RoutedEventArgs e)
        {
            // When Enter fires the default button, focus stays in the current field; moving focus
            // to Salvar commits that field's bound value before Salva reads the order.
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
            {
                btSalvar.Focus();
            }

            if (viewModel.Salva())
            {
                // Setting DialogResult closes the window and makes ShowDialog return true; on
                // failure the window stays open.
                DialogResult = true;
            }
        }

        private void btIncluirCliente_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.IncluiCliente(EditaCliente);
        }

        private void btAlterarCliente_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraCliente(EditaCliente);
        }

        private void btAtualizarClientes_OnClick(object sender, RoutedEventArgs e)
        {
            // Moving focus off the field being edited commits its binding before the client list
            // is reloaded.
            btAtualizarClientes.Focus();
            viewModel.AtualizaClientes();
        }

        private void dpDataDeEmissao_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;

            TextBox tb = tbDataDeEmissao;
            if (dp.SelectedDate is null)
            {
                return;
            }

            // Writes the picked date as day/month/year and pushes it to the bound property at
            // once, without waiting for the text box to lose focus. Clearing the picker afterwards
            // raises this handler again with no date, which the null check ends.
            tb.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            dp.Text = "";
        }
        #endregion

        private void btAdicionarItem_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AdicionaItens(SelecionaProdutos);
        }

        private void btRemoverItens_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.RemoveItens();
        }

        private void btLimparLocalDeArmazenagem_OnClick(object sender, RoutedEventArgs e)
        {
            // The button sits in an item row, so its DataContext is that row's ItemVM.
            PedidoDeVendaViewModel.ItemVM itemVM = ((FrameworkElement)sender).DataContext as PedidoDeVendaViewModel.ItemVM;
            itemVM.IdLocalDeArmazenagem = null;
        }

        private void btSelecionarLavoura_OnClick(object sender, RoutedEventArgs e)
        {
            PedidoDeVendaViewModel.ItemVM itemVM = ((FrameworkElement)sender).DataContext as PedidoDeVendaViewModel.ItemVM;

            FSelecionaLavoura selecao = new FSelecionaLavoura(viewModel.RecuperaLavouras(itemVM.IdItemDeEstoque));
            selecao.ShowDialog();
            if (selecao.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                selecao.Dispose();
                return;
            }
            DataTransfer.Proxy.LavouraProxy lavoura = selecao.LavouraSelecionada;
            // InfoLavoura is set on the underlying item, so NotifyAll is needed for the row to
            // show the new farm and plot.
            itemVM.Item.InfoLavoura = new PedidoDeVendaDTO.Lavoura() {CodigoDoTalhao = lavoura.CodigoDoTalhao, Id = lavoura.Id, NomeDaFazenda = lavoura.NomeDaFazenda };
            itemVM.NotifyAll();
        }

        private void btLimparLavoura_OnClick(object sender, RoutedEventArgs e)
        {
            PedidoDeVendaViewModel.ItemVM itemVM = ((FrameworkElement)sender).DataContext as PedidoDeVendaViewModel.ItemVM;
            itemVM.Item.InfoLavoura = null;
            itemVM.NotifyAll();
        }

        private void btExportarPdf_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Builds the PDF from the current order, writes it through FileWriter and opens
                // the written result in the viewer; failures are shown as errors.
                PdfViewer.View(Facilities.classes.FileWriter.Write(PedidoDeVendaPdfBuilder.Write(viewModel.PedidoDeVenda)));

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
    }
}
