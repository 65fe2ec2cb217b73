/*
 * A WPF dialog with one check box per column of the given DataGrid, listed in display order and
 * ticked when the column is visible. OK shows the ticked columns and collapses the rest. It then
 * saves the grid's layout under the form name through PreferenciasDeColunasCache and closes with
 * DialogResult true. Cancel leaves the grid as it was.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Facilities.classes;

namespace GRBase.Views
{
    /// <summary>
    /// Lets the user choose the columns of a WPF grid that are shown; on OK the choice is applied
    /// and kept as the screen's preference (PreferenciasDeColunasCache).
    /// </summary>
    public class SelecaoDeColunasView : Window
    {
        public SelecaoDeColunasView(DataGrid grid, string nomeDoFormulario)
        {
            Title = "Selecionar colunas";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // Sorting by DisplayIndex lists the columns as the user sees them after any
            // reordering. colunas and marcas share indexes, and the OK loop relies on this to pair
            // each box with its column.
            var colunas = grid.Columns.OrderBy(c => c.DisplayIndex).ToList();
            var marcas = colunas.Select(c => new CheckBox { Content = c.Header, IsChecked = c.Visibility == Visibility.Visible, Margin = new Thickness(2) }).ToList();
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            var cancela = new Button { Content = "Cancelar", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) =>
            {
                for (int i = 0; i < colunas.Count; i++)
                    colunas[i].Visibility = marcas[i].IsChecked == true ? Visibility.Visible : Visibility.Collapsed;
                PreferenciasDeColunasCache.Salva(nomeDoFormulario, grid);
                DialogResult = true;
            };
            var botoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            botoes.Children.Add(ok);
            botoes.Children.Add(cancela);
            var lista = new StackPanel { Margin = new Thickness(8) };
            marcas.ForEach(m => lista.Children.Add(m));
            lista.Children.Add(botoes);
            // A long column list scrolls once it passes 600 units of height, instead of growing
            // the window off the screen.
            Content = new ScrollViewer { Content = lista, MaxHeight = 600, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
        }
    }
}
