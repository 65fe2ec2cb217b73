/*
 * Runs the WPF manifest editor window and acts as the IMDFeView the MDFeViewModel calls back into.
 * The view model asks for notes, CT-es, XML files, drivers, vehicles and municipalities through
 * the Seleciona methods; each opens a modal picker and returns the choice, or null when the picker
 * is cancelled. Button handlers pass the selected grid row, or the row a button sits in, to the
 * view model. The route control and the view model each hold the list of UFs, kept equal by
 * copying in both directions. Save closes the window with true only when the view model accepts
 * it.
 */
using System.Collections.Generic;
using System.Windows;
using DataTransfer.DTO;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRBase.selecao.Views;
using GRBase.Views;
using MaterialDesignThemes.Wpf;

namespace GarraNo.Views
{
    /// <summary>
    /// The editor of a manifest (MDF-e): route, vehicles, drivers, the notes or CT-es carried,
    /// cargo, insurance and additional information, over MDFeViewModel.
    /// </summary>
    public partial class MDFeView : Window, IMDFeView
    {
        private readonly MDFeViewModel viewModel;

        public MDFeView(MDFeDTO mdfe)
        {
            InitializeComponent();
            // The field and the DataContext refer to the same view model, so code-behind calls and
            // XAML bindings act on one state.
            DataContext = viewModel = new MDFeViewModel(this, mdfe);
            // The height follows the primary screen, e.g. 1080 pixels gives 918.
            Height = SystemParameters.PrimaryScreenHeight * 0.85;
            ElevationAssist.SetElevation(this, Elevation.Dp0);
            // The route control edits the manifest's UFs as text.
            selecaoDePercurso.ViewModel.SiglasDasUnidadesDoPercurso = viewModel.SiglasDasUFsDoPercurso;
            // The initial value is set above before this handler is attached, so that assignment
            // is not copied straight back; later edits in the route control are.
            selecaoDePercurso.ViewModel.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(SelecaoDePercursoMDFeViewModel.SiglasDasUnidadesDoPercurso))
                    viewModel.SiglasDasUFsDoPercurso = selecaoDePercurso.ViewModel.SiglasDasUnidadesDoPercurso;
            };
        }

        public List<NotasFiscaisDeSaidaDTO.Nota> SelecionaNotasFiscaisDeSaida(NotasFiscaisDeSaidaDTO notas)
        {
            // These pickers are WinForms forms, so the result is compared with the WinForms
            // DialogResult, and the using block disposes the form after its selection is read.
            using (var view = new SelecaoDeNotasFiscaisDeSaidaView(notas))
                return view.ShowDialog() == System.Windows.Forms.DialogResult.OK ? view.NotasSelecionadas : null;
        }

        public List<CTesDTO.CTeDTO> SelecionaCTes(CTesDTO ctes)
        {
            using (var view = new SelecaoDeCTesView(ctes))
                return view.ShowDialog() == System.Windows.Forms.DialogResult.OK ? view.CTesSelecionados : null;
        }

        public string SelecionaArquivo()
        {
            // WPF's ShowDialog returns a nullable bool; only true counts as a chosen file, and
            // anything else yields null.
            var dialogo = new Microsoft.Win32.OpenFileDialog { Filter = "XML (*.xml)|*.xml" };
            return dialogo.ShowDialog(this) == true ? dialogo.FileName : null;
        }

        /// <summary>
        /// Returns whether the driver dialog was confirmed; a cancelled or closed dialog gives
        /// false.
        /// </summary>
        public bool EditaCondutor(CondutorDTO condutor) => new CondutorView(condutor, false) { Owner = this }.ShowDialog() == true;

        public CondutorDTO SelecionaCondutor()
        {
            var view = new SelecaoDeCondutorView { Owner = this };
            return view.ShowDialog() == true ? view.CondutorSelecionado : null;
        }

        public VeiculoDTO SelecionaVeiculo()
        {
            var view = new SelecaoDeVeiculoView { Owner = this };
            return view.ShowDialog() == true ? view.VeiculoSelecionado : null;
        }

        public MunicipioDTO SelecionaMunicipio()
        {
            var view = new SelecaoDeMunicipioView { Owner = this };
            return view.ShowDialog() == true ? view.MunicipioSelecionado : null;
        }

        private void btSalvar_OnClick(object sender, RoutedEventArgs e)
        {
            // Taking focus commits an edit still pending in the focused field before Salva reads
            // the view model.
            btSalvar.Focus();
            if (viewModel.Salva())
                DialogResult = true;
        }

        private void btMunicipioDeOrigem_OnClick(object sender, RoutedEventArgs e) => viewModel.SelecionaMunicipioDeOrigem();

        private void btAdicionarVeiculo_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaVeiculo();

        private void btExcluirVeiculo_OnClick(object sender, RoutedEventArgs e)
        {
            // The pattern match makes the click do nothing when no row is selected.
            if (gridVeiculos.SelectedItem is MDFeViewModel.VeiculoDoMDFeVM veiculo)
                viewModel.ExcluiVeiculo(veiculo);
        }

        private void btAdicionarCondutor_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaCondutor();

        private void btExcluirCondutor_OnClick(object sender, RoutedEventArgs e)
        {
            if (gridCondutores.SelectedItem is MDFeViewModel.CondutorDoMDFeVM condutor)
                viewModel.ExcluiCondutor(condutor);
        }

        private void btAdicionarNotas_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaNotasFiscais();

        private void btExcluirNota_OnClick(object sender, RoutedEventArgs e)
        {
            if (gridNotas.SelectedItem is MDFeViewModel.NotaFiscalVM nota)
                viewModel.ExcluiNotaFiscal(nota);
        }

        private void btAdicionarUnidade_OnClick(object sender, RoutedEventArgs e)
        {
            // Unit buttons sit inside a note's row, so the note comes from the button's
            // DataContext instead of the grid selection.
            if ((sender as FrameworkElement)?.DataContext is MDFeViewModel.NotaFiscalVM nota)
                viewModel.AdicionaUnidadeDeTransporte(nota);
        }

        private void btExcluirUnidade_OnClick(object sender, RoutedEventArgs e)
        {
            // The unit to delete is likewise the row the button belongs to.
            if ((sender as FrameworkElement)?.DataContext is MDFeViewModel.UnidadeDeTransporteVM unidade)
                viewModel.ExcluiUnidadeDeTransporte(unidade);
        }

        /// <summary>
        /// Unlike the unit buttons, this uses the note selected in gridNotas, and does nothing when
        /// none is selected.
        /// </summary>
        private void btMunicipioDeDescarga_OnClick(object sender, RoutedEventArgs e)
            => (gridNotas.SelectedItem as MDFeViewModel.NotaFiscalVM)?.SelecionaMunicipioDeDescarga();

        private void btAdicionarCTes_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaCTes();

        private void btExcluirCTe_OnClick(object sender, RoutedEventArgs e)
        {
            // The CT-e to delete is the selected grid row; nothing happens without a selection.
            if (gridCTes.SelectedItem is MDFeViewModel.CTeVM cte)
                viewModel.ExcluiCTe(cte);
        }
    }
}
