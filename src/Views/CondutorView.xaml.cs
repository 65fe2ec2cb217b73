/*
 * Dialog window that edits or shows one CondutorDTO through a CondutorViewModel built from that
 * record and the consultation flag. Saving, from the button or the Enter key, closes the dialog
 * with a true result only when the view model's Salva reports success.
 */
using GRBase;
using GarraNo.ViewModels;
using System.Windows;
using System.Windows.Input;

namespace GarraNo.Views
{
    /// <summary>
    /// Interaction logic for CondutorView.xaml
    /// </summary>
    public partial class CondutorView : Window
    {
        private readonly CondutorViewModel viewModel;

        public CondutorView(DataTransfer.DTO.CondutorDTO condutor, bool isModoConsulta)
        {
            InitializeComponent();
            viewModel = new CondutorViewModel(new ViewServices(), condutor, isModoConsulta);
            DataContext = viewModel;
        }

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            tbNome.Focus();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return) return;
            // Focus moves to the button first so the focused text box loses focus, which pushes
            // its pending text into the bound view model before saving.
            btSalvar.Focus();
            btSalvar_Click(sender, e);
        }

        private void btSalvar_Click(object sender, RoutedEventArgs e)
        {
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
            {
                btSalvar.Focus();
            }

            // A false result leaves DialogResult unset, so the window stays open for correction.
            if (viewModel.Salva())
            {
                DialogResult = true;
            }
        }

        private void tbCpf_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // A blank or whitespace-only CPF is replaced with this fixed digit string.
            if (string.IsNullOrWhiteSpace(tbCpf.Text)) tbCpf.Text = "00000000000";
        }

        private void tbNome_OnLostFocus(object sender, RoutedEventArgs e)
        {
            // Whitespace-only names are reduced to an empty string.
            if (string.IsNullOrWhiteSpace(tbNome.Text)) tbNome.Text = string.Empty;
        }
    }
}
