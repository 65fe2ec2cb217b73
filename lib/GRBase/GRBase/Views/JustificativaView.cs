/*
 * A WPF dialog that edits the Texto of a JustificativaDTO. The prompt comes from Titulo, and the
 * box starts with the current Texto. OK copies the typed text back into the DTO and asks Valida
 * for a failure message. A non-null message is shown as a warning and keeps the window open. Only
 * a null sets DialogResult true and closes it.
 */
using System.Windows;
using System.Windows.Controls;
using DataTransfer.DTO;

namespace GRBase.Views
{
    /// <summary>
    /// Asks the user for a justification (WPF): the question, a text box and OK/Cancel. OK is
    /// accepted only when the text passes the rules of the JustificativaDTO.
    /// </summary>
    public class JustificativaView : Window
    {
        public JustificativaView(JustificativaDTO justificativa)
        {
            Title = "Justificativa";
            Width = 520;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            // AcceptsReturn follows the DTO. When it is false, Enter in the box presses the
            // default OK button instead of breaking the line.
            var texto = new TextBox { Text = justificativa.Texto, AcceptsReturn = justificativa.IsAceitarReturn, TextWrapping = TextWrapping.Wrap, Height = 120, Margin = new Thickness(8) };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            var cancelar = new Button { Content = "Cancelar", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                // The text is written before Valida runs, so the check sees what was typed. A
                // refused OK followed by Cancel leaves that typed text in the DTO.
                justificativa.Texto = texto.Text;
                var falha = justificativa.Valida();
                if (falha != null)
                    MessageBox.Show(this, falha, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
                else
                    DialogResult = true;
            };
            var botoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            botoes.Children.Add(ok);
            botoes.Children.Add(cancelar);
            var painel = new StackPanel();
            painel.Children.Add(new TextBlock { Text = justificativa.Titulo, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(8) });
            painel.Children.Add(texto);
            painel.Children.Add(botoes);
            Content = painel;
        }
    }
}
