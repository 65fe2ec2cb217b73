/*
 * Hosts the vehicle editing dialog, with VeiculoViewModel handling saving and owner changes.
 * Adding or changing an owner hands the view model EditaProprietario as a callback, which opens a
 * modal owner dialog. Typing in the owner combo box is debounced by a DispatcherTimer, and the
 * search runs only after a pause. Pressing Enter anywhere in the window saves, and a successful
 * save closes the dialog with a true result.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using GRBase;
using DataTransfer.DTO;
using GarraNo.ViewModels;

namespace GarraNo.Views {
    public partial class VeiculoView : Window {

        private readonly VeiculoViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();
        private readonly DispatcherTimer timerProprietarios = new DispatcherTimer();
        /// <summary>
        /// Property names passed to the owner search as the fields to match against.
        /// </summary>
        private readonly List<string> proprietariosSearchProperties = new List<string>() { "Descricao" };

        public VeiculoView(VeiculoDTO veiculo, bool isModoConsulta) {
            InitializeComponent();
            viewModel = new VeiculoViewModel(viewServices, veiculo, isModoConsulta);
            DataContext = viewModel;
        }

        public bool EditaProprietario(ProprietarioDeVeiculoDTO proprietario) {
            var view = new ProprietarioDeVeiculoView(proprietario, false) { Owner = this };
            // Returns false both on cancel and when the dialog closes without a result, because
            // GetValueOrDefault maps null to false.
            return view.ShowDialog().GetValueOrDefault();
        }

        private void view_OnLoaded(object sender, RoutedEventArgs e) {
            timerProprietarios.Tick += timerProprietarios_Tick;
            // Each keystroke restarts the timer, so with keys 300 ms apart the search runs only
            // once, 600 ms after the last key.
            timerProprietarios.Interval = new TimeSpan(0, 0, 0, 0, 600);
            timerProprietarios.Stop();

            tbPlaca.Focus();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e) {
            if (e.Key != Key.Return) return;
            // Focusing the button first moves focus off the edited field, so values that commit on
            // lost focus reach the view model before Salva.
            btSalvar.Focus();
            btSalvar_Click(sender, e);
        }

        private void btSalvar_Click(object sender, RoutedEventArgs e) {
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
                btSalvar.Focus();
            if (viewModel.Salva()) this.DialogResult = true;
        }

        private void btIncluirProprietario_OnClick(object sender, RoutedEventArgs e) {
            viewModel.IncluiProprietario(this.EditaProprietario);
        }
        private void btAlterarProprietario_OnClick(object sender, RoutedEventArgs e) {
            btAlterarProprietario.Focus();
            viewModel.AlteraProprietario(this.EditaProprietario);
        }
        private void btAtualizarProprietarios_OnClick(object sender, RoutedEventArgs e) {
            btAtualizarProprietarios.Focus();
            viewModel.AtualizaProprietarios();
        }
        private void btDesvincularProprietario_OnClick(Object sender, RoutedEventArgs e) {
            viewModel.DesvinculaProprietario();
        }

        private void cbProprietario_OnPreviewKeyDown(Object sender, KeyEventArgs e) {
            // Tab and Return move or confirm without starting a new search.
            if (e.Key == Key.Tab || e.Key == Key.Return) return;
            // Stop followed by Start restarts the full interval.
            timerProprietarios.Stop();
            timerProprietarios.Start();
        }

        private void timerProprietarios_Tick(object sender, EventArgs e) {
            try {
                // Stopping here makes the search run once per pause rather than repeatedly.
                timerProprietarios.Stop();
                viewServices.ShowWaitCursor();
                viewModel.Proprietarios.Search(proprietariosSearchProperties, cbProprietario.Text);
                // The drop-down opens only when there is text to filter by.
                cbProprietario.IsDropDownOpen = !String.IsNullOrEmpty(cbProprietario.Text);
                cbProprietario.SelectedIndex = -1;
            } catch (Exception ex) {
                viewServices.ShowError(ex);
            } finally {
                viewServices.ShowDefaultCursor();
            }
        }

        private void textBox_OnGotFocus(object sender, RoutedEventArgs e) {
            var textBox = (TextBox)sender;
            // SelectAll is deferred with BeginInvoke so that the focus and mouse handling still in
            // progress cannot clear the selection right after it is made.
            textBox.Dispatcher.BeginInvoke(new Action(() => { textBox.SelectAll(); }));
        }
    }
}
