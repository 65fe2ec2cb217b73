/*
 * A WPF dialog that lists the given stock items by name and lets the user select several. OK,
 * Enter or a double-click close it with a true result, but only when at least one item is
 * selected. The caller then reads the chosen items from ItensSelecionados. Cancel or Esc close it
 * without confirming.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DataTransfer.DTO;

namespace GRBase.selecao.Views
{
    /// <summary>
    /// Picks one or more stock items of the list given (Ctrl/Shift for several); OK or
    /// double-click confirms.
    /// </summary>
    public class SelecaoDeItensDeEstoqueView : Window
    {
        /// <summary>
        /// DisplayMemberPath makes each row show the DTO's Nome instead of its ToString text.
        /// </summary>
        readonly ListBox lista = new ListBox { SelectionMode = SelectionMode.Extended, DisplayMemberPath = nameof(ItemDeEstoqueDTO.Nome), Height = 320 };

        /// <summary>
        /// Rebuilt from the ListBox's current selection on every read, so it reflects whatever is
        /// selected at that moment.
        /// </summary>
        public List<ItemDeEstoqueDTO> ItensSelecionados => lista.SelectedItems.Cast<ItemDeEstoqueDTO>().ToList();

        public SelecaoDeItensDeEstoqueView(List<ItemDeEstoqueDTO> itens)
        {
            Title = "Selecionar itens de estoque";
            Width = 420;
            SizeToContent = SizeToContent.Height;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            lista.ItemsSource = itens;
            // A double-click goes through the same check as OK, so double-clicking with nothing
            // selected does nothing.
            lista.MouseDoubleClick += (s, e) => confirma();
            var ok = new Button { Content = "OK", IsDefault = true, Width = 80, Margin = new Thickness(4) };
            var cancela = new Button { Content = "Cancelar", IsCancel = true, Width = 80, Margin = new Thickness(4) };
            ok.Click += (s, e) => confirma();
            var botoes = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            botoes.Children.Add(ok);
            botoes.Children.Add(cancela);
            var painel = new StackPanel { Margin = new Thickness(8) };
            painel.Children.Add(lista);
            painel.Children.Add(botoes);
            Content = painel;
        }

        void confirma()
        {
            // With nothing selected the dialog stays open. Setting DialogResult closes a window
            // that was opened with ShowDialog.
            if (ItensSelecionados.Any())
                DialogResult = true;
        }
    }
}
