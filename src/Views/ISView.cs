/*
 * Edits a tax DTO in a WPF window whose DataContext is an ISViewModel built from it; saving closes
 * it with a true result only when Salva succeeds.
 */
using static DataTransfer.DTO.IbsCbsIsDTO;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GarraNo.Views
{
    public partial class ISView : Window
    {
        private readonly ISViewModel viewModel;

        public ISView(IsDTO imposto)
        {
            InitializeComponent();
            DataContext = viewModel = new ISViewModel(imposto);
            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
        }

        private void textBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            // Queued on the dispatcher so the selection runs after focus handling ends, not before
            // it.
            textBox.Dispatcher.BeginInvoke(new Action(() => { textBox.SelectAll(); }));
        }

        private void btSalvar_OnClick(object sender, RoutedEventArgs e)
        {
            // Moving focus here makes an edited TextBox lose focus, pushing its bound value before
            // Salva runs.
            if (btSalvar.IsDefault && !btSalvar.IsFocused) btSalvar.Focus();

            if (viewModel.Salva())
                DialogResult = true;
        }
    }
}
