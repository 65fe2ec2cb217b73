/*
 * Lists vehicles in a DataGrid bound to a VeiculosViewModel and passes buttons, shortcut keys,
 * double-clicks and selection changes on to it. Editing goes the other way: the view model calls
 * the EditaVeiculo delegate, which opens a modal VeiculoView owned by the host window handle
 * received in the constructor. Sorting, column choice and the Excel and PDF exports of the grid
 * are handled here as well.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using ExcelUtility;
using Facilities.classes;
using GRBase;
using GRBase.generico;
using GRBase.Views;
using GarraNo.ViewModels;
using GarraNo.Views;
using PdfUtility;
using Presentation.Infra.Context;

namespace GarraNo.UserControls
{
    public partial class VeiculosView : UserControl
    {
        #region Atributos e Propriedades

        /// <summary>
        /// Win32 handle of the host window, kept only to own the vehicle edit dialogs.
        /// </summary>
        private readonly IntPtr parentOwner;
        private readonly VeiculosViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();

        #endregion

        #region Construtores

        public VeiculosView(IntPtr parentOwner)
        {
            this.parentOwner = parentOwner;
            // Hands the view model a way to open the edit window without it knowing about WPF
            // windows.
            viewModel = new VeiculosViewModel(viewServices) {EditaVeiculo = EditaVeiculo};
            // Loading comes before InitializeComponent, so the grid is bound to a collection that
            // already holds data.
            viewModel.Atualiza();
            InitializeComponent();
            DataContext = viewModel;
            textBoxLocalizar.ViewModel = viewModel;
            gridVeiculos.ItemsSource = viewModel.VeiculosVM;

            // Column preferences are keyed by the type name "VeiculosView", the same key passed to
            // the column selection dialog.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridVeiculos);
        }

        #endregion

        #region Métodos

        /// <summary>
        /// A null DialogResult, as when the window is closed without one, becomes false, so callers
        /// only see true for a confirmed edit.
        /// </summary>
        public bool EditaVeiculo(VeiculoDTO veiculo)
        {
            var veiculoView = new VeiculoView(veiculo, false);
            var windowInteropHelper = new System.Windows.Interop.WindowInteropHelper(veiculoView);

            // Owner is set from the handle, since no WPF Window object of the host is available
            // here.
            windowInteropHelper.Owner = parentOwner;

            return veiculoView.ShowDialog().GetValueOrDefault();
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Insert adds, F2 edits, Delete removes the selected vehicles and F5 reloads; other keys
        /// do nothing here.
        /// </summary>
        private void view_OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Insert:
                    viewModel.IncluiVeiculo();
                    break;
                case Key.F2:
                    viewModel.AlteraVeiculo();
                    break;
                case Key.Delete:
                    viewModel.ExcluiVeiculos();
                    break;
                case Key.F5:
                    viewModel.Atualiza();
                    break;
            }
        }

        private void gridVeiculos_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // The grid's built-in sort is suppressed; the view model sorts by SortMemberPath and
            // the column header then shows the direction the view model reports.
            e.Handled = true;
            viewModel.Ordena(e.Column.SortMemberPath);
            e.Column.SortDirection = viewModel.VeiculosVM.SortDirection;
        }
        

        private void gridVeiculos_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.AlteraVeiculo();
        }

        private void gridVeiculos_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Keeps the view model's selection list equal to the grid's selected rows after every
            // change.
            viewModel.VeiculosSelecionados = gridVeiculos.SelectedItems.Cast<VeiculosViewModel.VeiculoVM>().ToList();
        }

        #endregion

        private void miExportarParaExcel_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                viewServices.ShowWaitCursor();
                // Exports the grid as it is shown, titled with the application name and a fixed
                // report name.
                WpfXlsViewer.View(gridVeiculos, Context.NomeDoAplicativo, "251 - Veículos");
                viewServices.ShowDefaultCursor();
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        private void miExportarParaPdf_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                FConfiguraImpressao FConfiguraImpressao = new FConfiguraImpressao();
                // Cancelling the print settings stops here, before any cursor change.
                if (FConfiguraImpressao.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }

                viewServices.ShowWaitCursor();
                int valorPapel = FConfiguraImpressao.cbPapel.SelectedIndex;
                // Landscape only when the orientation text is exactly "Paisagem"; the paper size
                // is sent as the combo box index.
                bool orientacaoPaisagem = FConfiguraImpressao.cbOrientacao.Text == "Paisagem";
                PdfViewer.View(FileWriter.Write(WpfPdfBuilder.Build(valorPapel, gridVeiculos, "Veículos", null,
                    Context.NomeDoAplicativo, orientacaoPaisagem)));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                // Also runs after an error or the cancel return, so the default cursor always
                // comes back.
                viewServices.ShowDefaultCursor();
            }
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Atualiza();
        }

        private void btSelecionarColunas_OnClick(object sender, RoutedEventArgs e)
        {
            // Shares the type-name key used in the constructor; the layout is refreshed only when
            // the dialog is confirmed.
            SelecaoDeColunasView selecaoDeColunasView = new SelecaoDeColunasView(gridVeiculos, GetType().Name);
            if (selecaoDeColunasView.ShowDialog().GetValueOrDefault())
            {
                gridVeiculos.UpdateLayout();
            }
        }

        private void btIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.IncluiVeiculo();
        }

        private void btAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraVeiculo();
        }

        private void btExcluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.ExcluiVeiculos();
        }

        private void btExportar_OnClick(object sender, RoutedEventArgs e)
        {
            // Shows the popup holding the export choices.
            popupExportar.IsOpen = true;
        }
    }
}
