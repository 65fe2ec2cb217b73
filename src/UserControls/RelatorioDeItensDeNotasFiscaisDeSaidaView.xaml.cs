/*
 * Code-behind for a report grid of invoice items whose data, filtering and ordering live in a
 * RelatorioDeItensDeNotasFiscaisDeSaidaViewModel. The view model is created with this control as
 * its view interface, so it can call back here to show the auto-filter option dialog. The
 * constructor loads data, binds the grid to the view model's Itens and applies saved column
 * preferences keyed by this type's name. The same key is used by the column-selection dialog. The
 * date pickers copy their choice into text boxes bound to the view model. Each column filter
 * button calls Filtra with one property name. Exports turn the grid and the filter descriptions
 * into an Excel or PDF view.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using GRBase;
using GRBase.Interfaces;
using GRBase.selecao;
using GRBase.UserControls;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using PdfUtility;
using static Presentation.Infra.Context.Context;
using ExcelUtility;

namespace GarraNo.UserControls
{
    /// <summary>
    /// Interaction logic for RelatorioDeItensDeNotasFiscaisDeSaidaView.xaml
    /// </summary>
    public partial class RelatorioDeItensDeNotasFiscaisDeSaidaView : UserControl, IRelatorioDeItensDeNotasFiscaisDeSaidaView
    {
        private readonly IntPtr parentOwner;
        private readonly RelatorioDeItensDeNotasFiscaisDeSaidaViewModel viewModel;
        private readonly ViewServices viewServices = new ViewServices();

        public RelatorioDeItensDeNotasFiscaisDeSaidaView(IntPtr parentOwner)
        {
            this.parentOwner = parentOwner;

            // The view model receives this control through
            // IRelatorioDeItensDeNotasFiscaisDeSaidaView.
            viewModel = new RelatorioDeItensDeNotasFiscaisDeSaidaViewModel(this);
            // Data is loaded before InitializeComponent, so the items already exist when the XAML
            // elements and bindings are built.
            viewModel.Atualiza();
            
            InitializeComponent();
            
            DataContext = viewModel;
            textBoxLocalizar.ViewModel = viewModel;
            
            // The same Itens collection whose SortDirection the sorting handler reads back.
            gridItens.ItemsSource = viewModel.Itens;
            
            // Saved column preferences are looked up by the class name, the same key passed to
            // SelecaoDeColunasView.
            Facilities.classes.PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridItens);
        }
        
        /// <summary>
        /// Shows a modal dialog over the given options and returns true only for an OK result; the
        /// choices are made on the passed list itself.
        /// </summary>
        public bool SelecionaOpcoesDeAutoFiltro(Domain.selectable.SelectableList opcoes)
        {
            var form = new FSelecionaOpcoes(opcoes);
            form.ShowDialog();

            return form.DialogResult == System.Windows.Forms.DialogResult.OK;
        }

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Atualiza();
        }

        private void dpDataInicial_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;
            TextBox tb = tbDataInicial;

            // Clearing the picker's text below raises this event again with no date, and this
            // check ends that second call.
            if (!dp.SelectedDate.HasValue)
                return;

            // Two-digit day and month and a four-digit year, joined by slashes.
            tb.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            // UpdateSource pushes the text to the bound property at once, instead of waiting for
            // the binding's own update trigger.
            tb.GetBindingExpression(TextBox.TextProperty)
                .UpdateSource();
            // Emptying the picker lets the same date be picked again and still raise
            // SelectedDateChanged.
            dp.Text = "";
        }

        private void dpDataFinal_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePicker dp = sender as DatePicker;
            TextBox tb = tbDataFinal;

            if (!dp.SelectedDate.HasValue)
                return;

            // Same steps as for the initial date, applied to the final-date text box.
            tb.Text = dp.SelectedDate.Value.ToString("dd/MM/yyyy");
            tb.GetBindingExpression(TextBox.TextProperty)
                .UpdateSource();
            dp.Text = "";
        }

        private void btOk_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.AplicaFiltro();
        }

        private void btCancelar_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.CancelaFiltro();
        }
        
        private void gridItens_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // Handled stops the DataGrid's built-in sort. Ordering is done by the view model, and
            // its resulting direction is shown on the column header.
            e.Handled = true;

            viewModel.Ordena(e.Column.SortMemberPath);
            e.Column.SortDirection = viewModel.Itens.SortDirection;
        }

        private void miExportarParaExcel_OnClick(object sender, RoutedEventArgs e)
        {
            try
            {
                viewServices.ShowWaitCursor();

                // The export is built from the grid, the application name, the report title and
                // the view model's filter descriptions.
                WpfXlsViewer.View(gridItens, NomeDoAplicativo, "Relatório de itens de notas fiscais de saída", viewModel.DescricoesDosFiltros);
                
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
                var form = new GRBase.generico.FConfiguraImpressao();
                // Cancelling returns before the wait cursor is shown; the finally block still
                // restores the default cursor.
                if (form.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

                viewServices.ShowWaitCursor();

                // The PDF is built, written to a file by FileWriter, and that result is opened in
                // PdfViewer. Landscape is used only when the orientation text is exactly
                // "Paisagem"; any other text passes false.
                PdfViewer.View(Facilities.classes.FileWriter.Write(
                WpfPdfBuilder.Build(
                    form.cbPapel.SelectedIndex,
                    gridItens,
                    "Relatório de itens de notas fiscais de saída",
                    viewModel.DescricoesDosFiltros,
                    NomeDoAplicativo,
                    form.cbOrientacao.Text == "Paisagem")));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        private void btSelecionarColunas_OnClick(object sender, RoutedEventArgs e)
        {
            var view = new GRBase.Views.SelecaoDeColunasView(gridItens, GetType().Name);

            // A null dialog result counts as false, so the layout is refreshed only when the
            // selection is confirmed.
            if (view.ShowDialog().GetValueOrDefault())
            {
                gridItens.UpdateLayout();
            }
        }
        private void tbDataFinal_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            // SelectAll is queued on the dispatcher so it runs after the focus change has finished
            // being processed.
            textBox.Dispatcher.BeginInvoke((Action)(() => textBox.SelectAll()));
        }

        private void tbDataInicial_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (TextBox)sender;
            textBox.Dispatcher.BeginInvoke((Action)(() => textBox.SelectAll()));
        }
        
        private void btExportar_OnClick(object sender, RoutedEventArgs e)
        {
            popupExportar.IsOpen=true;
        }
        
        private void btFiltrarDataDeEmissao_OnClick(object sender, RoutedEventArgs e)
        {
            // Each filter button passes the name of the property behind its column; the filtering
            // itself is done by Filtra.
            viewModel.Filtra("DataDeEmissao");
        }

        private void btFiltrarAnoFormatado_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("AnoFormatado");
        }

        private void btFiltrarNumeroNotaFiscal_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NumeroNotaFiscal");
        }

        private void btFiltrarSerieNotaFiscal_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("SerieNotaFiscal");
        }

        private void btFiltrarCfopSaida_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("CfopSaida");
        }

        private void btFiltrarRazaoSocialDaEmpresa_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("RazaoSocialDaEmpresa");
        }

        private void btFiltrarNomeDoCliente_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeDoCliente");
        }

        private void btFiltrarNomeFantasiaDoCliente_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeFantasiaDoCliente");
        }

        private void btFiltrarDocumentoDoCliente_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("DocumentoDoCliente");
        }

        private void btFiltrarPlacaDoVeiculo_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("PlacaDoVeiculo");
        }

        private void btFiltrarNomeDoLocalDeArmazenagem_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeDoLocalDeArmazenagem");
        }

        private void btFiltrarNomeDaUnidadeDeNegocio_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeDaUnidadeDeNegocio");
        }

        private void btFiltrarNomeDoGrupoDeEstoque_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeDoGrupoDeEstoque");
        }

        private void btFiltrarNomeDoItemDeEstoque_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("NomeDoItemDeEstoque");
        }

        private void btFiltrarEspecificacoesDoItem_OnClick(object sender, RoutedEventArgs e)
        {
            // The string sent is "DiscriminacaoDoItem", not the name in the button's handler.
            viewModel.Filtra("DiscriminacaoDoItem");
        }

        private void btFiltrarUnidadeDeMedida_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("UnidadeDeMedida");
        }

        private void btFiltrarQuantidade_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("Quantidade");
        }

        private void btFiltrarValorUnitario_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("ValorUnitario");
        }

        private void btFiltrarValorTotal_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("ValorTotal");
        }

        private void btFiltrarValorLiquido_OnClick(object sender, RoutedEventArgs e)
        {
            viewModel.Filtra("ValorLiquido");
        }
        
        private void cbItensDeEstoque_OnLoaded(object sender, RoutedEventArgs e)
        {
            var comboBox = (ComboBox) sender;
            // The popup is looked up in Loaded because the template's named parts can be found
            // only once the template has been applied; the as cast yields null when it is missing.
            var popup = comboBox.Template.FindName("PART_Popup", comboBox) as Popup;
            
            if (popup?.Child is FrameworkElement child)
            {
                // Sets the drop-down content to a fixed width of 400, whatever the combo box's own
                // width.
                child.Width = 400;
            }
        }
    }
}
