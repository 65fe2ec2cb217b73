/*
 * Lets the user choose purchase invoices within a date range that the caller supplies and that can
 * be edited in two date text boxes. Each date picker writes its choice into the matching text box,
 * and each text box selects its whole content on focus so a new date can be typed over it. Grid
 * selection changes are mirrored into the view model. OK or a double-click closes the window with
 * DialogResult true once AplicaSelecao succeeds, after which NotaSelecionada holds the result.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GRBase;
using DataTransfer.DTO;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;

namespace GarraNo.Views
{
    public partial class SelecaoDeNotaFiscalDeCompraView : Window
    {
        private readonly SelecaoDeNotaFiscalDeCompraViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();
        public NotaFiscalDeCompraDTO NotaSelecionada => viewModel.NotaSelecionada;

        public SelecaoDeNotaFiscalDeCompraView(System.DateTime dataInicial, System.DateTime dataFinal)
        {
            InitializeComponent();
            viewModel = new SelecaoDeNotaFiscalDeCompraViewModel(viewServices, dataInicial, dataFinal);
            DataContext = viewModel;
            Height = SystemParameters.PrimaryScreenHeight * 0.85;
            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        public bool EditaCondutor(CondutorDTO condutor)
        {
            return new CondutorView(condutor, false) {Owner = this}.ShowDialog() == true;
        }

        #region Eventos da UI

        private void dpDataInicial_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;

            TextBox tb = tbDataInicial;
            if (dp.SelectedDate is null)
            {
                return;
            }

            // Formats the date as day/month/year and updates the bound source immediately;
            // clearing the picker re-enters this handler with no date, which the null check stops.
            tb.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            dp.Text = "";
        }

        private void dpDataFinal_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;

            TextBox tb = tbDataFinal;
            if (dp.SelectedDate is null)
            {
                return;
            }

            tb.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            dp.Text = "";
        }

        private void tbDataFinal_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox) sender;
            // SelectAll is queued on the dispatcher so it runs after the click that gave focus,
            // which would otherwise place the caret and drop the selection.
            textBox.Dispatcher.BeginInvoke(new System.Action(() => { textBox.SelectAll(); }));
        }

        private void tbDataInicial_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox) sender;
            textBox.Dispatcher.BeginInvoke(new System.Action(() => { textBox.SelectAll(); }));
        }

        private void gridNotas_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The non-generic SelectedItems list is cast to NotaVM rows and replaces the view
            // model's list on every change.
            viewModel.NotasSelecionadas =
                ((System.Collections.IEnumerable) gridNotas.SelectedItems).Cast<SelecaoDeNotaFiscalDeCompraViewModel.NotaVM>().ToList();
        }

        private void gridNotas_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (viewModel.AplicaSelecao())
            {
                DialogResult = true;
            }
        }


        private void btOk_OnClick(object sender, RoutedEventArgs e)
        {
            if (viewModel.AplicaSelecao())
            {
                DialogResult = true;
            }
        }
        #endregion
    }
}
