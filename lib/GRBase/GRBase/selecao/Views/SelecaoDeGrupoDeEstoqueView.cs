/*
 * A WPF window that lists stock groups by name for one choice. OK, Enter through IsDefault, or a
 * double-click confirms it, and callers read GrupoSelecionado.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataTransfer.DTO;

namespace GRBase.selecao.Views
{
    /// <summary>
    /// Picks a stock group (WPF). Double-click or OK chooses it.
    /// </summary>
    public class SelecaoDeGrupoDeEstoqueView : Window
    {
        readonly ListBox lista = new ListBox { DisplayMemberPath = "Nome" };

        public GrupoDeEstoqueDTO GrupoSelecionado => lista.SelectedItem as GrupoDeEstoqueDTO;

        public SelecaoDeGrupoDeEstoqueView(List<GrupoDeEstoqueDTO> grupos)
        {
            Title = "Seleção de grupo de estoque";
            Width = 400;
            Height = 400;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lista.ItemsSource = grupos.OrderBy(g => g.Nome).ToList();
            lista.MouseDoubleClick += (s, e) => confirma();
            var ok = new Button { Content = "OK", IsDefault = true, Margin = new Thickness(4) };
            ok.Click += (s, e) => confirma();
            var painel = new DockPanel();
            // The button is docked at the bottom and added first, so the list, added last, fills
            // the remaining space as the DockPanel's last child.
            DockPanel.SetDock(ok, Dock.Bottom);
            painel.Children.Add(ok);
            painel.Children.Add(lista);
            Content = painel;
        }

        void confirma()
        {
            // Setting DialogResult closes a window shown with ShowDialog; with nothing selected
            // the window stays open.
            if (GrupoSelecionado != null)
                DialogResult = true;
        }
    }
}
