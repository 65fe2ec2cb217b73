/*
 * Dialog window for editing an IpiDTO. The constructor builds an IpiViewModel from the DTO and the
 * query-mode flag and makes it the DataContext, so the XAML bindings work against it. Each
 * IIpiView selection method opens a modal picker and returns the chosen account, product or stock
 * group, or null when the picker is not confirmed. The window closes with DialogResult true only
 * when the view model's Salva succeeds. The focus handlers select a field's contents when it is
 * entered.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using GRBase;
using GRBase.selecao.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using Presentation.Infra.Wpf;

namespace GarraNo.Views
{
  public partial class IpiView : Window, IIpiView
  {
    private readonly IpiViewModel viewModel;
    private readonly ViewServices viewServices = new ViewServices();

    public IpiView(IpiDTO natureza, bool isModoConsulta)
    {
      InitializeComponent();

      viewModel = new IpiViewModel(natureza, isModoConsulta);
      DataContext = viewModel;
    }

    public ContaContabilDTO SelecionaContaContabil()
    {
      var f = new SelecaoDeContaContabilView(false);
      f.ShowDialog();

      // The WinForms picker reports through System.Windows.Forms.DialogResult, so any result other
      // than OK, including closing the picker, yields null.
      if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
        return null;

      return f.ContaSelecionada;
    }


    public ItemDeEstoqueDTO SelecionaProduto(List<GrupoDeEstoqueDTO> grupos, List<ItemDeEstoqueDTO> itens)
    {
      var f = new GRBase.selecao.FSelecionaItemDeEstoque(grupos, itens);
      f.ShowDialog();
      if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
        return null;

      return f.ItemSelecionado;
    }

    public GrupoDeEstoqueDTO SelecionaGrupoDeEstoque(List<GrupoDeEstoqueDTO> grupos)
    {
      var view = new SelecaoDeGrupoDeEstoqueView(grupos);
      // WPF ShowDialog returns a nullable bool, and GetValueOrDefault turns null into false, so
      // only an explicit true returns the group.
      if (!view.ShowDialog().GetValueOrDefault())
        return null;

      return view.GrupoSelecionado;
    }

    private void view_OnLoaded(object sender, RoutedEventArgs e)
    {
      cbCstIpi.Focus();
    }

    private void btSalvar_Click(object sender, RoutedEventArgs e)
    {
      // Enter on a default button does not move focus, so focusing it here makes a field still
      // being edited lose focus and commit its value before Salva reads the view model.
      if (btSalvar.IsDefault && !btSalvar.IsFocused)
        btSalvar.Focus();

      // When Salva returns false the window stays open for correction.
      if (viewModel.Salva())
        DialogResult = true;
    }

    private void numericTextBox_OnGotFocus(object sender, RoutedEventArgs e)
    {
      var tb = (TextBox) sender;
      // Deferred through the dispatcher so it runs after the input that gave focus; called
      // directly, a mouse click would reset the selection to a caret.
      tb.Dispatcher.BeginInvoke(new Action(delegate { tb.SelectAll(); }));
    }

    private void btRemoverCstIpi_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.RemoveCstIpi();
    }

    /// <summary>
    /// Typing into a combo box opens its drop-down while the user types.
    /// </summary>
    private void comboBox_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
    {
      (sender as ComboBox).IsDropDownOpen = true;
    }

    private void cell_OnGotFocus(object sender, RoutedEventArgs e)
    {
      // Marking the event handled stops it from bubbling further up the tree.
      e.Handled = true;

      var cell = (DataGridCell) sender;
      if (cell == null) return;

      cell.SelectContent();
    }
  }
}
