using System;
using System.Windows.Controls;
using System.Windows.Threading;
using GRBase.Interfaces;

namespace GRBase.UserControls
{
    /// <summary>
    /// The search box of the list screens: what is typed goes, after a short pause, to the
    /// TextToSearch of the view model, which filters its rows.
    /// </summary>
    public partial class TextBoxLocalizarUserControl : UserControl
    {
        readonly DispatcherTimer pausa = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(400) };

        public ISearchable ViewModel { get; set; }

        public TextBoxLocalizarUserControl()
        {
            InitializeComponent();
            pausa.Tick += (s, e) =>
            {
                pausa.Stop();
                if (ViewModel != null)
                    ViewModel.TextToSearch = tbLocalizar.Text;
            };
        }

        void tbLocalizar_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            pausa.Stop();
            pausa.Start();
        }
    }
}
