/*
 * Dialog for editing a RegraDeParcelamentoDTO through a RegraDeParcelamentoViewModel set as
 * DataContext. Escape closes it, and Enter runs the same apply path as the button. It closes with
 * DialogResult true only when AplicaParcelamento succeeds.
 */
using System.Windows;
using System.Windows.Input;
using DataTransfer.DTO;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
  public partial class RegraDeParcelamentoView : Window
  {
    private readonly RegraDeParcelamentoViewModel viewModel;

    public RegraDeParcelamentoView(RegraDeParcelamentoDTO regra)
    {
      InitializeComponent();

      viewModel = new RegraDeParcelamentoViewModel(regra);
      DataContext = viewModel;
    }

    private void Window_KeyUp(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
        Close();

      // After Close on Escape this check also ends the handler, since Escape is not Return.
      if (e.Key != Key.Return)
        return;

      // Focusing the button first lets a field being edited lose focus and commit its value before
      // the apply runs.
      btAplicar.Focus();

      btAplicar_Click(sender, e);
    }

    private void tbNumeroDeParcelas_OnGotFocus(object sender, RoutedEventArgs e)
    {
      tbNumeroDeParcelas.SelectAll();
    }

    private void btAplicar_Click(object sender, RoutedEventArgs e)
    {
      if (btAplicar.IsDefault && !btAplicar.IsFocused)
        btAplicar.Focus();

      if (viewModel.AplicaParcelamento())
        DialogResult = true;
    }
  }
}
