/*
 * Code-behind for a WPF list of vehicle owners. The constructor builds the view model, loads it,
 * then binds the grid and applies saved column preferences. Keys, toolbar buttons and grid events
 * forward to the view model's include, alter, exclude, refresh and sort commands. The view model
 * calls back into EditaProprietario to open the edit dialog. The grid's selection is copied to the
 * view model on every change so its commands act on the chosen rows, and the export handlers
 * render the grid itself to a spreadsheet or a PDF.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using ExcelUtility;
using Facilities.classes;
using GRBase.UserControls;
using GRBase.Views;
using GarraNo.ViewModels;
using GarraNo.Views;
using PdfUtility;
using Presentation.Infra.Context;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;

namespace GarraNo.UserControls
{
    public partial class ProprietariosDeVeiculosView
    {
        /// <summary>
        /// Native handle of the hosting window, set as owner of each edit dialog opened in
        /// EditaProprietario.
        /// </summary>
        private readonly IntPtr parentOwner;
        private readonly ProprietariosDeVeiculosViewModel viewModel;
        /// <summary>
        /// One instance is passed to the view model and also used by the export handlers, so cursor
        /// changes and error messages go through the same services.
        /// </summary>
        private readonly GRBase.ViewServices viewServices = new GRBase.ViewServices();

        public ProprietariosDeVeiculosView(IntPtr parentOwner)
        {
            this.parentOwner = parentOwner;
            // The view model receives EditaProprietario as a delegate; it decides when to open the
            // dialog and what to do with the bool result.
            viewModel = new ProprietariosDeVeiculosViewModel(viewServices)
            {
                EditaProprietario = EditaProprietario
            };

            // Data is loaded before InitializeComponent, so the grid already has rows when
            // ItemsSource is assigned below.
            viewModel.Atualiza();
            InitializeComponent();
            DataContext = viewModel;
            textBoxLocalizar.ViewModel = viewModel;
            gridProprietarios.ItemsSource = viewModel.ProprietariosVM;
            // Keyed by the class name, the same key btSelecionarColunas passes to
            // SelecaoDeColunasView, so saved column choices reappear here.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridProprietarios);
        }

        public bool EditaProprietario(ProprietarioDeVeiculoDTO proprietario)
        {
            var view = new ProprietarioDeVeiculoView(proprietario,  false);
            // The helper is discarded at once; setting Owner on the window is its only effect.
            new System.Windows.Interop.WindowInteropHelper(view) { Owner = parentOwner };
            // ShowDialog returns bool?, so both null and false count as not confirmed.
            return view.ShowDialog() == true;
        }

        #region Eventos da View
        private void view_OnKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.Insert:
                    viewModel.IncluiProprietario();
                    break;

                case Key.F2:
                    viewModel.AlteraProprietario();
                    break;

                case Key.Delete:
                    viewModel.ExcluiProprietarios();
                    break;

                case Key.F5:
                    viewModel.Atualiza();
                    break;
            }
        }

        private void gridProprietarios_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Marking the event handled stops the DataGrid's own sort; the view model sorts its
            // collection, and the header arrow is copied from that collection's direction so the
            // two stay in step.
            e.Handled = true;
            viewModel.Ordena(e.Column.SortMemberPath);
            e.Column.SortDirection = viewModel.ProprietariosVM.SortDirection;
        }

        private void gridProprietarios_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.AlteraProprietario();
        }

        private void gridProprietarios_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new list replaces the old one on each change, and it is empty when nothing is
            // selected.
            viewModel.ProprietariosSelecionados = gridProprietarios.SelectedItems
                .Cast<ProprietariosDeVeiculosViewModel.ProprietarioVM>().ToList();
        }

        private void miExportarParaExcel_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                viewServices.ShowWaitCursor();
                WpfXlsViewer.View(gridProprietarios, Context.NomeDoAplicativo, "252 - Proprietários de Veículos");
                viewServices.ShowDefaultCursor();
            }
            catch (Exception exception)
            {
                viewServices.ShowError(exception);
            }
        }

        private void miExportarParaPdf_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var formConfig = new GRBase.generico.FConfiguraImpressao();
                // Cancelling returns before the wait cursor is shown; the finally block still
                // resets the cursor.
                if (formConfig.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;

                viewServices.ShowWaitCursor();

                var pagesizeIndex = formConfig.cbPapel.SelectedIndex;
                // Only the exact text "Paisagem" turns landscape on; any other orientation text
                // leaves it false.
                var landscape = formConfig.cbOrientacao.Text == "Paisagem";

                // The grid is built into a PDF document, written out by FileWriter.Write, and the
                // result is handed to PdfViewer.View.
                PdfViewer.View(FileWriter.Write(
                    WpfPdfBuilder.Build(pagesizeIndex, gridProprietarios, "Proprietários", null, Context.NomeDoAplicativo, landscape)));
            }
            catch (Exception exception)
            {
                viewServices.ShowError(exception);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Atualiza();
        }

        private void btSelecionarColunas_OnClick(object sender, RoutedEventArgs e)
        {
            var view = new SelecaoDeColunasView(gridProprietarios, GetType().Name);
            // A null dialog result is treated as false, so the layout is refreshed only when the
            // column choice is confirmed.
            if (view.ShowDialog().GetValueOrDefault())
            {
                gridProprietarios.UpdateLayout();
            }
        }

        private void btIncluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.IncluiProprietario();
        }

        private void btAlterar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AlteraProprietario();
        }

        private void btExcluir_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.ExcluiProprietarios();
        }

        private void btExportar_OnClick(object sender, RoutedEventArgs e)
        {
            popupExportar.IsOpen = true;
        }
        #endregion
    }
}
