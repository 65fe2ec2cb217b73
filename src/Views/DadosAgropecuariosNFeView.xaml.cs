/*
 * A modal WPF window for editing agricultural data on an outgoing invoice. It builds a
 * DadosAgropecuariosNFeViewModel from the DTO and a read-only flag, and every handler delegates to
 * that view model. Saving works the same from the button or the Return key: focus moves to the
 * save button, then Salva runs, and DialogResult is set to true only when it succeeds. Adding and
 * removing "defensivo" rows also go to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using GarraNo.ViewModels;
using Presentation.Infra.Wpf;

namespace GarraNo.Views
{
    /// <summary>
    /// Interaction logic for DadosAgropecuariosNFeView.xaml
    /// </summary>
    public partial class DadosAgropecuariosNFeView : Window
    {
        #region Construtores

        /// <summary>
        /// Created once in the constructor and shared by every handler below.
        /// </summary>
        readonly DadosAgropecuariosNFeViewModel viewModel;

        public DadosAgropecuariosNFeView(DataTransfer.DTO.NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios, bool isModoConsulta)
        {
            InitializeComponent();
            viewModel = new DadosAgropecuariosNFeViewModel(dadosAgropecuarios, isModoConsulta);
            // Assigned after InitializeComponent so the XAML bindings resolve against this view
            // model.
            DataContext = viewModel;
        }

        #endregion Construtores

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {

        }
        private void Window_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only releasing Return triggers a save, and other keys are ignored.
            if (e.Key != System.Windows.Input.Key.Return)
            {
                return;
            }
            // Focusing the button first makes the control being edited lose focus before Salva
            // runs.
            this.btSalvar.Focus();
            this.btSalvar_Click(sender, e);
        }
        private void btSalvar_Click(object sender, RoutedEventArgs e)
        {
            // As the default button it can be activated by Enter without gaining focus, so it is
            // focused explicitly for the same lost-focus reason.
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
            {
                btSalvar.Focus();
            }

            // On failure DialogResult stays unset and the window stays open.
            if (this.viewModel.Salva())
            {
                this.DialogResult = true;
            }
        }
        private void cell_OnGotFocus(object sender, RoutedEventArgs e)
        {
            // Marked handled so the focus event does not bubble further up the visual tree.
            e.Handled = true;
            var cell = (DataGridCell)sender;
            if (cell == null)
            {
                return;
            }
            cell.SelectContent();
        }
        private void textBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            // The selection is deferred through the dispatcher so it runs after focus handling
            // finishes, where a mouse click would otherwise replace it with a caret.
            textBox.Dispatcher.BeginInvoke(new Action(() => { textBox.SelectAll(); }));
        }
        private void btIncluirDefensivo_OnClick(object sender, RoutedEventArgs e)
        {            
            this.viewModel.AdicionaDefensivo();
        }
        private void btExcluirDefensivo_OnClick(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the row's DefensivoVM, and for any other context the
            // `as` cast passes null.
            var defensivo = ((FrameworkElement)sender).DataContext as DadosAgropecuariosNFeViewModel.DefensivoVM;
            this.viewModel.ExcluiDefensivo(defensivo);
        }        
    }
}
