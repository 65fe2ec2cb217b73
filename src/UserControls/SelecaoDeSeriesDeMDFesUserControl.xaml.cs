using System.Windows;
using System.Windows.Controls;
using GarraNo.ViewModels;

namespace GarraNo.UserControls
{
    /// <summary>
    /// The MDF-e series (state registrations) to tick in the manifests' filter; the header box
    /// ticks or unticks them all.
    /// </summary>
    public partial class SelecaoDeSeriesDeMDFesUserControl : UserControl
    {
        public SelecaoDeSeriesDeMDFesViewModel ViewModel { get; } = new SelecaoDeSeriesDeMDFesViewModel();

        public SelecaoDeSeriesDeMDFesUserControl()
        {
            InitializeComponent();
            DataContext = ViewModel;
        }

        private void cbTodas_OnClick(object sender, RoutedEventArgs e)
        {
            ViewModel.ComutaMarcacoes();
        }
    }
}
