/*
 * Lists MDF-e records in a grid and passes the user's keys, clicks, menu choices and grid events
 * to an MDFesViewModel. It implements IMDFesView, so the view model can call back into it to open
 * modal dialogs: picking empresas, inscrições estaduais, notas, CT-es, a condutor or a date, and
 * editing an MDF-e or a justificativa. These helpers return null or false unless the dialog is
 * confirmed. The constructor creates the view model with this control as its view and loads data
 * before any XAML control exists. The empresa and série filter popups are set up the first time
 * they open, and their PropertyChanged events then copy the chosen values back into the view
 * model.
 */
using DataTransfer.DTO;
using ExcelUtility;
using Facilities.classes;
using GRBase;
using GRBase.generico;
using GRBase.generico.Views;
using GRBase.Interfaces;
using GRBase.UserControls;
using GRBase.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using PdfUtility;
using Presentation.Infra.Context;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using GarraNo.Views;

namespace GarraNo.UserControls
{
  public partial class MDFesView : UserControl, IMDFesView
  {
    /// <summary>
    /// Native window handle set as Owner on the WPF dialogs (MDFeView, JustificativaView,
    /// SelecaoDeCondutorView) through WindowInteropHelper. The WinForms selection dialogs are shown
    /// without it.
    /// </summary>
    private readonly IntPtr parentOwner;
    private readonly MDFesViewModel viewModel;
    private readonly ViewServices viewServices = new ViewServices();

    public MDFesView(IntPtr parentOwner)
    {
      this.parentOwner = parentOwner;

      // Atualiza runs before InitializeComponent, so nothing it triggers through IMDFesView can
      // use the named XAML controls yet.
      viewModel = new MDFesViewModel(this);
      viewModel.Atualiza();

      InitializeComponent();

      DataContext = viewModel;

      textBoxLocalizar.ViewModel = viewModel;

      gridMDFes.ItemsSource = viewModel.MDFes;

      // Column preferences are keyed by the type name, the same key miSelecionarColunas_OnClick
      // passes to SelecaoDeColunasView, so columns chosen there are applied here.
      PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridMDFes);
    }

    /// <summary>
    /// Shows a modal WinForms form and returns its EmpresaSelecionada only when DialogResult is OK,
    /// otherwise null. The form is disposed explicitly because a WinForms form shown with
    /// ShowDialog is not disposed when it closes.
    /// </summary>
    public EmpresaDTO SelecionaEmpresa(List<EmpresaDTO> empresas, int idEmpresaInicial)
    {
      var view = new GRBase.selecao.Views.SelecaoDeEmpresaView(empresas, idEmpresaInicial);

      view.ShowDialog();

      EmpresaDTO empresaSelecionada = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.EmpresaSelecionada :
        null;

      view.Dispose();

      return empresaSelecionada;
    }

    /// <summary>
    /// Same modal pattern as SelecionaEmpresa: null unless OK, and the form is disposed afterwards.
    /// </summary>
    public InscricaoEstadualDTO SelecionaInscricaoEstadual(List<InscricaoEstadualDTO> inscricoes, int idInscricaoInicial)
    {
      var view = new GRBase.selecao.Views.SelecaoDeInscricaoEstadualView(inscricoes, idInscricaoInicial);

      view.ShowDialog();

      InscricaoEstadualDTO inscricaoSelecionada = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.InscricaoSelecionada :
        null;

      view.Dispose();

      return inscricaoSelecionada;
    }

    /// <summary>
    /// Returns the notas chosen in the dialog, or null (not an empty list) when it is cancelled.
    /// </summary>
    public List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida(NotasFiscaisDeSaidaDTO notas)
    {
      var view = new GRBase.selecao.Views.SelecaoDeNotasFiscaisDeSaidaView(notas);

      view.ShowDialog();

      List<NotasFiscaisDeSaidaDTO.Nota> notasSelecionadas = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.NotasSelecionadas :
        null;

      view.Dispose();

      return notasSelecionadas;
    }

