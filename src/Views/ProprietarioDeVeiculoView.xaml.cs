using System.Windows;
using System.Windows.Input;
using GRBase;
using DataTransfer.DTO;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    public partial class ProprietarioDeVeiculoView : Window
    {
        private readonly ProprietarioDeVeiculoViewModel viewModel;

        public ProprietarioDeVeiculoView(ProprietarioDeVeiculoDTO proprietario, bool isModoConsulta)
        {
            InitializeComponent();
            viewModel = new ProprietarioDeVeiculoViewModel(new ViewServices(), proprietario, isModoConsulta);
            DataContext = viewModel;
        }


        #region Eventos da View


        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            tbNome.Focus();
        }

        /// <summary>
        /// Enter anywhere in the window saves: as the default button Salvar already does it on key
        /// down, else here. Focusing Salvar first moves focus off the current text box so its bound
        /// value is committed.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return || btSalvar.IsDefault)
            {
                return;
            }

            btSalvar.Focus();
            btSalvar_Click(sender, e);
        }
        #endregion

        private void btSalvar_Click(object sender, RoutedEventArgs e)
        {
            // When Enter reaches this button as the default, focus is still on the edited field,
            // so it is moved here to commit that field's binding before saving.
            if (btSalvar.IsDefault && !btSalvar.IsFocused)
            {
                btSalvar.Focus();
            }

            if (viewModel.Salva())
            {
                DialogResult = true;
            }
        }
    }
}
