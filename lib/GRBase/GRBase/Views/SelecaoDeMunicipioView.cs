using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataTransfer.DTO;
using Facilities.Caches;

namespace GRBase.Views
{
    /// <summary>
    /// Picks a municipality of the register (typing filters by name); OK or a double-click
    /// chooses it.
    /// </summary>
    public class SelecaoDeMunicipioView : Window
    {
        readonly ListBox lista = new ListBox { Height = 320, DisplayMemberPath = nameof(MunicipioDTO.Nome) };

        public MunicipioDTO MunicipioSelecionado => lista.SelectedItem as MunicipioDTO;

        public SelecaoDeMunicipioView()
        {
            Title = "Selecionar município";
            Width = 380;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            var municipios = Cache.MunicipioCache.Municipios.OrderBy(m => m.Nome).ToList();
            var filtro = new TextBox { Margin = new Thickness(0, 0, 0, 4) };
            filtro.TextChanged += (s, e) => lista.ItemsSource = municipios.Where(m => m.Nome.IndexOf(filtro.Text, System.StringComparison.CurrentCultureIgnoreCase) >= 0).ToList();
            lista.ItemsSource = municipios;
            lista.MouseDoubleClick += (s, e) => { if (MunicipioSelecionado != null) DialogResult = true; };
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) => { if (MunicipioSelecionado != null) DialogResult = true; };
            var botoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            botoes.Children.Add(ok);
            botoes.Children.Add(new Button { Content = "Cancelar", IsCancel = true, Width = 80, Margin = new Thickness(4) });
            var painel = new StackPanel { Margin = new Thickness(8) };
            painel.Children.Add(filtro);
            painel.Children.Add(lista);
            painel.Children.Add(botoes);
            Content = painel;
        }
    }
}
