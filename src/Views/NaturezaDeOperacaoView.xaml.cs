/*
 * Hosts NaturezaDeOperacaoViewModel in a WPF window and serves as the INaturezaDeOperacaoView it
 * calls to pick accounts, stock groups and products. Two pickers are WinForms forms whose
 * DialogResult is read after ShowDialog, and one is a WPF window; each picker returns null unless
 * confirmed. Buttons inside grid rows find their row through linha and pass it to the view model,
 * while the remove buttons act on the view model alone. The four account columns are shown or
 * collapsed from the view model's IsConta flags, once on load and again on each change of those
 * flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DataTransfer.DTO;
using GRBase.selecao.Views;
using GarraNo.Interfaces;
using GarraNo.ViewModels;

namespace GarraNo.Views
{
    /// <summary>
    /// The editor of one nature of operation: a WPF window over NaturezaDeOperacaoViewModel, with
    /// the account, stock group and product pickers the view model asks for.
    /// </summary>
    public partial class NaturezaDeOperacaoView : Window, INaturezaDeOperacaoView
    {
        private readonly NaturezaDeOperacaoViewModel viewModel;

        public NaturezaDeOperacaoView(NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
        {
            InitializeComponent();

            viewModel = new NaturezaDeOperacaoViewModel(this, natureza, isModoConsulta);
            // Subscribing before anything can change lets the account columns follow every later
            // change of the IsConta flags.
            viewModel.PropertyChanged += viewModel_PropertyChanged;
            DataContext = viewModel;
        }

        public ContaContabilDTO SelecionaContaContabil()
        {
            // The WinForms picker's ShowDialog return value is ignored; the choice is judged from
            // its DialogResult property afterwards.
            var f = new SelecaoDeContaContabilView(false);
            f.ShowDialog();

            if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
                return null;

            return f.ContaSelecionada;
        }

        public ItemDeEstoqueDTO SelecionaProduto(List<GrupoDeEstoqueDTO> grupos, List<ItemDeEstoqueDTO> itens)
        {
            // Same pattern as the account picker: anything other than OK returns null.
            var f = new GRBase.selecao.FSelecionaItemDeEstoque(grupos, itens);
            f.ShowDialog();
            if (f.DialogResult != System.Windows.Forms.DialogResult.OK)
                return null;

            return f.ItemSelecionado;
        }

        public GrupoDeEstoqueDTO SelecionaGrupoDeEstoque(List<GrupoDeEstoqueDTO> grupos)
        {
            var view = new SelecaoDeGrupoDeEstoqueView(grupos) { Owner = this };
            // GetValueOrDefault turns a null dialog result into false, so only a confirmed
            // selection is returned.
            if (!view.ShowDialog().GetValueOrDefault())
                return null;

            return view.GrupoSelecionado;
        }

        private void view_OnLoaded(object sender, RoutedEventArgs e)
        {
            // In consulta mode nothing can be changed; only the close button stays usable.
            pnConteudo.IsEnabled = !viewModel.IsModoConsulta;
            // PropertyChanged only covers later changes, so the columns are set here once for the
            // initial state.
            atualizaColunasDeContas();
            tbNome.Focus();
        }

        /// <summary>
        /// Grid columns are not in the visual tree, so their visibility follows the view model
        /// here rather than through bindings.
        /// </summary>
        private void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property whose name starts with IsConta, such as IsContaDebitoMovEstoqueVisivel,
            // refreshes all four columns at once; a null name does not trigger it.
            if (e.PropertyName != null && e.PropertyName.StartsWith("IsConta"))
                atualizaColunasDeContas();
        }

        private void atualizaColunasDeContas()
        {
            colContaDebitoDoValorDaOperacao.Visibility = visibilidade(viewModel.IsContaDebitoDoValorDaOperacaoVisivel);
            colContaCreditoDoValorDaOperacao.Visibility = visibilidade(viewModel.IsContaCreditoDoValorDaOperacaoVisivel);
            colContaDebitoMovEstoque.Visibility = visibilidade(viewModel.IsContaDebitoMovEstoqueVisivel);
            colContaCreditoMovEstoque.Visibility = visibilidade(viewModel.IsContaCreditoMovEstoqueVisivel);
        }

        /// <summary>
        /// Collapsed rather than Hidden, so a hidden column takes no width in the grid.
        /// </summary>
        private static Visibility visibilidade(bool visivel) => visivel ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Focusing the button first takes focus off the field being edited, so an edit that commits on
        /// lost focus reaches the view model before Salva runs.
        /// </summary>
        private void btSalvar_Click(object sender, RoutedEventArgs e)
        {
            // Skipping Focus when the button already has it avoids a redundant focus change;
            // either way the edited field has lost focus by the time Salva runs.
            if (!btSalvar.IsFocused)
                btSalvar.Focus();

            if (viewModel.Salva())
                DialogResult = true;
        }

        private void numericTextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var tb = (TextBox)sender;
            // SelectAll is queued on the dispatcher so it runs after the focus change completes; a
            // mouse click that focused the box would otherwise place the caret and undo the
            // selection.
            tb.Dispatcher.BeginInvoke(new Action(delegate { tb.SelectAll(); }));
        }

        private void comboBox_OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            (sender as ComboBox).IsDropDownOpen = true;
        }

        /// <summary>
        /// Gives the row object a button sits in; null when the sender is not a FrameworkElement or
        /// its DataContext is not a T, and the view model method then receives null.
        /// </summary>
        private static T linha<T>(object sender) where T : class => (sender as FrameworkElement)?.DataContext as T;

        /// <summary>
        /// The remove buttons carry no row; the view model knows which value each one clears.
        /// </summary>
        private void btRemoverCfop_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCfop();

        private void btRemoverCstIcms_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCstIcms();

        private void btRemoverCsosn_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCsosn();

        private void btRemoverModalidadeBcIcms_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveModalidadeBcIcms();

        private void btRemoverModalidadeBcIcmsSt_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveModalidadeBcIcmsSt();

        private void btRemoverCstPis_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCstPis();

        private void btRemoverCstCofins_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCstCofins();

        private void btRemoverCstIpi_OnClick(object sender, RoutedEventArgs e) => viewModel.RemoveCstIpi();

        private void btAdicionarIbsCbs_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaIbsCbs();

        /// <summary>
        /// The IBS/CBS row to delete is the one holding the clicked button.
        /// </summary>
        private void btExcluirIbsCbs_OnClick(object sender, RoutedEventArgs e)
            => viewModel.ExcluiIbsCbs(linha<NaturezaDeOperacaoViewModel.IbsCbsVM>(sender));

        /// <summary>
        /// SelecionaGrupoDeEstoque is called with IbsCbsVM here and with RegraDeContabilizacaoVM
        /// below; the argument's type picks the view model overload.
        /// </summary>
        private void btSelecionarGrupoDeEstoqueIbsCbs_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaGrupoDeEstoque(linha<NaturezaDeOperacaoViewModel.IbsCbsVM>(sender));

        private void btSelecionarProdutoIbsCbs_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaProduto(linha<NaturezaDeOperacaoViewModel.IbsCbsVM>(sender));

        private void btAdicionarRetencao_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaRetencao();

        private void btExcluirRetencao_OnClick(object sender, RoutedEventArgs e)
            => viewModel.ExcluiRetencao(linha<NaturezaDeOperacaoViewModel.RetencaoVM>(sender));

        /// <summary>
        /// The debit account is chosen for the withholding row whose button was clicked.
        /// </summary>
        private void btSelecionarContaDebitoRetencao_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaContaDebitoRetencao(linha<NaturezaDeOperacaoViewModel.RetencaoVM>(sender));

        private void btAdicionarRegra_OnClick(object sender, RoutedEventArgs e) => viewModel.AdicionaRegraDeContabilizacao();

        /// <summary>
        /// The accounting rule to delete is found the same way, from the button's row.
        /// </summary>
        private void btExcluirRegra_OnClick(object sender, RoutedEventArgs e)
            => viewModel.ExcluiRegraDeContabilizacao(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        private void btSelecionarGrupoDeEstoqueRegra_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaGrupoDeEstoque(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        private void btSelecionarProdutoRegra_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaProduto(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        /// <summary>
        /// The four account pickers below all take the accounting rule row, and each sets a
        /// different account on it.
        /// </summary>
        private void btSelecionarContaDebitoDoValorDaOperacao_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaContaDebitoDoValorDaOperacao(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        private void btSelecionarContaCreditoDoValorDaOperacao_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaContaCreditoDoValorDaOperacao(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        private void btSelecionarContaDebitoMovEstoque_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaContaDebitoMovEstoque(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));

        private void btSelecionarContaCreditoMovEstoque_OnClick(object sender, RoutedEventArgs e)
            => viewModel.SelecionaContaCreditoMovEstoque(linha<NaturezaDeOperacaoViewModel.RegraDeContabilizacaoVM>(sender));
    }
}
