/*
 * Hosts the CT-e list screen for CTesViewModel. The view model drives every action and calls back
 * through ICTesView when it needs a choice or an editor from the user, while this control only
 * turns keys, grid events and button clicks into view-model calls. WPF editors are tied to the
 * host window through parentOwner, and the WinForms pickers are shown modally and disposed. Grid
 * sorting and selection are pushed into the view model, which keeps the order and the selected
 * CT-es. The column layout works under the control's type name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using DataTransfer.DTO;
using Domain.selectable;
using Facilities.classes;
using GRBase;
using GRBase.email;
using GRBase.generico;
using GRBase.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using PdfUtility;

namespace GarraNo.UserControls
{
    /// <summary>
    /// The CT-es of a period: include, alter, transmit, status, DACTE, cancel, delete, e-mail and
    /// its settings, export of DACTEs and XMLs, search.
    /// </summary>
    public partial class CTesView : UserControl, ICTesView
    {
        /// <summary>
        /// Native handle of the host window; the dialogs are owned by it.
        /// </summary>
        private readonly IntPtr parentOwner;
        private readonly CTesViewModel viewModel;

        public CTesView(IntPtr parentOwner)
        {
            this.parentOwner = parentOwner;
            viewModel = new CTesViewModel(this);
            // Atualiza runs before InitializeComponent, so anything it asks of this view during
            // that first load happens while the named controls of the XAML are still null.
            viewModel.Atualiza();
            InitializeComponent();
            DataContext = viewModel;
            textBoxLocalizar.ViewModel = viewModel;
            // The key is the type name, the same one SelecaoDeColunasView receives, so both work
            // under the same column preferences.
            PreferenciasDeColunasCache.AplicaPreferencias(GetType().Name, gridCTes);
        }

        #region ICTesView
        /// <summary>
        /// The initial company comes ticked in the list. A cancelled picker yields null, and so
        /// does an item whose Objeto is not an EmpresaDTO.
        /// </summary>
        public EmpresaDTO SelecionaEmpresa(List<EmpresaDTO> empresas, int idEmpresaInicial)
            => (SelecionaItem("Selecione a empresa", new ExtendedSelectableListFactory().Create(empresas, new[] { idEmpresaInicial }))?.Objeto) as EmpresaDTO;

        public InscricaoEstadualDTO SelecionaInscricaoEstadual(List<InscricaoEstadualDTO> inscricoes, int idInscricaoInicial)
        {
            var itens = new ExtendedSelectableList();
            // Each line reads number, name and CT-e series, for example "123 - Matriz (série 1)".
            // The initial registration is the one ticked.
            itens.AddRange(inscricoes.Select(i => new SelectableItem { Id = i.Id, Caption = $"{i.Numero} - {i.Nome} (série {i.SerieCTe})", Objeto = i, IsSelected = i.Id == idInscricaoInicial }));
            return SelecionaItem("Selecione a inscrição estadual emitente", itens)?.Objeto as InscricaoEstadualDTO;
        }

        public bool EditaCTe(CTeDTO cte)
        {
            var view = new CTeView(cte);
            // Making the host window the owner keeps the modal editor above it. Only a true result
            // counts, so closing the editor any other way counts as a cancel.
            new WindowInteropHelper(view) { Owner = parentOwner };
            return view.ShowDialog() == true;
        }

        public object ApresentaPdf(string fileName)
        {
            PdfViewer.View(fileName);
            // The PDF is opened by PdfViewer and nothing is handed back, so the result is always
            // null.
            return null;
        }

        public bool EditaJustificativa(JustificativaDTO justificativa)
        {
            var view = new JustificativaView(justificativa);
            new WindowInteropHelper(view) { Owner = parentOwner };
            return view.ShowDialog() == true;
        }

        public string SelecionaArquivosXml()
        {
            // One file only; null when the user cancels.
            var dialogo = new Microsoft.Win32.OpenFileDialog { DefaultExt = "xml", Filter = "XML|*.xml" };
            return dialogo.ShowDialog() == true ? dialogo.FileName : null;
        }

        public SelectableItem SelecionaItem(string titulo, ExtendedSelectableList opcoes)
        {
            // Options are shown sorted by caption with their ticks unchanged. Any result other
            // than OK gives null.
            using (var dialogo = new FSelecionaItem(titulo, null, opcoes.OrderBy(o => o.Caption).ToList(), false))
                return dialogo.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialogo.ItemSelecionado : null;
        }

        public bool EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis)
        {
            using (var view = new ModeloDeEmailView(contasDeEmail, modelo, variaveis))
                return view.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }

        public string SelecionaPasta()
        {
            using (var dialogo = new System.Windows.Forms.FolderBrowserDialog())
                return dialogo.ShowDialog() == System.Windows.Forms.DialogResult.OK ? dialogo.SelectedPath : null;
        }
        #endregion

        #region Eventos
        private void view_OnKeyDown(object sender, KeyEventArgs e)
        {
            // Insert, F2, Delete and F5 mirror the include, alter, delete and refresh buttons.
            // Other keys are left unhandled.
            switch (e.Key)
            {
                case Key.Insert:
                    viewModel.IncluiCTe();
                    break;
                case Key.F2:
                    viewModel.AlteraCTe();
                    break;
                case Key.Delete:
                    viewModel.ExcluiCTe();
                    break;
                case Key.F5:
                    viewModel.Atualiza();
                    break;
            }
        }

        private void gridCTes_OnSorting(object sender, DataGridSortingEventArgs e)
        {
            // The view model sorts; the grid's own sort is stopped and its arrow follows.
            e.Handled = true;
            viewModel.Ordena(e.Column.SortMemberPath);
            e.Column.SortDirection = viewModel.CTes.SortDirection;
        }

        private void gridCTes_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
            => viewModel.CTesSelecionados = gridCTes.SelectedItems.Cast<CTesViewModel.CTeVM>().ToList();

        private void gridCTes_OnMouseDoubleClick(object sender, MouseButtonEventArgs e) => viewModel.AlteraCTe();

        private void btIncluir_OnClick(object sender, RoutedEventArgs e) => viewModel.IncluiCTe();

        private void btAlterar_OnClick(object sender, RoutedEventArgs e) => viewModel.AlteraCTe();

        private void btExcluir_OnClick(object sender, RoutedEventArgs e) => viewModel.ExcluiCTe();

        private void btTransmitir_OnClick(object sender, RoutedEventArgs e) => viewModel.TransmiteCTe();

        private void btConsultarSituacao_OnClick(object sender, RoutedEventArgs e) => viewModel.ConsultaSituacaoDeCTe();

        private void btDacte_OnClick(object sender, RoutedEventArgs e) => viewModel.GeraDacte();

        private void btCancelar_OnClick(object sender, RoutedEventArgs e) => viewModel.CancelaCTe();

        private void btEmail_OnClick(object sender, RoutedEventArgs e) => viewModel.EnviaCTePorEmail();

        private void btParametrosDeEmail_OnClick(object sender, RoutedEventArgs e) => viewModel.AlteraParametrosDeEmail();

        private void btExportarDactes_OnClick(object sender, RoutedEventArgs e) => viewModel.ExportaDactes();

        private void btExportarXmls_OnClick(object sender, RoutedEventArgs e) => viewModel.ExportaXmls();

        private void btAtualizar_OnClick(object sender, RoutedEventArgs e) => viewModel.Atualiza();

        private void btAplicarFiltro_OnClick(object sender, RoutedEventArgs e) => viewModel.AplicaFiltro();

        private void btCancelarFiltro_OnClick(object sender, RoutedEventArgs e) => viewModel.CancelaFiltro();

        /// <summary>
        /// Ticks the companies of the filter; none ticked or all ticked means any company.
        /// </summary>
        private void btSelecionarEmpresas_OnClick(object sender, RoutedEventArgs e)
        {
            var opcoes = new SelectableList();
            // A company starts ticked when its id is already in the filter. After the dialog
            // closes, its ticks are read back from these same items.
            opcoes.AddRange(viewModel.Empresas.Select(emp => new SelectableItem { Id = emp.Id, Caption = emp.Nome, IsSelected = viewModel.IdsEmpresasSelecionadas.Contains(emp.Id) }));
            using (var dialogo = new GRBase.selecao.FSelecionaOpcoes(opcoes) { Text = "Selecione as empresas" })
            {
                // Cancel leaves the filter as it was.
                if (dialogo.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    return;
            }
            var selecionadas = opcoes.Where(o => o.IsSelected).ToList();
            viewModel.IdsEmpresasSelecionadas = selecionadas.Select(o => o.Id).ToList();
            // With three companies, ticking none or all three shows "(QUALQUER)", and ticking two
            // shows their names joined by commas. The id list still holds exactly what was ticked.
            viewModel.NomesDasEmpresasSelecionadas = selecionadas.Count == 0 || selecionadas.Count == opcoes.Count ? "(QUALQUER)" : string.Join(", ", selecionadas.Select(o => o.Caption));
        }

        private void btSelecionarColunas_OnClick(object sender, RoutedEventArgs e)
        {
            // A dialog result of null counts as not confirmed. The grid is laid out again only
            // after a confirmed choice.
            if (new SelecaoDeColunasView(gridCTes, GetType().Name).ShowDialog().GetValueOrDefault())
                gridCTes.UpdateLayout();
        }
        #endregion
    }
}
