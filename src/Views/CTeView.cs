/*
 * A window for editing a CTe record: it builds a CTeViewModel that gets this window as its
 * ICTeView. Through that interface the view model can open the file picker and the modal editors
 * (natureza de operação, cliente/fornecedor, município, IBS/CBS) and read back whether the user
 * confirmed. Most click handlers pass straight through to view model methods. The five party combo
 * boxes (remetente, tomador, expedidor, destinatário, recebedor) share one pattern: a keystroke
 * restarts a 600 ms DispatcherTimer, and its tick filters the matching view model collection by
 * the typed text and opens the dropdown.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using DataTransfer.DTO;
using static DataTransfer.DTO.IbsCbsIsDTO;
using GRBase.cadastro.Views;
using GRIbsCbs.CalculadoraIbsCbs;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using Microsoft.Win32;
using System.Collections.Generic;
using GRBase;
using GRBase.Views;
using MaterialDesignThemes.Wpf;
using System.Windows.Markup;

namespace GarraNo.Views
{
	public partial class CTeView : Window, ICTeView
	{
		/// <summary>
		/// Created once in the constructor and also set as DataContext, so XAML bindings and
		/// code-behind calls reach the same instance.
		/// </summary>
		private readonly CTeViewModel viewModel;
		private readonly ViewServices viewServices = new ViewServices();
		/// <summary>
		/// One debounce timer per party combo box. Each is set up and wired to its Tick handler in
		/// view_OnLoaded and started only by key presses.
		/// </summary>
		private readonly DispatcherTimer timerRemetente = new DispatcherTimer();
		private readonly DispatcherTimer timerTomador = new DispatcherTimer();
		private readonly DispatcherTimer timerExpedidor = new DispatcherTimer();
		private readonly DispatcherTimer timerDestinatario = new DispatcherTimer();
		private readonly DispatcherTimer timerRecebedor = new DispatcherTimer();
		/// <summary>
		/// The four property names that every party search matches the typed text against; all five
		/// searches share this one list.
		/// </summary>
		private readonly List<string> clientesFornecedoresSearchProperties = new List<string> { "NomeFantasia", "Nome", "CpfCnpjFormatado", "InscricaoEstadual" };

		/// <summary>
		/// Kept as one instance for the window's lifetime, so anything set on it persists between
		/// calls to SelecionaArquivoXml.
		/// </summary>
		private readonly OpenFileDialog openFileDialog = new OpenFileDialog();

		public CTeView(CTeDTO cte)
		{
			InitializeComponent();
			// The view model receives this window through ICTeView. DataContext is assigned after
			// InitializeComponent, so the bindings resolve against this view model.
			this.DataContext = this.viewModel = new CTeViewModel(this, cte);
			// Height is 85% of the primary screen height; on a 1080-pixel screen that is 918.
			this.Height = SystemParameters.PrimaryScreenHeight * 0.85;
			ElevationAssist.SetElevation(this, Elevation.Dp0);
		}

		/// <summary>
		/// Returns the chosen path, or null when the dialog is cancelled or closed.
		/// </summary>
		public string SelecionaArquivoXml()
		{
			// Only the default extension is set, which the dialog appends when the user types a
			// file name without one; no filter restricts the listed files.
			openFileDialog.DefaultExt = "xml";
			return openFileDialog.ShowDialog() == true ? openFileDialog.FileName : null;
		}

		public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
		{
			NaturezaDeOperacaoView view = new NaturezaDeOperacaoView(natureza, isModoConsulta) { Owner = this };
			view.ShowDialog();
			// DialogResult is a nullable bool, so only an explicit true counts as confirmed; false
			// or null both return false.
			return view.DialogResult == true;
		}

		public bool EditaCliente(ClienteFornecedorDTO remetente, bool isModoConsulta)
		{
			var view = new ClienteFornecedorView(remetente, isModoConsulta);
			view.ShowDialog();
			// This editor's result is compared with the Windows Forms DialogResult.OK rather than
			// a WPF bool.
			return view.DialogResult == System.Windows.Forms.DialogResult.OK;
		}

		public MunicipioDTO SelecionaMunicipio()
		{
			var view = new SelecaoDeMunicipioView { Owner = this };
			((Window)view).ShowDialog();
			// Returns the selected município only when the dialog result is true; otherwise null.
			return ((Window)view).DialogResult != true ? null : view.MunicipioSelecionado;
		}

		public bool EditaIbsCbs(IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta)
		{
			var view = new IBSCBSView(imposto, parametrosCalculo, isModoConsulta);
			view.ShowDialog();
			// Returns true only when the IBS/CBS editor closes with DialogResult true.
			return view.DialogResult == true;
		}

		private void view_OnLoaded(object sender, RoutedEventArgs e)
		{
			this.timerRemetente.Tick += timerRemetente_Tick;
			// A 600 ms interval: the search runs once typing has paused for that long.
			this.timerRemetente.Interval = new TimeSpan(0, 0, 0, 0, 600);
			// A new DispatcherTimer is not running, so this Stop only makes the idle starting
			// state explicit; each timer first starts from a key press.
			this.timerRemetente.Stop();

			this.timerTomador.Tick += timerTomador_Tick;
			this.timerTomador.Interval = new TimeSpan(0, 0, 0, 0, 600);
			this.timerTomador.Stop();

			this.timerExpedidor.Tick += timerExpedidor_Tick;
			this.timerExpedidor.Interval = new TimeSpan(0, 0, 0, 0, 600);
			this.timerExpedidor.Stop();

			this.timerDestinatario.Tick += timerDestinatario_Tick;
			this.timerDestinatario.Interval = new TimeSpan(0, 0, 0, 0, 600);
			this.timerDestinatario.Stop();

			this.timerRecebedor.Tick += timerRecebedor_Tick;
			this.timerRecebedor.Interval = new TimeSpan(0, 0, 0, 0, 600);
			this.timerRecebedor.Stop();

			// Column index 1 of the duplicatas grid is shown or collapsed from the view model
			// flag. The flag is read once here, so later changes to it do not affect the column.
			this.gridDuplicatas.Columns[1].Visibility = viewModel.IsNumerosDasDuplicatasVisiveis ? Visibility.Visible : Visibility.Collapsed;
		}

		private void btSalvar_OnClick(object sender, RoutedEventArgs e)
		{
			// Moving focus to the default button takes it away from the field being edited, so an
			// edit whose binding updates only when focus is lost reaches the view model before
			// Salva runs.
			if (this.btSalvar.IsDefault && !this.btSalvar.IsFocused) this.btSalvar.Focus();
			// The window is closed with DialogResult true only if Salva reports success; otherwise
			// it stays open.
			if (viewModel.Salva()) this.DialogResult = true;
		}

		private void btNaturezaOperacao_OnClick(object sender, RoutedEventArgs e)
		{
			// A left click opens the button's context menu, whose items are the Incluir, Alterar
			// and Atualizar handlers below.
			this.btNaturezaOperacao.ContextMenu.IsOpen = true;
		}

		private void btNaturezaOperacaoIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiNaturezaDeOperacao();
		}

		private void btNaturezaOperacaoAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraNaturezaDeOperacao();
		}

		private void btNaturezaOperacaoAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			// Focus moves to this button first, so the field that had focus loses it before the
			// list is reloaded.
			btNaturezaOperacaoAtualizar.Focus();
			viewModel.AtualizaNaturezasDeOperacoes();
		}

		private void btRemetente_OnClick(object sender, RoutedEventArgs e)
		{
			this.btRemetente.ContextMenu.IsOpen = true;
		}

		private void btRemetenteIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiRemetente();
		}

		private void btRemetenteAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraRemetente();
		}

		private void btRemetenteAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AtualizaRemetentes();
		}

		private void cbRemetente_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			// Tab and Return are ignored so that leaving the field or confirming a choice does not
			// start another search.
			if (e.Key == Key.Tab || e.Key == Key.Return) return;

			// Stop and then Start resets the countdown on every key. For example, keys pressed at
			// 0, 200 and 500 ms lead to one tick at 1100 ms.
			this.timerRemetente.Stop();
			this.timerRemetente.Start();
		}

		private void timerRemetente_Tick(object sender, EventArgs e)
		{
			try
			{
				// The timer is stopped first, so each pause in typing triggers exactly one search.
				this.timerRemetente.Stop();
				viewServices.ShowWaitCursor();

				// The Remetentes collection is filtered by the combo box text across the four
				// shared properties.
				this.viewModel.Remetentes.Search(clientesFornecedoresSearchProperties, this.cbRemetente.Text);
				// The dropdown opens only when there is text to match; an empty box leaves it
				// closed.
				this.cbRemetente.IsDropDownOpen = !string.IsNullOrEmpty(this.cbRemetente.Text);
				// Any previous selection is cleared, so the user must pick again from the filtered
				// list.
				this.cbRemetente.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				this.viewServices.ShowError(ex);
			}
			finally
			{
				// Runs even when the search throws, so the wait cursor is always restored.
				this.viewServices.ShowDefaultCursor();
			}
		}

		private void btExpedidor_OnClick(object sender, RoutedEventArgs e)
		{
			this.btExpedidor.ContextMenu.IsOpen = true;
		}

		private void btExpedidorIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiExpedidor();
		}

		private void btExpedidorAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraExpedidor();
		}

		private void btExpedidorAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AtualizaExpedidores();
		}

		private void cbExpedidor_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.Return) return;

			this.timerExpedidor.Stop();
			this.timerExpedidor.Start();
		}

		/// <summary>
		/// Same debounced search as timerRemetente_Tick, applied to the Expedidores collection.
		/// </summary>
		private void timerExpedidor_Tick(object sender, EventArgs e)
		{
			try
			{
				this.timerExpedidor.Stop();
				viewServices.ShowWaitCursor();

				this.viewModel.Expedidores.Search(clientesFornecedoresSearchProperties, this.cbExpedidor.Text);
				this.cbExpedidor.IsDropDownOpen = !string.IsNullOrEmpty(this.cbExpedidor.Text);
				this.cbExpedidor.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				this.viewServices.ShowError(ex);
			}
			finally
			{
				this.viewServices.ShowDefaultCursor();
			}
		}

		private void btDestinatario_OnClick(object sender, RoutedEventArgs e)
		{
			this.btDestinatario.ContextMenu.IsOpen = true;
		}

		private void btDestinatarioIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiDestinatario();
		}

		private void btDestinatarioAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraDestinatario();
		}

		private void btDestinatarioAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AtualizaDestinatarios();
		}

		private void cbDestinatario_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.Return) return;

			this.timerDestinatario.Stop();
			this.timerDestinatario.Start();
		}

		/// <summary>
		/// Same debounced search as timerRemetente_Tick, applied to the Destinatarios collection.
		/// </summary>
		private void timerDestinatario_Tick(object sender, EventArgs e)
		{
			try
			{
				this.timerDestinatario.Stop();
				viewServices.ShowWaitCursor();

				this.viewModel.Destinatarios.Search(clientesFornecedoresSearchProperties, this.cbDestinatario.Text);
				this.cbDestinatario.IsDropDownOpen = !string.IsNullOrEmpty(this.cbDestinatario.Text);
				this.cbDestinatario.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				this.viewServices.ShowError(ex);
			}
			finally
			{
				this.viewServices.ShowDefaultCursor();
			}
		}

		private void btRecebedor_OnClick(object sender, RoutedEventArgs e)
		{
			this.btRecebedor.ContextMenu.IsOpen = true;
		}

		private void btRecebedorIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiRecebedor();
		}

		private void btRecebedorAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraRecebedor();
		}

		private void btRecebedorAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AtualizaRecebedores();
		}

		private void cbRecebedor_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.Return) return;

			this.timerRecebedor.Stop();
			this.timerRecebedor.Start();
		}

		/// <summary>
		/// Same debounced search as timerRemetente_Tick, applied to the Recebedores collection.
		/// </summary>
		private void timerRecebedor_Tick(object sender, EventArgs e)
		{
			try
			{
				this.timerRecebedor.Stop();
				viewServices.ShowWaitCursor();

				this.viewModel.Recebedores.Search(clientesFornecedoresSearchProperties, this.cbRecebedor.Text);
				this.cbRecebedor.IsDropDownOpen = !string.IsNullOrEmpty(this.cbRecebedor.Text);
				this.cbRecebedor.SelectedIndex = -1;
			}
			catch (Exception ex)
			{
				this.viewServices.ShowError(ex);
			}
			finally
			{
				this.viewServices.ShowDefaultCursor();
			}
		}

		private void textBox_OnGotFocus(object sender, RoutedEventArgs e)
		{
			var textBox = (TextBox)sender;
			// SelectAll is queued on the dispatcher instead of being called directly, so it runs
			// after the focus change completes and a mouse click cannot replace the selection with
			// a caret.
			textBox.Dispatcher.BeginInvoke(new Action(textBox.SelectAll));
		}

		private void btAdicionarComponente_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdicionaComponenteDoValor();
		}

		private void btExcluirComponente_OnClick(object sender, RoutedEventArgs e)
		{
			// The row item comes from the clicked button's DataContext. If it is not a
			// ComponenteDeValorVM, the `as` cast yields null and that null is passed on.
			var componente = ((FrameworkElement)sender).DataContext as CTeViewModel.ComponenteDeValorVM;
			viewModel.ExcluiComponenteDoValor(componente);
		}

		private void gridComponentesDoValor_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			// Editing is cancelled only for the grid's last row; with 4 items, row index 3 cannot
			// be edited.
			e.Cancel = e.Row.GetIndex() == this.gridComponentesDoValor.Items.Count - 1;
		}

		private void btCopiarValorTotalDaCarga_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.CopiaValorTotalDaCarga();
		}

		private void btAdicionarQuantidade_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdicionaQuantidadeDeCarga();
		}

		private void btExcluirQuantidade_OnClick(object sender, RoutedEventArgs e)
		{
			var quantidade = ((FrameworkElement)sender).DataContext as CTeViewModel.QuantidadeDeCargaVM;
			viewModel.ExcluiQuantidadeDeCarga(quantidade);
		}

		private void btAdicionarNFe_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdicionaNFe();
		}

		private void btExcluirNFe_OnClick(object sender, RoutedEventArgs e)
		{
			var nfe = ((FrameworkElement)sender).DataContext as CTeViewModel.NFeVM;
			viewModel.ExcluiNFe(nfe);
		}

		private void btAdicionarUnidadeDeTransporteDeNFe_OnClick(object sender, RoutedEventArgs e)
		{
			var nfe = ((FrameworkElement)sender).DataContext as CTeViewModel.NFeVM;
			viewModel.AdicionaUnidadeDeTransporteDeNFe(nfe);
		}

		private void btExcluirUnidadeDeTransporteDeNFe_OnClick(object sender, RoutedEventArgs e)
		{
			var unidadeDeTransporte = ((FrameworkElement)sender).DataContext as CTeViewModel.UnidadeDeTransporteDeNFeVM;
			viewModel.ExcluiUnidadeDeTransporteDeNFe(unidadeDeTransporte);
		}

		private void btAdicionarNF_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdicionaNF();
		}

		private void btExcluirNF_OnClick(object sender, RoutedEventArgs e)
		{
			var nf = ((FrameworkElement)sender).DataContext as CTeViewModel.NFVM;
			viewModel.ExcluiNF(nf);
		}

		private void btAdicionarUnidadeDeTransporteDeNF_OnClick(object sender, RoutedEventArgs e)
		{
			var nf = ((FrameworkElement)sender).DataContext as CTeViewModel.NFVM;
			viewModel.AdicionaUnidadeDeTransporteDeNF(nf);
		}

		private void btExcluirUnidadeDeTransporteDeNF_OnClick(object sender, RoutedEventArgs e)
		{
			var unidadeDeTransporte = ((FrameworkElement)sender).DataContext as CTeViewModel.UnidadeDeTransporteDeNFVM;
			viewModel.ExcluiUnidadeDeTransporteDeNF(unidadeDeTransporte);
		}

		private void btAdicionarDuplicata_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AdicionaDuplicata();
		}

		private void gridDuplicatas_OnBeginningEdit(object sender, DataGridBeginningEditEventArgs e)
		{
			// Same rule as the componentes grid: the last row of the duplicatas grid cannot be
			// edited.
			e.Cancel = e.Row.GetIndex() == this.gridDuplicatas.Items.Count - 1;
		}

		private void btExcluirDuplicata_OnClick(object sender, RoutedEventArgs e)
		{
			var duplicata = ((FrameworkElement)sender).DataContext as CTeViewModel.DuplicataVM;
			viewModel.ExcluiDuplicata(duplicata);
		}

		private void cbTomador_OnPreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Tab || e.Key == Key.Return) return;

			this.timerTomador.Stop();
			this.timerTomador.Start();
		}

		private void timerTomador_Tick(object sender, EventArgs e)
		{
			try
			{
				this.timerTomador.Stop();
				viewServices.ShowWaitCursor();

				this.viewModel.Tomadores.Search(clientesFornecedoresSearchProperties, this.cbTomador.Text);
				this.cbTomador.IsDropDownOpen = !string.IsNullOrEmpty(this.cbTomador.Text);
				this.cbTomador.SelectedIndex = -1;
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

		private void btTomador_OnClick(object sender, RoutedEventArgs e)
		{
			this.btTomador.ContextMenu.IsOpen = true;
		}

		private void btTomadorIncluir_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.IncluiTomador();
		}

		private void btTomadorAlterar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraTomador();
		}

		private void btTomadorAtualizar_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AtualizaTomadores();
		}

		private void btSelecionarMunicipioInicio_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.SelecionaMunicipioInicio();
		}

		private void btSelecionarMunicipioFim_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.SelecionaMunicipioFim();
		}

		private void dpDataDeEmissao_OnSelectedDateChanged(object sender, SelectionChangedEventArgs e)
		{
			var view = sender as DatePicker;
			var textBox = this.tbDataDeEmissao;

			// A cleared date (no SelectedDate) leaves the text box unchanged.
			if (!view.SelectedDate.HasValue) return;

			// The picked date is written as day/month/year, so 5 March 2024 becomes "05/03/2024".
			textBox.Text = view.SelectedDate.Value.ToString("dd/MM/yyyy");
			// The binding source is updated at once instead of waiting for the text box's own
			// update trigger.
			textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
			// The picker's own text is cleared, so the picker only supplies dates and the text box
			// holds the value.
			view.Text = "";
		}

		private void btCopiarChaveDeAcesso_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.CopiaChaveDeAcessoParaClipboard();
		}

		private void btAlterarIbsCbs_OnClick(object sender, RoutedEventArgs e)
		{
			viewModel.AlteraIbsCbs();
		}
	}
}
