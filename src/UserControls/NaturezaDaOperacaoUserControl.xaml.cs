/*
 * Hosts a combo box for choosing the operation nature of an outgoing invoice, bound to the invoice
 * view model, with a search that waits for the user to pause typing. Each keystroke restarts a
 * shared 600 ms DispatcherTimer, and the timer's tick filters the view model's list by name and
 * description using the typed text. The buttons open a context menu or hand include, edit and
 * refresh requests to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Collections.Generic;

namespace GarraNo.UserControls {
	/// <summary>
	/// Interação lógica para NaturezaDaOperacaoUserControl.xaml
	/// </summary>
	public partial class NaturezaDaOperacaoUserControl {
		private readonly GRBase.ViewServices view = new GRBase.ViewServices();
		private readonly DispatcherTimer timer = new DispatcherTimer();

		private readonly GarraNo.ViewModels.NotaFiscalDeSaidaViewModel viewModel;

		private readonly List<String> naturezasDeOperacoesSearchProperties = new List<String> { "Nome", "Descricao" };

		public NaturezaDaOperacaoUserControl(GarraNo.ViewModels.NotaFiscalDeSaidaViewModel viewModel) {
			this.viewModel = viewModel;

			InitializeComponent();

			DataContext = viewModel;
		}

		private void userControl_OnLoaded(object sender, RoutedEventArgs e) {
			timer.Tick += timer_Tick;
			timer.Interval = new TimeSpan(0, 0, 0, 0, 600);
			timer.Stop();
		}

		private void cbNaturezaDaOperacao_OnPreviewKeyDown(object sender, KeyEventArgs e) {
			// Tab and Return move focus or confirm a choice, so they leave the pending search
			// untouched.
			if (e.Key == Key.Tab || e.Key == Key.Return)
				return;
			// Stop then Start restarts the countdown, so the search fires 600 ms after the last
			// key rather than once per key.
			timer.Stop();
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e) {
			try {
				// Stopping first makes each pause in typing run exactly one search instead of
				// repeating every 600 ms.
				timer.Stop();

				view.ShowWaitCursor();
				viewModel.NaturezasDeOperacoes.Search(naturezasDeOperacoesSearchProperties, cbNaturezaDaOperacao.Text);

				// An empty box closes the list instead of showing every entry.
				cbNaturezaDaOperacao.IsDropDownOpen = !string.IsNullOrEmpty(cbNaturezaDaOperacao.Text);
				cbNaturezaDaOperacao.SelectedIndex = -1;
			}
			catch (Exception ex) {
				view.ShowError(ex);
			}
			finally {
				// The cursor is restored whether the search succeeded or failed.
				view.ShowDefaultCursor();
			}
		}

		private void btNaturezaDeOperacao_Click(object sender, RoutedEventArgs e) {
			btNaturezaDaOperacao.ContextMenu.IsOpen = true;
		}

		private void btNaturezaDeOperacaoIncluir_OnClick(object sender, RoutedEventArgs e) {
			viewModel.IncluiNaturezaDeOperacao();
		}

		private void btNaturezaDeOperacaoAlterar_OnClick(object sender, RoutedEventArgs e) {
			viewModel.AlteraNaturezaDeOperacao();
		}

		private void btNaturezaDeOperacaoAtualizar_OnClick(object sender, RoutedEventArgs e) {
			btNaturezaDaOperacao.Focus();
			viewModel.AtualizaNaturezasDeOperacoes();
		}
	}
}
