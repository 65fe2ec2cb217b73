/*
 * Code-behind for a WPF control bound to a NotaFiscalDeSaidaViewModel, offering a searchable combo
 * box of delivery-location options and a button menu. Key presses in the combo box restart a 600
 * ms timer. When the timer fires, the view model's option list is searched over three properties
 * using the typed text. The include, edit and refresh menu items each hand off to one view-model
 * method.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GRBase;
using GarraNo.ViewModels;

namespace GarraNo.UserControls
{
    /// <summary>
    /// Interaction logic for LocalDeEntregaUserControl.xaml
    /// </summary>
    public partial class LocalDeEntregaUserControl : UserControl
    {
        private readonly NotaFiscalDeSaidaViewModel viewModel;
        private readonly ViewServices view = new ViewServices();
        /// <summary>
        /// Debounce timer: each key press restarts it, so it ticks only once typing has paused for
        /// 600 ms.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Property names handed to the option list's Search; the matching itself is done by that
        /// call.
        /// </summary>
        private readonly List<string> locaisDeEntregaSearchProperties =
            new List<string>{ "NomeFantasia", "Nome", "CpfCnpjFormatado" };
        
        public LocalDeEntregaUserControl(NotaFiscalDeSaidaViewModel viewModel)
        {
            this.viewModel = viewModel;
            
            InitializeComponent();
            this.DataContext = viewModel;
        }
        
        /// <summary>
        /// Tick is attached only here, so searches can start only after the control has loaded;
        /// Stop leaves the timer idle until the first key press.
        /// </summary>
        private void userControl_OnLoaded(object sender, RoutedEventArgs e)
        {
            timer.Tick += timer_Tick;
            timer.Interval = new TimeSpan(0, 0, 0, 0, 600);
            timer.Stop();
        }
        
        private void cbLocalDeEntrega_OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab and Return do not restart the timer, so leaving the field or confirming a choice
            // starts no new search.
            if (e.Key == Key.Tab || e.Key == Key.Return)
                return;
            
            // Stop then Start resets the countdown: typing three keys 200 ms apart gives a single
            // tick 600 ms after the last key.
            timer.Stop();
            timer.Start();
        }
        
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Stopped first so each pause produces one search instead of one every 600 ms.
                timer.Stop();
                view.ShowWaitCursor();
                viewModel.OpcoesDeLocaisDeEntrega.Search(locaisDeEntregaSearchProperties, cbLocalDeEntrega.Text);
                // The drop-down opens only when there is text; an empty box leaves it closed.
                cbLocalDeEntrega.IsDropDownOpen = !string.IsNullOrEmpty(cbLocalDeEntrega.Text);
                cbLocalDeEntrega.SelectedIndex = -1;
            }
            catch (Exception exception)
            {
                view.ShowError(exception);
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }
        
        private void btLocalDeEntrega_Click(object sender, RoutedEventArgs e)
        {
            // Opens the button's menu of the include, edit and refresh options.
            btLocalDeEntrega.ContextMenu.IsOpen = true;
        }

        private void btLocalDeEntregaIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.IncluiLocalDeEntrega();
        }
        
        private void btLocalDeEntregaAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraLocalDeEntrega();
        }
        
        private void btLocalDeEntregaAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            // Focus moves to the button before the refresh, so the previously focused field loses
            // focus first.
            btLocalDeEntregaAtualizar.Focus();
            
            viewModel.AtualizaOpcoesDeLocaisDeEntrega();
        }
    }
}
