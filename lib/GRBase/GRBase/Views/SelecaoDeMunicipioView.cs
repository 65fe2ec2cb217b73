/*
 * A WPF dialog listing towns from Cache.MunicipioCache. Each item shows the name, state
 * abbreviation and IBGE code, and keeps its MunicipioDTO in the item's Tag. Every change of the
 * search text rebuilds the list from the cache. MunicipioSelecionado reads the DTO back from the
 * selected item. OK or a double-click closes the dialog with DialogResult true only when an item
 * is selected.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataTransfer.DTO;
using Facilities.Caches;

namespace GRBase.Views
{
    /// <summary>
    /// Picks a town of the register; the text box narrows the list by name or IBGE code.
    /// Double-click or OK chooses it.
    /// </summary>
    public class SelecaoDeMunicipioView : Window
    {
        readonly ListBox lista = new ListBox { Height = 360 };
        readonly TextBox localizar = new TextBox { Margin = new Thickness(0, 0, 0, 4) };

        /// <summary>
        /// This is null while nothing is selected. It is null again after each rebuild, because
        /// clearing the items drops the selection.
        /// </summary>
        public MunicipioDTO MunicipioSelecionado => (lista.SelectedItem as ListBoxItem)?.Tag as MunicipioDTO;

        public SelecaoDeMunicipioView()
        {
            Title = "Seleção de município";
            Width = 420;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            localizar.TextChanged += (s, e) => mostra();
            lista.MouseDoubleClick += (s, e) => confirma();
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(0, 4, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (s, e) => confirma();
            var painel = new StackPanel { Margin = new Thickness(8) };
            painel.Children.Add(localizar);
            painel.Children.Add(lista);
            painel.Children.Add(ok);
            Content = painel;
            mostra();
            localizar.Focus();
        }

        void mostra()
        {
            var texto = localizar.Text;
            lista.Items.Clear();
            // Matching is a case-insensitive substring search over the name and code joined by a
            // space, so part of a name or part of a code both match. An empty text lists every
            // town.
            foreach (var municipio in Cache.MunicipioCache.Municipios.Where(m => texto.Length == 0 || $"{m.Nome} {m.CodigoIBGE}".IndexOf(texto, System.StringComparison.CurrentCultureIgnoreCase) >= 0))
            {
                // The abbreviation is looked up by IdEstado in CacheLocal. When no state matches,
                // nothing is printed between the dash and the code.
                var uf = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipio.IdEstado)?.Sigla;
                lista.Items.Add(new ListBoxItem { Content = $"{municipio.Nome} - {uf} ({municipio.CodigoIBGE})", Tag = municipio });
            }
        }

        void confirma()
        {
            if (MunicipioSelecionado != null)
                DialogResult = true;
        }
    }
}