    public List<NotasFiscaisDeEntradaDTO.Nota> SelecionaNotasFiscaisDeEntrada(NotasFiscaisDeEntradaDTO notas)
    {
      var view = new GRBase.selecao.Views.SelecaoDeNotasFiscaisDeEntradaView(notas);

      view.ShowDialog();

      List<NotasFiscaisDeEntradaDTO.Nota> notasSelecionadas = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.NotasSelecionadas :
        null;

      view.Dispose();

      return notasSelecionadas;
    }

    /// <summary>
    /// Same pattern for CT-es, using this project's own SelecaoDeCTesView.
    /// </summary>
    public List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes)
    {
      var view = new SelecaoDeCTesView(ctes);

      view.ShowDialog();

      List<CTesDTO.CTeDTO> ctesSelecionados = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.CTesSelecionados :
        null;

      view.Dispose();

      return ctesSelecionados;
    }

    /// <summary>
    /// ShowDialog returns bool?, and null is treated as false, so callers get true only when the
    /// window set DialogResult to true.
    /// </summary>
    public bool EditaMDFe(MDFeDTO mdfe)
    {
      var view = new MDFeView(mdfe);

      var wih = new WindowInteropHelper(view)
      {
        Owner = parentOwner
      };

      return view.ShowDialog() ?? false;
    }

    /// <summary>
    /// Any exception from the viewer is shown to the user and swallowed. The return value is always
    /// null.
    /// </summary>
    public object ApresentaPdf(string fileName)
    {
      try
      {
        PdfViewer.View(fileName);
      }
      catch (Exception ex)
      {
        viewServices.ShowError(ex);
      }

      return null;
    }

    public bool EditaJustificativa(JustificativaDTO justificativa)
    {
      Window view = new JustificativaView(justificativa);

      var wih = new WindowInteropHelper(view)
      {
        Owner = parentOwner
      };

      return view.ShowDialog() ?? false;
    }

    /// <summary>
    /// The dialog is labelled "Data de encerramento". A cancelled dialog yields null, and the
    /// original date is not returned.
    /// </summary>
    public DateTime? EditaData(DateTime data)
    {
      var view = new EdicaoDeDataView("Data de encerramento", data);

      view.ShowDialog();

      DateTime? novaData = view.DialogResult == System.Windows.Forms.DialogResult.OK ?
        view.Data :
        (DateTime?)null;

      view.Dispose();

      return novaData;
    }

    public CondutorDTO SelecionaCondutor()
    {
      var view = new SelecaoDeCondutorView();

      var wih = new WindowInteropHelper(view)
      {
        Owner = parentOwner
      };

      // Returns null unless the window reported true, so a closed or cancelled dialog selects no
      // condutor.
      if (!(view.ShowDialog() ?? false))
        return null;

      return view.CondutorSelecionado;
    }

    /// <summary>
    /// Insert, Delete, F2 and F5 map to include (saída), delete, edit and refresh. Other keys pass
    /// through, and e.Handled is never set.
    /// </summary>
    private void view_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      switch (e.Key)
      {
        case Key.Insert:
          viewModel.IncluiMDFeDeSaida();
          break;
        case Key.Delete:
          viewModel.ExcluiMDFe();
          break;
        case Key.F2:
          viewModel.AlteraMDFe();
          break;
        case Key.F5:
          viewModel.Atualiza();
          break;
      }
    }

    private void btAtualizar_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      viewModel.Atualiza();
    }

    /// <summary>
    /// Copies the picked date into tbDataInicial as dd/MM/yyyy, pushes it to the bound source at
    /// once, then clears the picker text so the text box holds the value. The null check returns
    /// early whenever the picker has no selected date.
    /// </summary>
    private void dpDataInicial_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
      DatePicker datePicker = sender as DatePicker;
      TextBox textBox = tbDataInicial;

      if (datePicker.SelectedDate == null)
        return;

      textBox.Text = datePicker.SelectedDate.Value.ToString("dd/MM/yyyy");

      textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
      datePicker.Text = "";
    }

    /// <summary>
    /// Mirror of dpDataInicial_OnSelectedDateChanged, targeting tbDataFinal.
    /// </summary>
    private void dpDataFinal_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
    {
      DatePicker datePicker = sender as DatePicker;
      TextBox textBox = tbDataFinal;

      if (datePicker.SelectedDate == null)
        return;

      textBox.Text = datePicker.SelectedDate.Value.ToString("dd/MM/yyyy");

      textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
      datePicker.Text = "";
    }

    /// <summary>
    /// The control's view model is seeded with the empresas and the current ids, and subscribed to,
    /// only while its Empresas is null. Later openings reuse the existing state and subscription.
    /// </summary>
    private void btEmpresas_OnClick(object sender, RoutedEventArgs e)
    {
      if (selecaoDeEmpresasUserControl.ViewModel.Empresas == null)
      {
        selecaoDeEmpresasUserControl.ViewModel.Empresas = viewModel.Empresas;
        selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados = viewModel.IdsEmpresasSelecionadas;
        selecaoDeEmpresasUserControl.ViewModel.PropertyChanged += selecaoDeEmpresas_PropertyChanged;
      }

      popupEmpresas.IsOpen = true;
    }

    /// <summary>
    /// Only IdsSelecionados and NomesSelecionados are copied back. Other property changes are
    /// ignored.
    /// </summary>
    private void selecaoDeEmpresas_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "IdsSelecionados":
          viewModel.IdsEmpresasSelecionadas = selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados;
          break;
        case "NomesSelecionados":
          viewModel.NomesDasEmpresasSelecionadas = selecaoDeEmpresasUserControl.ViewModel.NomesSelecionados;
          break;
      }
    }

    /// <summary>
    /// Same first-open setup as btEmpresas_OnClick, using InscricoesEstaduais as the marker.
    /// </summary>
    private void btSeries_OnClick(object sender, RoutedEventArgs e)
    {
      if (selecaoDeSeriesUserControl.ViewModel.InscricoesEstaduais == null)
      {
        selecaoDeSeriesUserControl.ViewModel.InscricoesEstaduais = viewModel.InscricoesEstaduais;
        selecaoDeSeriesUserControl.ViewModel.IdsSelecionados = viewModel.IdsInscricoesSelecionadas;
        selecaoDeSeriesUserControl.ViewModel.PropertyChanged += selecaoDeInscricoes_PropertyChanged;
      }

      popupSeries.IsOpen = true;
    }

    /// <summary>
    /// Copies IdsSelecionados and SeriesSelecionadas from the séries control into the view model.
    /// </summary>
    private void selecaoDeInscricoes_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      switch (e.PropertyName)
      {
        case "IdsSelecionados":
          viewModel.IdsInscricoesSelecionadas = selecaoDeSeriesUserControl.ViewModel.IdsSelecionados;
          break;
        case "SeriesSelecionadas":
          viewModel.SeriesSelecionadas = selecaoDeSeriesUserControl.ViewModel.SeriesSelecionadas;
          break;
      }
    }

    private void btCancelar_OnClick(object sender, RoutedEventArgs e)
    {
      // Resets the empresas control to the ids the view model holds before CancelaFiltro runs.
      selecaoDeEmpresasUserControl.ViewModel.IdsSelecionados = viewModel.IdsEmpresasSelecionadas;

      viewModel.CancelaFiltro();
    }

    private void btOk_OnClick(object sender, RoutedEventArgs e)
    {
      // The filter popups only store selections in the view model. AplicaFiltro is what applies
      // them.
      viewModel.AplicaFiltro();
    }

    private void miExportarParaExcel_OnClick(object sender, RoutedEventArgs e)
    {
      try
      {
        viewServices.ShowWaitCursor();

        // Exports the grid as currently displayed, titled "MDF-es" with the application name.
        WpfXlsViewer.View(gridMDFes, Context.NomeDoAplicativo, "MDF-es");

        viewServices.ShowDefaultCursor();
      }
      catch (Exception ex)
      {
        viewServices.ShowError(ex);
      }
    }

    /// <summary>
    /// Returns before the wait cursor if the print setup form is not confirmed. The finally block
    /// restores the default cursor on every path.
    /// </summary>
    private void miExportarParaPdf_OnClick(object sender, RoutedEventArgs e)
    {
      try
      {
        var formConfigImpress = new FConfiguraImpressao();

        if (formConfigImpress.ShowDialog() != System.Windows.Forms.DialogResult.OK)
          return;

        viewServices.ShowWaitCursor();

        int indicePapel = formConfigImpress.cbPapel.SelectedIndex;
        // Landscape is chosen only when the orientation combo text is exactly "Paisagem", and the
        // paper combo's selected index is passed as the paper choice.
        bool landscape = formConfigImpress.cbOrientacao.Text == "Paisagem";

        // Builds the PDF from the grid, writes it to a file, and opens that file in the viewer.
        string fileName = FileWriter.Write(WpfPdfBuilder.Build(indicePapel, gridMDFes, "MDF-es",
          null, Context.NomeDoAplicativo, landscape));

        PdfViewer.View(fileName);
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

    /// <summary>
    /// SelectAll is queued on the dispatcher, so it runs after the current focus event has
    /// finished.
    /// </summary>
    private void tbDataFinal_OnGotFocus(object sender, RoutedEventArgs e)
    {
      var textBox = (TextBox)sender;

      textBox.Dispatcher.BeginInvoke(new Action(() => textBox.SelectAll()));
    }

    private void tbDataInicial_OnGotFocus(object sender, RoutedEventArgs e)
    {
      var textBox = (TextBox)sender;

      textBox.Dispatcher.BeginInvoke(new Action(() => textBox.SelectAll()));
    }

    private void miIncluirMDFeDeSaida_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.IncluiMDFeDeSaida();
    }

    private void miIncluirMDFeDeEntrada_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.IncluiMDFeDeEntrada();
    }

    private void miIncluirMDFeDeCTe_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.IncluiMDFeDeCTe();
    }

    private void btAlterar_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.AlteraMDFe();
    }

    private void btTransmitir_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.TransmiteMDFe();
    }

    private void btConsultarSituacao_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.ConsultaSituacaoDeMDFe();
    }

    /// <summary>
    /// Marking the event handled stops the DataGrid's own sorting. The view model sorts MDFes by
    /// the column's SortMemberPath, and the header arrow is set from the resulting SortDirection.
    /// </summary>
    private void gridMDFes_OnSorting(object sender, DataGridSortingEventArgs e)
    {
      e.Handled = true;
      viewModel.Ordena(e.Column.SortMemberPath);
      e.Column.SortDirection = viewModel.MDFes.SortDirection;
    }

    private void gridMDFes_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
      // Each selection change replaces MDFesSelecionados with a new list of the selected MDFeVM
      // rows.
      viewModel.MDFesSelecionados = gridMDFes.SelectedItems.Cast<MDFesViewModel.MDFeVM>().ToList();
    }

    /// <summary>
    /// A double-click edits, the same as F2 and btAlterar.
    /// </summary>
    private void gridMDFes_OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
    {
      viewModel.AlteraMDFe();
    }

    private void btConsultarPdf_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.ConsultaMDFeEmPdf();
    }

    private void miCancelar_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.CancelaMDFe();
    }

    /// <summary>
    /// The grid layout is refreshed only when the column dialog is confirmed.
    /// </summary>
    private void miSelecionarColunas_OnClick(object sender, RoutedEventArgs args)
    {
      var view = new SelecaoDeColunasView(gridMDFes, GetType().Name);

      if (view.ShowDialog() ?? false)
        gridMDFes.UpdateLayout();
    }

    private void miExcluir_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.ExcluiMDFe();
    }

    private void btEncerrar_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.EncerraMDFe();
    }

    /// <summary>
    /// Opens the popup with the include options (saída, entrada, CT-e).
    /// </summary>
    private void btIncluir_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      popupIncluir.IsOpen = true;
    }

    /// <summary>
    /// Opens the popup holding the Excel and PDF export items.
    /// </summary>
    private void btExportar_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      popupExportar.IsOpen = true;
    }

    /// <summary>
    /// Opens the popup with further actions such as cancel, delete and adding a condutor.
    /// </summary>
    private void btMaisAcoes_OnClick(object sender, System.Windows.RoutedEventArgs e)
    {
      popupMaisAcoes.IsOpen = true;
    }

    private void miAdicionarCondutor_OnClick(object sender, RoutedEventArgs e)
    {
      viewModel.AdicionaCondutor();
    }
  }
}
