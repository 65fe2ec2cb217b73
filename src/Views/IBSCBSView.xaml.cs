/*
 * A modal window for editing IBS/CBS tax data, built from the tax DTO, the calculation parameters
 * and a read-only flag. It limits its height to the screen, centers itself horizontally once it is
 * loaded, and saves through the view model, setting DialogResult to true only when Salva succeeds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using static DataTransfer.DTO.IbsCbsIsDTO;
using GRIbsCbs.CalculadoraIbsCbs;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    public partial class IBSCBSView : Window
    {
        private readonly IBSCBSViewModel viewModel;

        public IBSCBSView(IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta)
        {
            InitializeComponent();
            DataContext = viewModel = new IBSCBSViewModel(imposto, parametrosCalculo, isModoConsulta);
            // Caps the height at 90% of the primary screen, for example 972 px on a 1080 px
            // screen.
            MaxHeight = SystemParameters.PrimaryScreenHeight * 0.9;

            MaterialDesignThemes.Wpf.ElevationAssist.SetElevation(this, MaterialDesignThemes.Wpf.Elevation.Dp0);
        }

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            // ActualWidth is known only after layout, which is why this runs in Loaded. With a
            // work area at Left 0 and 1920 wide, an 800-wide window gets Left 560.
            Left = SystemParameters.WorkArea.Left + ((SystemParameters.WorkArea.Width - ActualWidth) / 2);
        }

        private void textBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Dispatcher.BeginInvoke(new Action(() => { textBox.SelectAll(); }));
        }

        private void btSalvar_OnClick(object sender, RoutedEventArgs e)
        {
            // Focusing the button makes the control being edited lose focus before the view model
            // saves.
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
            {
                btSalvar.Focus();
            }

            if (this.viewModel.Salva())
            {
                this.DialogResult = true;
            }
        }
    }
}
