/*
 * Window for confirming a delivery. The constructor builds the view model from a DTO and a
 * consult-mode flag and binds it as the DataContext. Most handlers just forward clicks to view
 * model methods. The view handles what needs the UI: a modal table picker passed to the view model
 * as a callback, copying a picked date into a bound text box, select-all on focus, and window
 * placement. Saving sets DialogResult to true only when the view model reports success, while
 * deleting always closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Domain.selectable;
using GRBase;
using GRBase.generico.Views;
using DTO = DataTransfer.DTO;
using GarraNo.ViewModels;
using MaterialDesignThemes.Wpf;
using Button = System.Windows.Controls.Button;
using Screen = System.Windows.Forms.Screen;
using TextBox = System.Windows.Controls.TextBox;

namespace GarraNo.Views
{
    public partial class ConfirmacaoDeEntregaView : Window
    {
        /// <summary>
        /// Preselects the table of the current output classification, or id 0 when there is none.
        /// Returns the chosen item only when the dialog ends with OK, otherwise null.
        /// </summary>
        public SelectableItem SelecionaTabelaDeClassificacao(ExtendedSelectableList opcoes)
        {
            int itemId = viewModel.ClassificacaoDeSaida?.IdTabela ?? 0;
            var opcao = new SelecionaItemView("Selecione a tabela", opcoes, itemId);

            opcao.ShowDialog();
            SelectableItem escolhido = (opcao.DialogResult == System.Windows.Forms.DialogResult.OK) ? opcao.ItemSelecionado : null;
            // The chosen item is read into a local before the dialog is disposed, so the value
            // returned is the one taken before disposal.
            opcao.Dispose();

            return escolhido;
        }

        public ConfirmacaoDeEntregaView(DTO.ConfirmacaoDeEntregaDTO confirmacao, bool isModoConsulta)
        {
            InitializeComponent();

            // viewServices already exists here, because field initializers run before the
            // constructor body. The readonly viewModel can only be assigned in this constructor.
            viewModel = new ConfirmacaoDeEntregaViewModel(viewServices, confirmacao, isModoConsulta);
            
            DataContext = viewModel;
            // Caps the height at 95% of the work area, e.g. 1040 px gives 988 px, so the window
            // fits on screen.
            MaxHeight = SystemParameters.WorkArea.Height * 0.95;
            ElevationAssist.SetElevation(this, Elevation.Dp0);
        }

        private readonly ViewServices viewServices = new ViewServices();
        private readonly ConfirmacaoDeEntregaViewModel viewModel = null;

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            // This runs on Loaded because ActualWidth is only known after layout. Example: a work
            // area with Left 0 and Width 1920 and a window 800 wide gives Left = 0 + (1920 - 800)
            // / 2 = 560, with Top fixed at 10.
            var relPosition = Screen.PrimaryScreen.WorkingArea;

            Left = relPosition.Left + (relPosition.Width - ActualWidth) / 2;
            Top = 10;
        }

        private void btSalvar_OnClick(object sender, RoutedEventArgs e)
        {
            // When Enter triggers the default button, the focused text box may not have lost focus
            // yet. Moving focus here lets bindings on the default LostFocus trigger commit their
            // text before saving.
            if (btSalvar.IsDefault && !btSalvar.IsFocused) {
                btSalvar.Focus();
            }
            // Setting DialogResult closes a modal window. When the save fails, the window stays
            // open.
            if (viewModel.SalvaConfirmacao()) {
                DialogResult = true;
            }
        }
        private void btExcluir_OnClick(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so a ShowDialog caller gets false.
            viewModel.ExcluiConfirmacao();
            Close();
        }

        private void dpDataDaEntrega_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e) {
            DatePicker dp = sender as DatePicker;
            TextBox textBox = tbDataDaEntrega;

            // A cleared date changes nothing. If clearing dp.Text below empties SelectedDate, the
            // re-raised event stops here.
            if (!dp.SelectedDate.HasValue)
                return;

            // Writes the date as dd/MM/yyyy and pushes it to the source at once, because the text
            // box may not have focus. The picker is then cleared, so the text box holds the value.
            textBox.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            dp.Text = "";
        }

        private void btVoltarItem_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.RetrocedeItem();
            
        }

        private void btAvancarItem_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AvancaItem();
        }

        private void tbPesoBrutoEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            // Selecting all on focus lets typing replace the old value. The handlers below do the
            // same for other fields.
            TextBox tb = (TextBox)sender;
            if (tb != null) tb.SelectAll();
        }

        private void tbTaraEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            TextBox tb = (TextBox)sender;
            if (tb != null) tb.SelectAll();
        }

        private void tbValorTotalEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void tbValorUnitarioEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void tbQuantidadeEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void tbNumeroDeVolumesEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void tbPesoBrutoVolumeEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void tbPesoLiquidVolumeEntrada_OnGotKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e) {
            var tb = (TextBox) sender;
            if (tb != null)
                tb.SelectAll();
        }

        private void gridClassificacaoEntrada_OnBeginningEdit(object sender, System.Windows.Controls.DataGridBeginningEditEventArgs e) {
            // Blocks editing of the last row only, e.g. with 4 items, row index 3 cannot be
            // edited.
            e.Cancel = e.Row.GetIndex() == gridClassificacaoEntrada.Items.Count - 1;
        }

        private void btCopiarQuantidadesEValores_OnClick(object sender, RoutedEventArgs e) {
            viewModel.CopiaQuantidadesEValores();
        }

        private void btCopiarPesoLiquido_OnClick(object sender, RoutedEventArgs e) {
            viewModel.CopiaPesoLiquido();
        }

        private void btCopiarPesoLimpoESeco_OnClick(object sender, RoutedEventArgs e) {
            viewModel.CopiaPesoLimpoESeco();
        }

        private void btCopiarVolumes_OnClick(object sender, RoutedEventArgs e) {
            viewModel.CopiaVolumes();
        }

        private void btIncluirClassificacaoDeEntrada_OnClick(object sender, RoutedEventArgs e) {
            // Passes the picker method so the view model can ask the user for a table.
            viewModel.IncluiClassificacaoDeEntrada(SelecionaTabelaDeClassificacao);
        }

        private void btExcluirClassificacaoDeEntrada_OnClick(object sender, RoutedEventArgs e) {
            viewModel.ExcluiClassificacaoDeEntrada();
        }

        private void btApropriarPorContrato_OnClick(object sender, RoutedEventArgs e) {
            viewModel.IniciaApropriacaoPorContrato();
        }
        
        private void btIncluirApropriacao_OnClick(object sender, RoutedEventArgs e) {
            viewModel.IncluiApropriacaoPorContrato();
        }

        private void btRemoverApropriacao_OnClick(object sender, RoutedEventArgs e) {
            // The clicked button's DataContext is the appropriation row. The as cast gives null
            // for any other type, and that value is passed on unchanged.
            var o = ((FrameworkElement)sender).DataContext as ConfirmacaoDeEntregaViewModel.ApropriacaoPorContratoVM;
            viewModel.RemoveApropriacaoPorContrato(o);
        }
    }
}
