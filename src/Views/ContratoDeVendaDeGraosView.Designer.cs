using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GRBase.generico;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;

namespace GarraNo.Views
{
	public class ContratoDeVendaDeGraosView : GenericFormModal, IContratoDeVendaDeGraosView, IView
	{
		private readonly ContratoDeVendaDeGraosViewModel viewModel;

		System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ComboBox cbAnosAgricolas;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Button btCancelar;
		private System.Windows.Forms.Button btSalvar;
		private System.Windows.Forms.BindingSource parametroDeClassificacaoDeGraosBindingSource;
		private System.Windows.Forms.ComboBox cbEmpresas;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox cbClientes;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox cbItensDeEstoque;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label8;
		private GRBase.components.NumericTextBox tbVolumeNegociado;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.ComboBox cbLocaisDeEntrega;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TextBox tbNumero;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.RichTextBox tbObservacoes;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ComboBox cbTipo;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private GRBase.components.NumericTextBox tbVolumeNegociadoSacas;
		private System.Windows.Forms.ComboBox cbCriterio;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.ComboBox cbResponsabilidadeFrete;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label18;
		private GRBase.components.NumericTextBox tbCustos;
		private System.Windows.Forms.Label label15;
		private GRBase.components.NumericTextBox tbPreco;
		private System.Windows.Forms.TabControl tabContratos;
		private System.Windows.Forms.TabPage tabEntregas;
		private System.Windows.Forms.TabPage tabObservacao;
		private System.Windows.Forms.DataGridView gridEntregas;
		private System.Windows.Forms.BindingSource entregaDeContratoDeVendaDeGraosBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn DataInicial;
		private System.Windows.Forms.DataGridViewTextBoxColumn DataFinal;
		private System.Windows.Forms.DataGridViewTextBoxColumn Quantidade;
		private System.Windows.Forms.TabPage tabVencimentos;
		private System.Windows.Forms.BindingSource vencimentoDeContratoDeVendaDeGraosBindingSource;
		private System.Windows.Forms.DataGridView gridVencimentos;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbNumeroDoContratoDoCliente;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cbSituacao;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.ComboBox cbUnidadeDeNegocio;
		private System.Windows.Forms.Panel panelPrincipal;
		private System.Windows.Forms.DataGridViewTextBoxColumn Data;
		private System.Windows.Forms.DataGridViewTextBoxColumn quantidadeDataGridViewTextBoxColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn valorEstimadoDataGridViewTextBoxColumn;
		private System.Windows.Forms.FlowLayoutPanel panelFuncoesEntrega;
		private System.Windows.Forms.LinkLabel lkIncluirEntrega;
		private System.Windows.Forms.LinkLabel lkAlterarEntrega;
		private System.Windows.Forms.LinkLabel lkExcluirEntrega;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.LinkLabel lkIncluirParcela;
		private System.Windows.Forms.LinkLabel lkAlterarParcela;
		private System.Windows.Forms.LinkLabel lkExcluirParcela;
		private System.Windows.Forms.ComboBox cbCorretor;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Button btDesvincularCorretor;
		private System.Windows.Forms.TabPage tabComprasVinculadas;
		private System.Windows.Forms.DataGridView gridComprasVinculadas;
		private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
		private System.Windows.Forms.LinkLabel lkVincularCompra;
		private System.Windows.Forms.LinkLabel lkDesvincularCompra;
		private System.Windows.Forms.BindingSource comprasVinculadasBindingSource;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaIdOrdem;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaDataDeElaboracao;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaNomeDoFornecedor;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaQuantidade;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaPrecoPorSaca60Kg;
		private System.Windows.Forms.DataGridViewTextBoxColumn CompraVinculadaValor;
		private GRBase.components.DateTextBox tbDataDoContrato;

		public ContratoDeVendaDeGraosView(DataTransfer.DTO.ContratoDeVendaDeGraosDTO contrato, bool modoConsulta)
		{
			InitializeComponent();
			this.viewModel = new ContratoDeVendaDeGraosViewModel(this, contrato, modoConsulta);
		}

		public override void AtribuiDataSources()
		{
			cbAnosAgricolas.DataSource              = viewModel.AnosAgricolas;
			cbEmpresas.DataSource                   = viewModel.Empresas;
			cbUnidadeDeNegocio.DataSource           = viewModel.UnidadesDeNegocio;
			cbClientes.DataSource                   = viewModel.Clientes;
			cbCorretor.DataSource                   = viewModel.Fornecedores;
			cbItensDeEstoque.DataSource             = viewModel.ItensDeEstoque;
			cbSituacao.Items.AddRange(viewModel.Situacoes);
			cbCriterio.Items.AddRange(viewModel.Criterios);
			cbLocaisDeEntrega.Items.AddRange(viewModel.LocaisDeEntrega);
			gridEntregas.DataSource                 = viewModel.Entregas;
			gridVencimentos.DataSource              = viewModel.Parcelas;
			gridComprasVinculadas.DataSource        = viewModel.ComprasVinculadas;
		}

		public override void AtribuiDataBindings()
		{
			cbTipo.DataBindings.Add(                     "SelectedItem", viewModel, "Tipo", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbAnosAgricolas.DataBindings.Add(            "SelectedValue", viewModel, "IdAnoAgricola"                          , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			tbDataDoContrato.TextBox.DataBindings.Add(   "Text"         , viewModel, "DataDoContrato"                         , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, null, "dd/MM/yyyy");
			cbSituacao.DataBindings.Add(                 "SelectedItem", viewModel, "Situacao"                                , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			tbNumero.DataBindings.Add(                   "Text"        , viewModel, "Numero"                                  , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			tbNumeroDoContratoDoCliente.DataBindings.Add("Text"        , viewModel, "NumeroDoContratoDoCliente"               , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbEmpresas.DataBindings.Add(                 "SelectedValue", viewModel, "IdEmpresa"                              , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbUnidadeDeNegocio.DataBindings.Add(         "SelectedValue", viewModel, "IdUnidadeDeNegocio"                     , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbClientes.DataBindings.Add(                 "SelectedValue", viewModel, "IdCliente"                              , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbCorretor.DataBindings.Add(                 "SelectedValue", viewModel, "IdCorretor"                             , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbItensDeEstoque.DataBindings.Add(           "SelectedValue", viewModel, "IdItemDeEstoque"                        , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbLocaisDeEntrega.DataBindings.Add(          "Text"         , viewModel, "LocalDeEntrega"                         , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			tbVolumeNegociado.DataBindings.Add(          "Text"         , viewModel, "VolumeNegociado"                        , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, 0, "#,##0");
			tbVolumeNegociadoSacas.DataBindings.Add(     "Text"         , viewModel, "VolumeNegociadoSacas"                   , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, 0, "#,##0.00");
			cbCriterio.DataBindings.Add(                 "SelectedItem" , viewModel, "Criterio"                               , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			cbResponsabilidadeFrete.DataBindings.Add(    "SelectedItem" , viewModel, "ResponsabilidadeDoFrete"                , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
			tbPreco.DataBindings.Add(                    "Text"         , viewModel, "PrecoDeVenda"                           , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, 0, "#,##0.00######");
			tbCustos.DataBindings.Add(                   "Text"         , viewModel, "Custos"                                 , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, 0, "#,##0.00");
			tbObservacoes.DataBindings.Add(              "Text"         , viewModel, "Observacoes"                            , true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);

			lkVincularCompra.DataBindings.Add("Enabled", viewModel, "IsVinculacaoDeComprasHabilitada");
			lkDesvincularCompra.DataBindings.Add("Enabled", viewModel, "IsDesvinculacaoDeComprasHabilitada");
		}

		private void calculaTotalDosVencimentos()
		{
			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela totalRow = viewModel.Parcelas.Where(v => v.IsSummary).SingleOrDefault();

			if (totalRow == null)
			{
				totalRow = new DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela();
				totalRow.IsSummary = true;
				viewModel.Parcelas.Add(totalRow);
			}

			List<DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela> selectedRows = viewModel.Parcelas.Where(v => !v.IsSummary).ToList();

			totalRow.Quantidade = selectedRows.Select(item => item.Quantidade).Sum();
			totalRow.ValorEstimado = selectedRows.Select(item => item.ValorEstimado).Sum();

			gridVencimentos.Refresh();
			Facilities.classes.DataGridFacilities.SelectRow(gridVencimentos,
				gridVencimentos.SelectedRows.Count > 0 ?
				gridVencimentos.SelectedRows[0].Index :
				0);
		}

		private void view_Load(object sender, EventArgs e)
		{
			try
			{
				if (!viewModel.IsComprasVinculadasVisivel)
				{
					tabContratos.TabPages.Remove(tabComprasVinculadas);
				}

				calculaTotalDosVencimentos();

				Cursor = System.Windows.Forms.Cursors.WaitCursor;

				AtribuiDataSources();
				AtribuiDataBindings();

				cbTipo_SelectedIndexChanged(cbTipo, null);
				cbTipo.SelectedIndexChanged += cbTipo_SelectedIndexChanged;

				if (viewModel.IsModoConsulta)
				{
					AplicaModoConsulta(this);
					btCancelar.Visible = true;
					btCancelar.Text    = "Fechar";
				}
			}
			catch (Exception ex)
			{
				showMessage(ex);
			}
			finally
			{
				Cursor = System.Windows.Forms.Cursors.Default;
			}
		}

		private void view_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.Modifiers != 0) return;

			if (e.KeyCode == System.Windows.Forms.Keys.Delete && isEditandoTexto()) return;

			if (tabContratos.SelectedTab == tabEntregas)
				switch (e.KeyCode)
				{
					case System.Windows.Forms.Keys.Insert: lkIncluirEntrega_LinkClicked(lkIncluirEntrega, null); break;
					case System.Windows.Forms.Keys.F2:     lkAlterarEntrega_LinkClicked(lkAlterarEntrega, null); break;
					case System.Windows.Forms.Keys.Delete: lkExcluirEntrega_LinkClicked(lkExcluirEntrega, null); break;
					default:                               break;
				}
			else if (tabContratos.SelectedTab == tabVencimentos)
				switch (e.KeyCode)
				{
					case System.Windows.Forms.Keys.Insert: lkIncluirParcela_LinkClicked(lkIncluirParcela, null); break;
					case System.Windows.Forms.Keys.F2:     lkAlterarParcela_LinkClicked(lkAlterarParcela, null); break;
					case System.Windows.Forms.Keys.Delete: lkExcluirParcela_LinkClicked(lkExcluirParcela, null); break;
					default:                               break;
				}
		}

		private bool isEditandoTexto()
		{
			Control ativo = ActiveControl;
			while (ativo is ContainerControl && ((ContainerControl) ativo).ActiveControl != null)
				ativo = ((ContainerControl) ativo).ActiveControl;
			return ativo is TextBoxBase || (ativo is ComboBox && ((ComboBox) ativo).DropDownStyle != ComboBoxStyle.DropDownList);
		}

		private void gridEntregas_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0)
				return;

			if (e.RowIndex == gridEntregas.RowCount - 1 && !e.CellStyle.Font.Bold)
			{
				e.CellStyle.Font = new System.Drawing.Font(gridEntregas.DefaultCellStyle.Font.Name, gridEntregas.DefaultCellStyle.Font.Size, System.Drawing.FontStyle.Bold);
				return;
			}

			e.CellStyle.Font = new System.Drawing.Font(gridEntregas.DefaultCellStyle.Font.Name, gridEntregas.DefaultCellStyle.Font.Size, System.Drawing.FontStyle.Regular);
			e.CellStyle.ForeColor = System.Drawing.Color.Black;
		}

		private void gridEntregas_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex != gridEntregas.RowCount - 1)
				return;

			System.Windows.Forms.DataGridViewColumn column = gridEntregas.Columns[e.ColumnIndex];

			if (column.DataPropertyName == "DataInicial")
			{
				e.Value = "";
				return;
			}

			if (column.DataPropertyName == "DataFinal")
			{
				e.Value = "TOTAL";
			}
		}

		private void gridVencimentos_CellPainting(object sender, System.Windows.Forms.DataGridViewCellPaintingEventArgs e)
		{
			if (e.RowIndex < 0)
				return;

			if (e.RowIndex == gridVencimentos.RowCount - 1 && !e.CellStyle.Font.Bold)
			{
				e.CellStyle.Font = new System.Drawing.Font(gridVencimentos.DefaultCellStyle.Font.Name, gridVencimentos.DefaultCellStyle.Font.Size, System.Drawing.FontStyle.Bold);
				return;
			}

			e.CellStyle.Font = new System.Drawing.Font(gridVencimentos.DefaultCellStyle.Font.Name, gridVencimentos.DefaultCellStyle.Font.Size, System.Drawing.FontStyle.Regular);
			e.CellStyle.ForeColor = System.Drawing.Color.Black;
		}

		private void gridVencimentos_CellFormatting(object sender, System.Windows.Forms.DataGridViewCellFormattingEventArgs e)
		{
			if (e.RowIndex != gridVencimentos.RowCount - 1)
				return;

			if (gridVencimentos.Columns[e.ColumnIndex].DataPropertyName == "Data")
			{
				e.Value = "TOTAL";
			}
		}

		private void btSalvar_Click(object sender, EventArgs e)
		{
			viewModel.Salva();
		}

		private void cbTipo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Preço de venda & custos
			tbPreco.Enabled = cbTipo.SelectedIndex == 1;
			viewModel.PrecoDeVenda = cbTipo.SelectedIndex == 1 ? viewModel.PrecoDeVenda : 0M;
			tbPreco.DataBindings[0].ReadValue();

			tbCustos.Enabled = cbTipo.SelectedIndex == 0;
			viewModel.Custos = cbTipo.SelectedIndex == 0 ? viewModel.Custos : 0M;
			tbCustos.DataBindings[0].ReadValue();
		}

		private void gridEntregas_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			lkAlterarEntrega_LinkClicked(lkAlterarEntrega, null);
		}

		private void gridVencimentos_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
		{
			lkAlterarParcela_LinkClicked(lkAlterarParcela, null);
		}

		/*------- Entregas */
		private void lkIncluirEntrega_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (viewModel.Contrato.Entregas.Sum(c => c.Quantidade) >= viewModel.VolumeNegociado)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega newEntrega = new DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega
			{
				DataInicial = DateTime.Today,
				DataFinal = DateTime.Today,
				Quantidade = viewModel.VolumeNegociado - viewModel.Contrato.Entregas.Sum(c => c.Quantidade),
			};

			System.Windows.Forms.Form view = new FEditaEntregaDeContratoDeVendaDeGraos(viewModel.Contrato, newEntrega);
			view.ShowDialog();

			if (view.DialogResult != System.Windows.Forms.DialogResult.OK)
				return;

			int posInsert = viewModel.Entregas.Count - 1;
			viewModel.Contrato.Entregas.Add(newEntrega);
			viewModel.Entregas.InsertNewItem(posInsert, new ContratoDeVendaDeGraosViewModel.EntregaVM(newEntrega));
			viewModel.Entregas.ResetBindings();
			religaEntregas();
			Facilities.classes.DataGridFacilities.SelectRow(gridEntregas, posInsert);
		}

		private void lkAlterarEntrega_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (gridEntregas.SelectedRows.Count == 0)
				return;

			if (gridEntregas.SelectedRows[0].Index == gridEntregas.Rows.Count - 1)
				return;

			ContratoDeVendaDeGraosViewModel.EntregaVM entregaVM = viewModel.Entregas[Facilities.classes.DataGridFacilities.SelectedIndex(gridEntregas)];

			if (entregaVM == null)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega entregaEdit = entregaVM.Entrega.Clona();
			System.Windows.Forms.Form view = new FEditaEntregaDeContratoDeVendaDeGraos(viewModel.Contrato, entregaEdit);
			view.ShowDialog();

			if (view.DialogResult != System.Windows.Forms.DialogResult.OK)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Entrega.Copia(entregaEdit, entregaVM.Entrega);
			viewModel.Entregas.ResetBindings();
		}

		private void lkExcluirEntrega_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (gridEntregas.SelectedRows.Count == 0)
				return;

			int selectedIndex = Facilities.classes.DataGridFacilities.SelectedIndex(gridEntregas);

			if (selectedIndex == gridEntregas.Rows.Count - 1)
				return;

			ContratoDeVendaDeGraosViewModel.EntregaVM entregaVM = viewModel.Entregas[selectedIndex];

			if (entregaVM == null)
				return;

			viewModel.Contrato.Entregas.Remove(entregaVM.Entrega);
			viewModel.Entregas.Remove(entregaVM);
			viewModel.Entregas.ResetBindings();
			religaEntregas();
		}

		/// <summary>
		/// Under Mono the grid's columns take the properties of the list's first row, by position:
		/// a new contract's only row is the summary, whose properties come in another order, so
		/// the first delivery was shown in the wrong columns. The grid is bound again when the
		/// first row may have changed (a delivery included or deleted).
		/// </summary>
		private void religaEntregas()
		{
			gridEntregas.DataSource = null;
			gridEntregas.DataSource = viewModel.Entregas;
		}

		/*------- Vencimentos */
		private void lkIncluirParcela_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (viewModel.Parcelas.Where(c => !c.IsSummary).Sum(c => c.Quantidade) >= viewModel.VolumeNegociado)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela newParcela = new DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela();
			
			newParcela.Data = DateTime.Today;
			newParcela.Quantidade = viewModel.VolumeNegociado - viewModel.Parcelas.Where(c => !c.IsSummary).Sum(c => c.Quantidade);
			newParcela.ValorEstimado = viewModel.Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar ? 
				0 : 
				viewModel.PrecoDeVenda / 60 * newParcela.Quantidade;

			System.Windows.Forms.Form view = new ParcelaDeContratoDeVendaDeGraosView(viewModel.Contrato, newParcela);
			view.ShowDialog();

			if (view.DialogResult != System.Windows.Forms.DialogResult.OK)
				return;

			int posInsert = viewModel.Parcelas.Count - 1;
			viewModel.Parcelas.Insert(viewModel.Parcelas.Count - 1, newParcela);
			calculaTotalDosVencimentos();

			gridVencimentos.DataSource = null;
			gridVencimentos.DataSource = viewModel.Parcelas;

			gridVencimentos.Refresh();
			gridVencimentos.Focus();

			Facilities.classes.DataGridFacilities.SelectRow(gridVencimentos, posInsert);
		}

		private void lkAlterarParcela_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (gridVencimentos.SelectedRows.Count == 0)
				return;

			if (gridVencimentos.SelectedRows[0].Index == gridVencimentos.Rows.Count - 1)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela oldParcela = (DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela) gridVencimentos.SelectedRows[0].DataBoundItem;

			if (oldParcela == null)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela editParcela = oldParcela.Clona();
			System.Windows.Forms.Form view = new ParcelaDeContratoDeVendaDeGraosView(viewModel.Contrato, editParcela);
			view.ShowDialog();

			if (view.DialogResult != System.Windows.Forms.DialogResult.OK)
				return;

			int posInsert = viewModel.Parcelas.IndexOf(oldParcela);

			viewModel.Parcelas[posInsert] = editParcela;
			calculaTotalDosVencimentos();

			gridVencimentos.DataSource = null;
			gridVencimentos.DataSource = viewModel.Parcelas;

			gridVencimentos.Refresh();
			gridVencimentos.Focus();

			Facilities.classes.DataGridFacilities.SelectRow(gridVencimentos, posInsert);
		}

		private void lkExcluirParcela_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			if (gridVencimentos.SelectedRows.Count == 0)
				return;

			int selectedIndex = gridVencimentos.SelectedRows[0].Index;

			if (selectedIndex == gridVencimentos.Rows.Count - 1)
				return;

			DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela oldParcela = (DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela) gridVencimentos.SelectedRows[0].DataBoundItem;

			if (oldParcela == null)
				return;

			gridVencimentos.DataSource = null;
			viewModel.Parcelas.Remove(oldParcela);
			calculaTotalDosVencimentos();

			gridVencimentos.DataSource = viewModel.Parcelas;

			gridVencimentos.Refresh();
			gridVencimentos.Focus();

			Facilities.classes.DataGridFacilities.SelectRow(gridVencimentos, selectedIndex);
		}

		private void btDesvincularCorretor_Click(object sender, EventArgs e)
		{
			viewModel.IdCorretor = 0;
		}

		private void lkVincularOrdemDeCompra_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				showWaitCursor();

				DataTransfer.DTO.ComprasAVincularAContratosDeVendasDTO comprasAVincular = WebserviceClients.Services.Vendas.ListaComprasAVincularAContratosDeVenda(Facilities.classes.Login.SessionId, viewModel.IdItemDeEstoque);

				if (!comprasAVincular.Itens.Any())
				{
					throw new Exception($"Nenhuma compra de {viewModel.Contrato.NomeDoItemDeEstoque} a vincular foi encontrada!");
				}

				SelecaoDeComprasAVincularAContratosDeVendaView view = new SelecaoDeComprasAVincularAContratosDeVendaView(comprasAVincular);

				new System.Windows.Interop.WindowInteropHelper(view).Owner = Handle;
				view.ShowDialog();

				if (!view.DialogResult.GetValueOrDefault())
				{
					return;
				}

				viewModel.Contrato.ComprasVinculadas = viewModel.Contrato.ComprasVinculadas ?? new List<DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada>();
				
				foreach (DataTransfer.DTO.ComprasAVincularAContratosDeVendasDTO.Item compraVinculada in view.ComprasSelecionadas)
				{
					DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada newCompraVinculada = new DataTransfer.DTO.ContratoDeVendaDeGraosDTO.CompraVinculada
					{
						DataDeElaboracao  = compraVinculada.DataDeElaboracao,
						IdContrato        = viewModel.Contrato.Id,
						IdFornecedor      = compraVinculada.IdFornecedor,
						IdItemDeOrdem     = compraVinculada.IdItemDeOrdem,
						IdOrdem           = compraVinculada.IdOrdem,
						NomeDoFornecedor  = compraVinculada.NomeDoFornecedor,
						Quantidade        = compraVinculada.Quantidade,
						Valor             = compraVinculada.Valor
					};

					viewModel.Contrato.ComprasVinculadas.Add(newCompraVinculada);
					viewModel.ComprasVinculadas.InsertNewItem(viewModel.ComprasVinculadas.Count - 1, new ContratoDeVendaDeGraosViewModel.CompraVinculadaVM(newCompraVinculada));
				}

				gridComprasVinculadas.Refresh();
			}
			catch (Exception ex)
			{
				showMessage(ex);
			}
			finally
			{
				showDefaultCursor();
			}
		}

		private void lkDesvincularOrdemDeCompra_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				int selectedIndex = Facilities.classes.DataGridFacilities.SelectedIndex(gridComprasVinculadas);

				if (selectedIndex == gridComprasVinculadas.Rows.Count - 1)
				{
					return;
				}

				ContratoDeVendaDeGraosViewModel.CompraVinculadaVM compraVinculadaVM = viewModel.ComprasVinculadas[selectedIndex];

				if (compraVinculadaVM == null)
				{
					return;
				}

				viewModel.Contrato.ComprasVinculadas.Remove(compraVinculadaVM.CompraVinculada);
				viewModel.ComprasVinculadas.RemoveItem(compraVinculadaVM);
				viewModel.ComprasVinculadas.ResetBindings();
			}
			catch (ArgumentOutOfRangeException)
			{
				// NOOP: A linha em questao poderia estar zerada e ai o selecionado temporariamente do Winform é -1.
			}
			catch (Exception ex)
			{
				showMessage(ex);
			}
			finally
			{
				showDefaultCursor();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.btDesvincularCorretor = new System.Windows.Forms.Button();
			this.btSalvar = new System.Windows.Forms.Button();
			this.label10 = new System.Windows.Forms.Label();
			this.cbUnidadeDeNegocio = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cbSituacao = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.tbNumeroDoContratoDoCliente = new System.Windows.Forms.TextBox();
			this.tabContratos = new System.Windows.Forms.TabControl();
			this.tabEntregas = new System.Windows.Forms.TabPage();
			this.panelFuncoesEntrega = new System.Windows.Forms.FlowLayoutPanel();
			this.lkIncluirEntrega = new System.Windows.Forms.LinkLabel();
			this.lkAlterarEntrega = new System.Windows.Forms.LinkLabel();
			this.lkExcluirEntrega = new System.Windows.Forms.LinkLabel();
			this.gridEntregas = new System.Windows.Forms.DataGridView();
			this.DataInicial = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.DataFinal = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Quantidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.entregaDeContratoDeVendaDeGraosBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tabVencimentos = new System.Windows.Forms.TabPage();
			this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
			this.lkIncluirParcela = new System.Windows.Forms.LinkLabel();
			this.lkAlterarParcela = new System.Windows.Forms.LinkLabel();
			this.lkExcluirParcela = new System.Windows.Forms.LinkLabel();
			this.gridVencimentos = new System.Windows.Forms.DataGridView();
			this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.quantidadeDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.valorEstimadoDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.vencimentoDeContratoDeVendaDeGraosBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.tabObservacao = new System.Windows.Forms.TabPage();
			this.tbObservacoes = new System.Windows.Forms.RichTextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.tabComprasVinculadas = new System.Windows.Forms.TabPage();
			this.gridComprasVinculadas = new System.Windows.Forms.DataGridView();
			this.CompraVinculadaIdOrdem = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompraVinculadaDataDeElaboracao = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompraVinculadaNomeDoFornecedor = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompraVinculadaQuantidade = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompraVinculadaPrecoPorSaca60Kg = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.CompraVinculadaValor = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.comprasVinculadasBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
			this.lkVincularCompra = new System.Windows.Forms.LinkLabel();
			this.lkDesvincularCompra = new System.Windows.Forms.LinkLabel();
			this.label18 = new System.Windows.Forms.Label();
			this.tbCustos = new GRBase.components.NumericTextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tbPreco = new GRBase.components.NumericTextBox();
			this.cbResponsabilidadeFrete = new System.Windows.Forms.ComboBox();
			this.label14 = new System.Windows.Forms.Label();
			this.cbCriterio = new System.Windows.Forms.ComboBox();
			this.label13 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.tbVolumeNegociadoSacas = new GRBase.components.NumericTextBox();
			this.cbTipo = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.cbLocaisDeEntrega = new System.Windows.Forms.ComboBox();
			this.tbNumero = new System.Windows.Forms.TextBox();
			this.label17 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.cbAnosAgricolas = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.cbItensDeEstoque = new System.Windows.Forms.ComboBox();
			this.tbVolumeNegociado = new GRBase.components.NumericTextBox();
			this.cbEmpresas = new System.Windows.Forms.ComboBox();
			this.cbClientes = new System.Windows.Forms.ComboBox();
			this.btCancelar = new System.Windows.Forms.Button();
			this.parametroDeClassificacaoDeGraosBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.panelPrincipal = new System.Windows.Forms.Panel();
			this.tbDataDoContrato = new GRBase.components.DateTextBox();
			this.cbCorretor = new System.Windows.Forms.ComboBox();
			this.label19 = new System.Windows.Forms.Label();
			this.tabContratos.SuspendLayout();
			this.tabEntregas.SuspendLayout();
			this.panelFuncoesEntrega.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEntregas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.entregaDeContratoDeVendaDeGraosBindingSource)).BeginInit();
			this.tabVencimentos.SuspendLayout();
			this.flowLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridVencimentos)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.vencimentoDeContratoDeVendaDeGraosBindingSource)).BeginInit();
			this.tabObservacao.SuspendLayout();
			this.tabComprasVinculadas.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridComprasVinculadas)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.comprasVinculadasBindingSource)).BeginInit();
			this.flowLayoutPanel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.parametroDeClassificacaoDeGraosBindingSource)).BeginInit();
			this.panelPrincipal.SuspendLayout();
			this.SuspendLayout();
			// 
			// btDesvincularCorretor
			// 
			this.btDesvincularCorretor.Image = global::GarraNo.Properties.Resources.ic_clear_black_18dp_1x;
			this.btDesvincularCorretor.Location = new System.Drawing.Point(601, 214);
			this.btDesvincularCorretor.Margin = new System.Windows.Forms.Padding(1);
			this.btDesvincularCorretor.Name = "btDesvincularCorretor";
			this.btDesvincularCorretor.Size = new System.Drawing.Size(21, 21);
			this.btDesvincularCorretor.TabIndex = 37;
			this.btDesvincularCorretor.TabStop = false;
			this.toolTip.SetToolTip(this.btDesvincularCorretor, "Desvincular corretor");
			this.btDesvincularCorretor.UseVisualStyleBackColor = true;
			this.btDesvincularCorretor.Click += new System.EventHandler(this.btDesvincularCorretor_Click);
			// 
			// btSalvar
			// 
			this.btSalvar.Location = new System.Drawing.Point(506, 615);
			this.btSalvar.Name = "btSalvar";
			this.btSalvar.Size = new System.Drawing.Size(75, 23);
			this.btSalvar.TabIndex = 1;
			this.btSalvar.Text = "&Salvar";
			this.btSalvar.UseVisualStyleBackColor = true;
			this.btSalvar.Click += new System.EventHandler(this.btSalvar_Click);
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.ForeColor = System.Drawing.Color.Black;
			this.label10.Location = new System.Drawing.Point(47, 164);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(114, 13);
			this.label10.TabIndex = 14;
			this.label10.Text = "Unidade de negócio: *";
			// 
			// cbUnidadeDeNegocio
			// 
			this.cbUnidadeDeNegocio.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbUnidadeDeNegocio.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbUnidadeDeNegocio.DisplayMember = "Nome";
			this.cbUnidadeDeNegocio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbUnidadeDeNegocio.FormattingEnabled = true;
			this.cbUnidadeDeNegocio.Location = new System.Drawing.Point(167, 160);
			this.cbUnidadeDeNegocio.Name = "cbUnidadeDeNegocio";
			this.cbUnidadeDeNegocio.Size = new System.Drawing.Size(454, 21);
			this.cbUnidadeDeNegocio.TabIndex = 15;
			this.cbUnidadeDeNegocio.ValueMember = "Id";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.ForeColor = System.Drawing.Color.Black;
			this.label7.Location = new System.Drawing.Point(407, 81);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(61, 13);
			this.label7.TabIndex = 6;
			this.label7.Text = "Situação: *";
			// 
			// cbSituacao
			// 
			this.cbSituacao.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbSituacao.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbSituacao.DisplayMember = "Caption";
			this.cbSituacao.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbSituacao.FormattingEnabled = true;
			this.cbSituacao.Location = new System.Drawing.Point(474, 77);
			this.cbSituacao.Name = "cbSituacao";
			this.cbSituacao.Size = new System.Drawing.Size(145, 21);
			this.cbSituacao.TabIndex = 7;
			this.cbSituacao.ValueMember = "Id";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.ForeColor = System.Drawing.Color.Black;
			this.label2.Location = new System.Drawing.Point(312, 109);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(156, 13);
			this.label2.TabIndex = 10;
			this.label2.Text = "Número do contrato do cliente:";
			// 
			// tbNumeroDoContratoDoCliente
			// 
			this.tbNumeroDoContratoDoCliente.Location = new System.Drawing.Point(474, 104);
			this.tbNumeroDoContratoDoCliente.MaxLength = 20;
			this.tbNumeroDoContratoDoCliente.Multiline = true;
			this.tbNumeroDoContratoDoCliente.Name = "tbNumeroDoContratoDoCliente";
			this.tbNumeroDoContratoDoCliente.Size = new System.Drawing.Size(147, 23);
			this.tbNumeroDoContratoDoCliente.TabIndex = 11;
			this.tbNumeroDoContratoDoCliente.WordWrap = false;
			// 
			// tabContratos
			// 
			this.tabContratos.Controls.Add(this.tabEntregas);
			this.tabContratos.Controls.Add(this.tabVencimentos);
			this.tabContratos.Controls.Add(this.tabObservacao);
			this.tabContratos.Controls.Add(this.tabComprasVinculadas);
			this.tabContratos.Location = new System.Drawing.Point(19, 435);
			this.tabContratos.Name = "tabContratos";
			this.tabContratos.SelectedIndex = 0;
			this.tabContratos.Size = new System.Drawing.Size(603, 147);
			this.tabContratos.TabIndex = 36;
			// 
			// tabEntregas
			// 
			this.tabEntregas.Controls.Add(this.panelFuncoesEntrega);
			this.tabEntregas.Controls.Add(this.gridEntregas);
			this.tabEntregas.Location = new System.Drawing.Point(4, 22);
			this.tabEntregas.Name = "tabEntregas";
			this.tabEntregas.Padding = new System.Windows.Forms.Padding(3);
			this.tabEntregas.Size = new System.Drawing.Size(595, 121);
			this.tabEntregas.TabIndex = 0;
			this.tabEntregas.Text = "Entregas";
			this.tabEntregas.UseVisualStyleBackColor = true;
			// 
			// panelFuncoesEntrega
			// 
			this.panelFuncoesEntrega.AutoSize = true;
			this.panelFuncoesEntrega.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panelFuncoesEntrega.Controls.Add(this.lkIncluirEntrega);
			this.panelFuncoesEntrega.Controls.Add(this.lkAlterarEntrega);
			this.panelFuncoesEntrega.Controls.Add(this.lkExcluirEntrega);
			this.panelFuncoesEntrega.Location = new System.Drawing.Point(466, 6);
			this.panelFuncoesEntrega.Margin = new System.Windows.Forms.Padding(0);
			this.panelFuncoesEntrega.Name = "panelFuncoesEntrega";
			this.panelFuncoesEntrega.Size = new System.Drawing.Size(126, 13);
			this.panelFuncoesEntrega.TabIndex = 0;
			// 
			// lkIncluirEntrega
			// 
			this.lkIncluirEntrega.AutoSize = true;
			this.lkIncluirEntrega.Location = new System.Drawing.Point(4, 0);
			this.lkIncluirEntrega.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkIncluirEntrega.Name = "lkIncluirEntrega";
			this.lkIncluirEntrega.Size = new System.Drawing.Size(36, 13);
			this.lkIncluirEntrega.TabIndex = 0;
			this.lkIncluirEntrega.TabStop = true;
			this.lkIncluirEntrega.Text = "Incluir";
			this.lkIncluirEntrega.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkIncluirEntrega_LinkClicked);
			// 
			// lkAlterarEntrega
			// 
			this.lkAlterarEntrega.AutoSize = true;
			this.lkAlterarEntrega.Location = new System.Drawing.Point(44, 0);
			this.lkAlterarEntrega.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkAlterarEntrega.Name = "lkAlterarEntrega";
			this.lkAlterarEntrega.Size = new System.Drawing.Size(40, 13);
			this.lkAlterarEntrega.TabIndex = 1;
			this.lkAlterarEntrega.TabStop = true;
			this.lkAlterarEntrega.Text = "Alterar";
			this.lkAlterarEntrega.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkAlterarEntrega_LinkClicked);
			// 
			// lkExcluirEntrega
			// 
			this.lkExcluirEntrega.AutoSize = true;
			this.lkExcluirEntrega.Location = new System.Drawing.Point(88, 0);
			this.lkExcluirEntrega.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkExcluirEntrega.Name = "lkExcluirEntrega";
			this.lkExcluirEntrega.Size = new System.Drawing.Size(38, 13);
			this.lkExcluirEntrega.TabIndex = 2;
			this.lkExcluirEntrega.TabStop = true;
			this.lkExcluirEntrega.Text = "Excluir";
			this.lkExcluirEntrega.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkExcluirEntrega_LinkClicked);
			// 
			// gridEntregas
			// 
			this.gridEntregas.AllowUserToAddRows = false;
			this.gridEntregas.AllowUserToDeleteRows = false;
			this.gridEntregas.AllowUserToResizeColumns = false;
			this.gridEntregas.AllowUserToResizeRows = false;
			this.gridEntregas.AutoGenerateColumns = false;
			this.gridEntregas.BackgroundColor = System.Drawing.Color.White;
			this.gridEntregas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridEntregas.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.gridEntregas.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridEntregas.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.gridEntregas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gridEntregas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataInicial,
            this.DataFinal,
            this.Quantidade});
			this.gridEntregas.DataSource = this.entregaDeContratoDeVendaDeGraosBindingSource;
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridEntregas.DefaultCellStyle = dataGridViewCellStyle2;
			this.gridEntregas.GridColor = System.Drawing.SystemColors.ControlLight;
			this.gridEntregas.Location = new System.Drawing.Point(3, 23);
			this.gridEntregas.Margin = new System.Windows.Forms.Padding(0);
			this.gridEntregas.MultiSelect = false;
			this.gridEntregas.Name = "gridEntregas";
			this.gridEntregas.ReadOnly = true;
			this.gridEntregas.RowHeadersVisible = false;
			this.gridEntregas.RowHeadersWidth = 16;
			this.gridEntregas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridEntregas.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridEntregas.RowTemplate.Height = 18;
			this.gridEntregas.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.gridEntregas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridEntregas.ShowCellToolTips = false;
			this.gridEntregas.ShowEditingIcon = false;
			this.gridEntregas.Size = new System.Drawing.Size(589, 97);
			this.gridEntregas.TabIndex = 1;
			this.gridEntregas.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridEntregas_CellDoubleClick);
			this.gridEntregas.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridEntregas_CellFormatting);
			this.gridEntregas.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gridEntregas_CellPainting);
			// 
			// DataInicial
			// 
			this.DataInicial.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.DataInicial.DataPropertyName = "DataInicial";
			dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle3.Format = "dd/MM/yyyy";
			this.DataInicial.DefaultCellStyle = dataGridViewCellStyle3;
			this.DataInicial.HeaderText = "Data inicial";
			this.DataInicial.MinimumWidth = 150;
			this.DataInicial.Name = "DataInicial";
			this.DataInicial.ReadOnly = true;
			this.DataInicial.Width = 150;
			// 
			// DataFinal
			// 
			this.DataFinal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
			this.DataFinal.DataPropertyName = "DataFinal";
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle4.Format = "dd/MM/yyyy";
			this.DataFinal.DefaultCellStyle = dataGridViewCellStyle4;
			this.DataFinal.HeaderText = "Data final";
			this.DataFinal.MinimumWidth = 150;
			this.DataFinal.Name = "DataFinal";
			this.DataFinal.ReadOnly = true;
			this.DataFinal.Width = 150;
			// 
			// Quantidade
			// 
			this.Quantidade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.Quantidade.DataPropertyName = "Quantidade";
			dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle5.Format = "N0";
			dataGridViewCellStyle5.NullValue = null;
			this.Quantidade.DefaultCellStyle = dataGridViewCellStyle5;
			this.Quantidade.HeaderText = "Quantidade (Kg)";
			this.Quantidade.MinimumWidth = 200;
			this.Quantidade.Name = "Quantidade";
			this.Quantidade.ReadOnly = true;
			// 
			// entregaDeContratoDeVendaDeGraosBindingSource
			// 
			this.entregaDeContratoDeVendaDeGraosBindingSource.DataSource = typeof(GarraNo.ViewModels.ContratoDeVendaDeGraosViewModel.EntregaVM);
			// 
			// tabVencimentos
			// 
			this.tabVencimentos.Controls.Add(this.flowLayoutPanel1);
			this.tabVencimentos.Controls.Add(this.gridVencimentos);
			this.tabVencimentos.Location = new System.Drawing.Point(4, 22);
			this.tabVencimentos.Name = "tabVencimentos";
			this.tabVencimentos.Padding = new System.Windows.Forms.Padding(3);
			this.tabVencimentos.Size = new System.Drawing.Size(595, 121);
			this.tabVencimentos.TabIndex = 2;
			this.tabVencimentos.Text = "Vencimentos";
			this.tabVencimentos.UseVisualStyleBackColor = true;
			// 
			// flowLayoutPanel1
			// 
			this.flowLayoutPanel1.AutoSize = true;
			this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel1.Controls.Add(this.lkIncluirParcela);
			this.flowLayoutPanel1.Controls.Add(this.lkAlterarParcela);
			this.flowLayoutPanel1.Controls.Add(this.lkExcluirParcela);
			this.flowLayoutPanel1.Location = new System.Drawing.Point(466, 6);
			this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel1.Name = "flowLayoutPanel1";
			this.flowLayoutPanel1.Size = new System.Drawing.Size(126, 13);
			this.flowLayoutPanel1.TabIndex = 35;
			// 
			// lkIncluirParcela
			// 
			this.lkIncluirParcela.AutoSize = true;
			this.lkIncluirParcela.Location = new System.Drawing.Point(4, 0);
			this.lkIncluirParcela.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkIncluirParcela.Name = "lkIncluirParcela";
			this.lkIncluirParcela.Size = new System.Drawing.Size(36, 13);
			this.lkIncluirParcela.TabIndex = 33;
			this.lkIncluirParcela.TabStop = true;
			this.lkIncluirParcela.Text = "Incluir";
			this.lkIncluirParcela.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkIncluirParcela_LinkClicked);
			// 
			// lkAlterarParcela
			// 
			this.lkAlterarParcela.AutoSize = true;
			this.lkAlterarParcela.Location = new System.Drawing.Point(44, 0);
			this.lkAlterarParcela.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkAlterarParcela.Name = "lkAlterarParcela";
			this.lkAlterarParcela.Size = new System.Drawing.Size(40, 13);
			this.lkAlterarParcela.TabIndex = 34;
			this.lkAlterarParcela.TabStop = true;
			this.lkAlterarParcela.Text = "Alterar";
			this.lkAlterarParcela.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkAlterarParcela_LinkClicked);
			// 
			// lkExcluirParcela
			// 
			this.lkExcluirParcela.AutoSize = true;
			this.lkExcluirParcela.Location = new System.Drawing.Point(88, 0);
			this.lkExcluirParcela.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkExcluirParcela.Name = "lkExcluirParcela";
			this.lkExcluirParcela.Size = new System.Drawing.Size(38, 13);
			this.lkExcluirParcela.TabIndex = 35;
			this.lkExcluirParcela.TabStop = true;
			this.lkExcluirParcela.Text = "Excluir";
			this.lkExcluirParcela.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkExcluirParcela_LinkClicked);
			// 
			// gridVencimentos
			// 
			this.gridVencimentos.AllowUserToAddRows = false;
			this.gridVencimentos.AllowUserToDeleteRows = false;
			this.gridVencimentos.AllowUserToResizeColumns = false;
			this.gridVencimentos.AllowUserToResizeRows = false;
			this.gridVencimentos.AutoGenerateColumns = false;
			this.gridVencimentos.BackgroundColor = System.Drawing.Color.White;
			this.gridVencimentos.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridVencimentos.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.gridVencimentos.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle6.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridVencimentos.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
			this.gridVencimentos.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gridVencimentos.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Data,
            this.quantidadeDataGridViewTextBoxColumn,
            this.valorEstimadoDataGridViewTextBoxColumn});
			this.gridVencimentos.DataSource = this.vencimentoDeContratoDeVendaDeGraosBindingSource;
			dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle7.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
			dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridVencimentos.DefaultCellStyle = dataGridViewCellStyle7;
			this.gridVencimentos.GridColor = System.Drawing.SystemColors.ControlLight;
			this.gridVencimentos.Location = new System.Drawing.Point(3, 23);
			this.gridVencimentos.Margin = new System.Windows.Forms.Padding(0);
			this.gridVencimentos.MultiSelect = false;
			this.gridVencimentos.Name = "gridVencimentos";
			this.gridVencimentos.ReadOnly = true;
			this.gridVencimentos.RowHeadersVisible = false;
			this.gridVencimentos.RowHeadersWidth = 16;
			this.gridVencimentos.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridVencimentos.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridVencimentos.RowTemplate.Height = 18;
			this.gridVencimentos.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.gridVencimentos.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridVencimentos.ShowCellToolTips = false;
			this.gridVencimentos.ShowEditingIcon = false;
			this.gridVencimentos.Size = new System.Drawing.Size(589, 97);
			this.gridVencimentos.TabIndex = 14;
			this.gridVencimentos.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridVencimentos_CellDoubleClick);
			this.gridVencimentos.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.gridVencimentos_CellFormatting);
			this.gridVencimentos.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.gridVencimentos_CellPainting);
			// 
			// Data
			// 
			this.Data.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.Data.DataPropertyName = "Data";
			dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle8.Format = "dd/MM/yyyy";
			this.Data.DefaultCellStyle = dataGridViewCellStyle8;
			this.Data.HeaderText = "Data";
			this.Data.MinimumWidth = 100;
			this.Data.Name = "Data";
			this.Data.ReadOnly = true;
			// 
			// quantidadeDataGridViewTextBoxColumn
			// 
			this.quantidadeDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.quantidadeDataGridViewTextBoxColumn.DataPropertyName = "Quantidade";
			dataGridViewCellStyle11.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle11.Format = "N0";
			dataGridViewCellStyle11.NullValue = null;
			this.quantidadeDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle11;
			this.quantidadeDataGridViewTextBoxColumn.HeaderText = "Quantidade (Kg)";
			this.quantidadeDataGridViewTextBoxColumn.MinimumWidth = 150;
			this.quantidadeDataGridViewTextBoxColumn.Name = "quantidadeDataGridViewTextBoxColumn";
			this.quantidadeDataGridViewTextBoxColumn.ReadOnly = true;
			this.quantidadeDataGridViewTextBoxColumn.Width = 150;
			// 
			// valorEstimadoDataGridViewTextBoxColumn
			// 
			this.valorEstimadoDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.valorEstimadoDataGridViewTextBoxColumn.DataPropertyName = "ValorEstimado";
			dataGridViewCellStyle12.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle12.Format = "N2";
			dataGridViewCellStyle12.NullValue = null;
			this.valorEstimadoDataGridViewTextBoxColumn.DefaultCellStyle = dataGridViewCellStyle12;
			this.valorEstimadoDataGridViewTextBoxColumn.HeaderText = "Valor (R$)";
			this.valorEstimadoDataGridViewTextBoxColumn.Name = "valorEstimadoDataGridViewTextBoxColumn";
			this.valorEstimadoDataGridViewTextBoxColumn.ReadOnly = true;
			// 
			// vencimentoDeContratoDeVendaDeGraosBindingSource
			// 
			this.vencimentoDeContratoDeVendaDeGraosBindingSource.DataSource = typeof(DataTransfer.DTO.ContratoDeVendaDeGraosDTO.Parcela);
			// 
			// tabObservacao
			// 
			this.tabObservacao.Controls.Add(this.tbObservacoes);
			this.tabObservacao.Controls.Add(this.label9);
			this.tabObservacao.Location = new System.Drawing.Point(4, 22);
			this.tabObservacao.Name = "tabObservacao";
			this.tabObservacao.Padding = new System.Windows.Forms.Padding(3);
			this.tabObservacao.Size = new System.Drawing.Size(595, 121);
			this.tabObservacao.TabIndex = 1;
			this.tabObservacao.Text = "Observações";
			this.tabObservacao.UseVisualStyleBackColor = true;
			// 
			// tbObservacoes
			// 
			this.tbObservacoes.AcceptsTab = true;
			this.tbObservacoes.BackColor = System.Drawing.Color.White;
			this.tbObservacoes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbObservacoes.Dock = System.Windows.Forms.DockStyle.Top;
			this.tbObservacoes.Location = new System.Drawing.Point(3, 3);
			this.tbObservacoes.MaxLength = 1000;
			this.tbObservacoes.Name = "tbObservacoes";
			this.tbObservacoes.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.tbObservacoes.Size = new System.Drawing.Size(589, 95);
			this.tbObservacoes.TabIndex = 33;
			this.tbObservacoes.Text = "";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Font = new System.Drawing.Font("Tahoma", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label9.ForeColor = System.Drawing.Color.Gray;
			this.label9.Location = new System.Drawing.Point(3, 103);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(325, 11);
			this.label9.TabIndex = 34;
			this.label9.Text = "Tamanho máximo: 1.000 caracteres. Para quebra de linha utilize Ctrl + Enter.";
			// 
			// tabComprasVinculadas
			// 
			this.tabComprasVinculadas.Controls.Add(this.gridComprasVinculadas);
			this.tabComprasVinculadas.Controls.Add(this.flowLayoutPanel2);
			this.tabComprasVinculadas.Location = new System.Drawing.Point(4, 22);
			this.tabComprasVinculadas.Name = "tabComprasVinculadas";
			this.tabComprasVinculadas.Padding = new System.Windows.Forms.Padding(3);
			this.tabComprasVinculadas.Size = new System.Drawing.Size(595, 121);
			this.tabComprasVinculadas.TabIndex = 3;
			this.tabComprasVinculadas.Text = "Compras Vinculadas";
			this.tabComprasVinculadas.UseVisualStyleBackColor = true;
			// 
			// gridComprasVinculadas
			// 
			this.gridComprasVinculadas.AllowUserToAddRows = false;
			this.gridComprasVinculadas.AllowUserToDeleteRows = false;
			this.gridComprasVinculadas.AllowUserToResizeColumns = false;
			this.gridComprasVinculadas.AllowUserToResizeRows = false;
			this.gridComprasVinculadas.AutoGenerateColumns = false;
			this.gridComprasVinculadas.BackgroundColor = System.Drawing.Color.White;
			this.gridComprasVinculadas.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.gridComprasVinculadas.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleVertical;
			this.gridComprasVinculadas.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			dataGridViewCellStyle13.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle13.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle13.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle13.ForeColor = System.Drawing.SystemColors.WindowText;
			dataGridViewCellStyle13.SelectionBackColor = System.Drawing.SystemColors.Highlight;
			dataGridViewCellStyle13.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle13.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridComprasVinculadas.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle13;
			this.gridComprasVinculadas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.gridComprasVinculadas.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CompraVinculadaIdOrdem,
            this.CompraVinculadaDataDeElaboracao,
            this.CompraVinculadaNomeDoFornecedor,
            this.CompraVinculadaQuantidade,
            this.CompraVinculadaPrecoPorSaca60Kg,
            this.CompraVinculadaValor});
			this.gridComprasVinculadas.DataSource = this.comprasVinculadasBindingSource;
			dataGridViewCellStyle14.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle14.BackColor = System.Drawing.SystemColors.Window;
			dataGridViewCellStyle14.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle14.ForeColor = System.Drawing.SystemColors.ControlText;
			dataGridViewCellStyle14.SelectionBackColor = System.Drawing.SystemColors.MenuHighlight;
			dataGridViewCellStyle14.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
			dataGridViewCellStyle14.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.gridComprasVinculadas.DefaultCellStyle = dataGridViewCellStyle14;
			this.gridComprasVinculadas.GridColor = System.Drawing.SystemColors.ControlLight;
			this.gridComprasVinculadas.Location = new System.Drawing.Point(3, 21);
			this.gridComprasVinculadas.Margin = new System.Windows.Forms.Padding(0);
			this.gridComprasVinculadas.MultiSelect = false;
			this.gridComprasVinculadas.Name = "gridComprasVinculadas";
			this.gridComprasVinculadas.ReadOnly = true;
			this.gridComprasVinculadas.RowHeadersVisible = false;
			this.gridComprasVinculadas.RowHeadersWidth = 16;
			this.gridComprasVinculadas.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.gridComprasVinculadas.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
			this.gridComprasVinculadas.RowTemplate.Height = 18;
			this.gridComprasVinculadas.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
			this.gridComprasVinculadas.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.gridComprasVinculadas.ShowCellToolTips = false;
			this.gridComprasVinculadas.ShowEditingIcon = false;
			this.gridComprasVinculadas.Size = new System.Drawing.Size(589, 97);
			this.gridComprasVinculadas.TabIndex = 37;
			// 
			// CompraVinculadaIdOrdem
			// 
			this.CompraVinculadaIdOrdem.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CompraVinculadaIdOrdem.DataPropertyName = "IdOrdem";
			dataGridViewCellStyle15.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle15.Format = "#";
			this.CompraVinculadaIdOrdem.DefaultCellStyle = dataGridViewCellStyle15;
			this.CompraVinculadaIdOrdem.HeaderText = "Ordem";
			this.CompraVinculadaIdOrdem.Name = "CompraVinculadaIdOrdem";
			this.CompraVinculadaIdOrdem.ReadOnly = true;
			this.CompraVinculadaIdOrdem.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.CompraVinculadaIdOrdem.Width = 50;
			// 
			// CompraVinculadaDataDeElaboracao
			// 
			this.CompraVinculadaDataDeElaboracao.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CompraVinculadaDataDeElaboracao.DataPropertyName = "DataDeElaboracao";
			dataGridViewCellStyle16.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle16.Format = "dd/MM/yy";
			this.CompraVinculadaDataDeElaboracao.DefaultCellStyle = dataGridViewCellStyle16;
			this.CompraVinculadaDataDeElaboracao.HeaderText = "Data";
			this.CompraVinculadaDataDeElaboracao.Name = "CompraVinculadaDataDeElaboracao";
			this.CompraVinculadaDataDeElaboracao.ReadOnly = true;
			this.CompraVinculadaDataDeElaboracao.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.CompraVinculadaDataDeElaboracao.Width = 50;
			// 
			// CompraVinculadaNomeDoFornecedor
			// 
			this.CompraVinculadaNomeDoFornecedor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.CompraVinculadaNomeDoFornecedor.DataPropertyName = "NomeDoFornecedor";
			dataGridViewCellStyle17.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			this.CompraVinculadaNomeDoFornecedor.DefaultCellStyle = dataGridViewCellStyle17;
			this.CompraVinculadaNomeDoFornecedor.HeaderText = "Fornecedor";
			this.CompraVinculadaNomeDoFornecedor.Name = "CompraVinculadaNomeDoFornecedor";
			this.CompraVinculadaNomeDoFornecedor.ReadOnly = true;
			this.CompraVinculadaNomeDoFornecedor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// CompraVinculadaQuantidade
			// 
			this.CompraVinculadaQuantidade.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CompraVinculadaQuantidade.DataPropertyName = "Quantidade";
			dataGridViewCellStyle18.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle18.Format = "#,##0";
			this.CompraVinculadaQuantidade.DefaultCellStyle = dataGridViewCellStyle18;
			this.CompraVinculadaQuantidade.HeaderText = "Kg";
			this.CompraVinculadaQuantidade.Name = "CompraVinculadaQuantidade";
			this.CompraVinculadaQuantidade.ReadOnly = true;
			this.CompraVinculadaQuantidade.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// CompraVinculadaPrecoPorSaca60Kg
			// 
			this.CompraVinculadaPrecoPorSaca60Kg.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CompraVinculadaPrecoPorSaca60Kg.DataPropertyName = "PrecoPorSaca60Kg";
			dataGridViewCellStyle19.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			dataGridViewCellStyle19.Format = "##0.00";
			this.CompraVinculadaPrecoPorSaca60Kg.DefaultCellStyle = dataGridViewCellStyle19;
			this.CompraVinculadaPrecoPorSaca60Kg.HeaderText = "R$/Saca";
			this.CompraVinculadaPrecoPorSaca60Kg.Name = "CompraVinculadaPrecoPorSaca60Kg";
			this.CompraVinculadaPrecoPorSaca60Kg.ReadOnly = true;
			this.CompraVinculadaPrecoPorSaca60Kg.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			this.CompraVinculadaPrecoPorSaca60Kg.Width = 60;
			// 
			// CompraVinculadaValor
			// 
			this.CompraVinculadaValor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.CompraVinculadaValor.DataPropertyName = "Valor";
			dataGridViewCellStyle20.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
			dataGridViewCellStyle20.Format = "#,##0.00";
			this.CompraVinculadaValor.DefaultCellStyle = dataGridViewCellStyle20;
			this.CompraVinculadaValor.HeaderText = "R$ Total";
			this.CompraVinculadaValor.Name = "CompraVinculadaValor";
			this.CompraVinculadaValor.ReadOnly = true;
			this.CompraVinculadaValor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// comprasVinculadasBindingSource
			// 
			this.comprasVinculadasBindingSource.DataSource = typeof(GarraNo.ViewModels.ContratoDeVendaDeGraosViewModel.CompraVinculadaVM);
			// 
			// flowLayoutPanel2
			// 
			this.flowLayoutPanel2.AutoSize = true;
			this.flowLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.flowLayoutPanel2.Controls.Add(this.lkVincularCompra);
			this.flowLayoutPanel2.Controls.Add(this.lkDesvincularCompra);
			this.flowLayoutPanel2.Location = new System.Drawing.Point(479, 3);
			this.flowLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.flowLayoutPanel2.Name = "flowLayoutPanel2";
			this.flowLayoutPanel2.Size = new System.Drawing.Size(114, 13);
			this.flowLayoutPanel2.TabIndex = 36;
			// 
			// lkVincularCompra
			// 
			this.lkVincularCompra.AutoSize = true;
			this.lkVincularCompra.Location = new System.Drawing.Point(4, 0);
			this.lkVincularCompra.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkVincularCompra.Name = "lkVincularCompra";
			this.lkVincularCompra.Size = new System.Drawing.Size(44, 13);
			this.lkVincularCompra.TabIndex = 33;
			this.lkVincularCompra.TabStop = true;
			this.lkVincularCompra.Text = "Vincular";
			this.lkVincularCompra.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkVincularOrdemDeCompra_LinkClicked);
			// 
			// lkDesvincularCompra
			// 
			this.lkDesvincularCompra.AutoSize = true;
			this.lkDesvincularCompra.Location = new System.Drawing.Point(52, 0);
			this.lkDesvincularCompra.Margin = new System.Windows.Forms.Padding(4, 0, 0, 0);
			this.lkDesvincularCompra.Name = "lkDesvincularCompra";
			this.lkDesvincularCompra.Size = new System.Drawing.Size(62, 13);
			this.lkDesvincularCompra.TabIndex = 35;
			this.lkDesvincularCompra.TabStop = true;
			this.lkDesvincularCompra.Text = "Desvincular";
			this.lkDesvincularCompra.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkDesvincularOrdemDeCompra_LinkClicked);
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.ForeColor = System.Drawing.Color.Black;
			this.label18.Location = new System.Drawing.Point(67, 407);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(94, 13);
			this.label18.TabIndex = 34;
			this.label18.Text = "Custos (US$/ton):";
			// 
			// tbCustos
			// 
			this.tbCustos.AllowedDecimalPlaces = 2;
			this.tbCustos.AllowGroupSeparator = true;
			this.tbCustos.AllowNegative = false;
			this.tbCustos.AllowSpace = false;
			this.tbCustos.CustomFormat = "";
			this.tbCustos.Location = new System.Drawing.Point(167, 403);
			this.tbCustos.Name = "tbCustos";
			this.tbCustos.Size = new System.Drawing.Size(160, 21);
			this.tbCustos.TabIndex = 35;
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.ForeColor = System.Drawing.Color.Black;
			this.label15.Location = new System.Drawing.Point(85, 380);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(76, 13);
			this.label15.TabIndex = 32;
			this.label15.Text = "Preço (R$/sc):";
			// 
			// tbPreco
			// 
			this.tbPreco.AllowedDecimalPlaces = 2;
			this.tbPreco.AllowGroupSeparator = true;
			this.tbPreco.AllowNegative = false;
			this.tbPreco.AllowSpace = false;
			this.tbPreco.CustomFormat = "";
			this.tbPreco.Location = new System.Drawing.Point(167, 376);
			this.tbPreco.Name = "tbPreco";
			this.tbPreco.Size = new System.Drawing.Size(160, 21);
			this.tbPreco.TabIndex = 33;
			// 
			// cbResponsabilidadeFrete
			// 
			this.cbResponsabilidadeFrete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbResponsabilidadeFrete.FormattingEnabled = true;
			this.cbResponsabilidadeFrete.Items.AddRange(new object[] {
            "COMPRADOR",
            "VENDEDOR"});
			this.cbResponsabilidadeFrete.Location = new System.Drawing.Point(167, 349);
			this.cbResponsabilidadeFrete.Name = "cbResponsabilidadeFrete";
			this.cbResponsabilidadeFrete.Size = new System.Drawing.Size(160, 21);
			this.cbResponsabilidadeFrete.TabIndex = 31;
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.ForeColor = System.Drawing.Color.Black;
			this.label14.Location = new System.Drawing.Point(31, 353);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(130, 13);
			this.label14.TabIndex = 30;
			this.label14.Text = "Responsabilidade frete: *";
			// 
			// cbCriterio
			// 
			this.cbCriterio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCriterio.FormattingEnabled = true;
			this.cbCriterio.Location = new System.Drawing.Point(167, 322);
			this.cbCriterio.Name = "cbCriterio";
			this.cbCriterio.Size = new System.Drawing.Size(160, 21);
			this.cbCriterio.TabIndex = 29;
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.ForeColor = System.Drawing.Color.Black;
			this.label13.Location = new System.Drawing.Point(47, 326);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(114, 13);
			this.label13.TabIndex = 28;
			this.label13.Text = "Peso e classificação: *";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.ForeColor = System.Drawing.Color.Black;
			this.label12.Location = new System.Drawing.Point(333, 299);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(144, 13);
			this.label12.TabIndex = 26;
			this.label12.Text = "Quantidade contratada (sc):";
			// 
			// tbVolumeNegociadoSacas
			// 
			this.tbVolumeNegociadoSacas.AllowedDecimalPlaces = 2;
			this.tbVolumeNegociadoSacas.AllowGroupSeparator = true;
			this.tbVolumeNegociadoSacas.AllowNegative = false;
			this.tbVolumeNegociadoSacas.AllowSpace = false;
			this.tbVolumeNegociadoSacas.CustomFormat = "";
			this.tbVolumeNegociadoSacas.Enabled = false;
			this.tbVolumeNegociadoSacas.Location = new System.Drawing.Point(483, 295);
			this.tbVolumeNegociadoSacas.Name = "tbVolumeNegociadoSacas";
			this.tbVolumeNegociadoSacas.Size = new System.Drawing.Size(138, 21);
			this.tbVolumeNegociadoSacas.TabIndex = 27;
			// 
			// cbTipo
			// 
			this.cbTipo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTipo.FormattingEnabled = true;
			this.cbTipo.Items.AddRange(new object[] {
            "PREÇO A FIXAR",
            "PREÇO FIXO"});
			this.cbTipo.Location = new System.Drawing.Point(167, 23);
			this.cbTipo.Name = "cbTipo";
			this.cbTipo.Size = new System.Drawing.Size(104, 21);
			this.cbTipo.TabIndex = 1;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.ForeColor = System.Drawing.Color.Black;
			this.label5.Location = new System.Drawing.Point(45, 109);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(116, 13);
			this.label5.TabIndex = 8;
			this.label5.Text = "Número do contrato: *";
			// 
			// cbLocaisDeEntrega
			// 
			this.cbLocaisDeEntrega.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbLocaisDeEntrega.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbLocaisDeEntrega.DisplayMember = "Caption";
			this.cbLocaisDeEntrega.FormattingEnabled = true;
			this.cbLocaisDeEntrega.Location = new System.Drawing.Point(167, 268);
			this.cbLocaisDeEntrega.Name = "cbLocaisDeEntrega";
			this.cbLocaisDeEntrega.Size = new System.Drawing.Size(454, 21);
			this.cbLocaisDeEntrega.TabIndex = 23;
			this.cbLocaisDeEntrega.ValueMember = "Id";
			// 
			// tbNumero
			// 
			this.tbNumero.Location = new System.Drawing.Point(167, 104);
			this.tbNumero.MaxLength = 20;
			this.tbNumero.Multiline = true;
			this.tbNumero.Name = "tbNumero";
			this.tbNumero.Size = new System.Drawing.Size(141, 23);
			this.tbNumero.TabIndex = 9;
			this.tbNumero.WordWrap = false;
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.ForeColor = System.Drawing.Color.Black;
			this.label17.Location = new System.Drawing.Point(16, 299);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(145, 13);
			this.label17.TabIndex = 24;
			this.label17.Text = "Quantidade contratada (kg):";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.ForeColor = System.Drawing.Color.Black;
			this.label11.Location = new System.Drawing.Point(121, 27);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(40, 13);
			this.label11.TabIndex = 0;
			this.label11.Text = "Tipo: *";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.Color.Black;
			this.label4.Location = new System.Drawing.Point(122, 54);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(39, 13);
			this.label4.TabIndex = 2;
			this.label4.Text = "Ano: *";
			// 
			// cbAnosAgricolas
			// 
			this.cbAnosAgricolas.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbAnosAgricolas.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbAnosAgricolas.DisplayMember = "AnoFormatado";
			this.cbAnosAgricolas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbAnosAgricolas.FormattingEnabled = true;
			this.cbAnosAgricolas.Location = new System.Drawing.Point(167, 50);
			this.cbAnosAgricolas.Name = "cbAnosAgricolas";
			this.cbAnosAgricolas.Size = new System.Drawing.Size(104, 21);
			this.cbAnosAgricolas.TabIndex = 3;
			this.cbAnosAgricolas.ValueMember = "Id";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(108, 191);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 13);
			this.label1.TabIndex = 16;
			this.label1.Text = "Cliente: *";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(100, 137);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(61, 13);
			this.label3.TabIndex = 12;
			this.label3.Text = "Empresa: *";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.ForeColor = System.Drawing.Color.Black;
			this.label6.Location = new System.Drawing.Point(103, 245);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(58, 13);
			this.label6.TabIndex = 20;
			this.label6.Text = "Produto: *";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.ForeColor = System.Drawing.Color.Black;
			this.label16.Location = new System.Drawing.Point(70, 272);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(91, 13);
			this.label16.TabIndex = 22;
			this.label16.Text = "Local de entrega:";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.ForeColor = System.Drawing.Color.Black;
			this.label8.Location = new System.Drawing.Point(59, 81);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(102, 13);
			this.label8.TabIndex = 4;
			this.label8.Text = "Data do contrato: *";
			// 
			// cbItensDeEstoque
			// 
			this.cbItensDeEstoque.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbItensDeEstoque.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbItensDeEstoque.DisplayMember = "Nome";
			this.cbItensDeEstoque.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbItensDeEstoque.FormattingEnabled = true;
			this.cbItensDeEstoque.Location = new System.Drawing.Point(167, 241);
			this.cbItensDeEstoque.Name = "cbItensDeEstoque";
			this.cbItensDeEstoque.Size = new System.Drawing.Size(454, 21);
			this.cbItensDeEstoque.TabIndex = 21;
			this.cbItensDeEstoque.ValueMember = "Id";
			// 
			// tbVolumeNegociado
			// 
			this.tbVolumeNegociado.AllowedDecimalPlaces = 0;
			this.tbVolumeNegociado.AllowGroupSeparator = true;
			this.tbVolumeNegociado.AllowNegative = false;
			this.tbVolumeNegociado.AllowSpace = false;
			this.tbVolumeNegociado.CustomFormat = "";
			this.tbVolumeNegociado.Location = new System.Drawing.Point(167, 295);
			this.tbVolumeNegociado.Name = "tbVolumeNegociado";
			this.tbVolumeNegociado.Size = new System.Drawing.Size(160, 21);
			this.tbVolumeNegociado.TabIndex = 25;
			// 
			// cbEmpresas
			// 
			this.cbEmpresas.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbEmpresas.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbEmpresas.DisplayMember = "Nome";
			this.cbEmpresas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbEmpresas.FormattingEnabled = true;
			this.cbEmpresas.Location = new System.Drawing.Point(167, 133);
			this.cbEmpresas.Name = "cbEmpresas";
			this.cbEmpresas.Size = new System.Drawing.Size(454, 21);
			this.cbEmpresas.TabIndex = 13;
			this.cbEmpresas.ValueMember = "Id";
			// 
			// cbClientes
			// 
			this.cbClientes.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbClientes.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbClientes.DisplayMember = "NomeECnpj";
			this.cbClientes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbClientes.FormattingEnabled = true;
			this.cbClientes.Location = new System.Drawing.Point(167, 187);
			this.cbClientes.Name = "cbClientes";
			this.cbClientes.Size = new System.Drawing.Size(454, 21);
			this.cbClientes.TabIndex = 17;
			this.cbClientes.ValueMember = "Id";
			// 
			// btCancelar
			// 
			this.btCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancelar.Location = new System.Drawing.Point(587, 615);
			this.btCancelar.Name = "btCancelar";
			this.btCancelar.Size = new System.Drawing.Size(75, 23);
			this.btCancelar.TabIndex = 2;
			this.btCancelar.Text = "&Cancelar";
			this.btCancelar.UseVisualStyleBackColor = true;
			// 
			// parametroDeClassificacaoDeGraosBindingSource
			// 
			this.parametroDeClassificacaoDeGraosBindingSource.DataSource = typeof(Domain.entity.ParametroDeClassificacaoDeGraos);
			// 
			// panelPrincipal
			// 
			this.panelPrincipal.BackColor = System.Drawing.Color.White;
			this.panelPrincipal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelPrincipal.Controls.Add(this.tbDataDoContrato);
			this.panelPrincipal.Controls.Add(this.btDesvincularCorretor);
			this.panelPrincipal.Controls.Add(this.cbCorretor);
			this.panelPrincipal.Controls.Add(this.label19);
			this.panelPrincipal.Controls.Add(this.tabContratos);
			this.panelPrincipal.Controls.Add(this.label10);
			this.panelPrincipal.Controls.Add(this.cbTipo);
			this.panelPrincipal.Controls.Add(this.cbUnidadeDeNegocio);
			this.panelPrincipal.Controls.Add(this.cbClientes);
			this.panelPrincipal.Controls.Add(this.label7);
			this.panelPrincipal.Controls.Add(this.cbEmpresas);
			this.panelPrincipal.Controls.Add(this.cbSituacao);
			this.panelPrincipal.Controls.Add(this.tbVolumeNegociado);
			this.panelPrincipal.Controls.Add(this.label2);
			this.panelPrincipal.Controls.Add(this.cbItensDeEstoque);
			this.panelPrincipal.Controls.Add(this.tbNumeroDoContratoDoCliente);
			this.panelPrincipal.Controls.Add(this.label8);
			this.panelPrincipal.Controls.Add(this.label16);
			this.panelPrincipal.Controls.Add(this.label18);
			this.panelPrincipal.Controls.Add(this.tbCustos);
			this.panelPrincipal.Controls.Add(this.label6);
			this.panelPrincipal.Controls.Add(this.label15);
			this.panelPrincipal.Controls.Add(this.label3);
			this.panelPrincipal.Controls.Add(this.tbPreco);
			this.panelPrincipal.Controls.Add(this.label1);
			this.panelPrincipal.Controls.Add(this.cbResponsabilidadeFrete);
			this.panelPrincipal.Controls.Add(this.cbAnosAgricolas);
			this.panelPrincipal.Controls.Add(this.label14);
			this.panelPrincipal.Controls.Add(this.label4);
			this.panelPrincipal.Controls.Add(this.cbCriterio);
			this.panelPrincipal.Controls.Add(this.label11);
			this.panelPrincipal.Controls.Add(this.label13);
			this.panelPrincipal.Controls.Add(this.label17);
			this.panelPrincipal.Controls.Add(this.label12);
			this.panelPrincipal.Controls.Add(this.tbNumero);
			this.panelPrincipal.Controls.Add(this.tbVolumeNegociadoSacas);
			this.panelPrincipal.Controls.Add(this.cbLocaisDeEntrega);
			this.panelPrincipal.Controls.Add(this.label5);
			this.panelPrincipal.Location = new System.Drawing.Point(12, 12);
			this.panelPrincipal.Name = "panelPrincipal";
			this.panelPrincipal.Size = new System.Drawing.Size(650, 592);
			this.panelPrincipal.TabIndex = 0;
			// 
			// tbDataDoContrato
			// 
			this.tbDataDoContrato.Location = new System.Drawing.Point(167, 77);
			this.tbDataDoContrato.Name = "tbDataDoContrato";
			this.tbDataDoContrato.Size = new System.Drawing.Size(104, 21);
			this.tbDataDoContrato.TabIndex = 5;
			// 
			// cbCorretor
			// 
			this.cbCorretor.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.cbCorretor.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			this.cbCorretor.DisplayMember = "Nome";
			this.cbCorretor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCorretor.FormattingEnabled = true;
			this.cbCorretor.Location = new System.Drawing.Point(167, 214);
			this.cbCorretor.Name = "cbCorretor";
			this.cbCorretor.Size = new System.Drawing.Size(430, 21);
			this.cbCorretor.TabIndex = 19;
			this.cbCorretor.ValueMember = "Id";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.ForeColor = System.Drawing.Color.Black;
			this.label19.Location = new System.Drawing.Point(101, 218);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(52, 13);
			this.label19.TabIndex = 18;
			this.label19.Text = "Corretor:";
			// 
			// ContratoDeVendaDeGraosView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancelar;
			this.ClientSize = new System.Drawing.Size(674, 646);
			this.Controls.Add(this.panelPrincipal);
			this.Controls.Add(this.btCancelar);
			this.Controls.Add(this.btSalvar);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContratoDeVendaDeGraosView";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "044 - Manutenção de contrato de venda de grãos";
			this.Load += new System.EventHandler(this.view_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.view_KeyDown);
			this.tabContratos.ResumeLayout(false);
			this.tabEntregas.ResumeLayout(false);
			this.tabEntregas.PerformLayout();
			this.panelFuncoesEntrega.ResumeLayout(false);
			this.panelFuncoesEntrega.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridEntregas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.entregaDeContratoDeVendaDeGraosBindingSource)).EndInit();
			this.tabVencimentos.ResumeLayout(false);
			this.tabVencimentos.PerformLayout();
			this.flowLayoutPanel1.ResumeLayout(false);
			this.flowLayoutPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridVencimentos)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.vencimentoDeContratoDeVendaDeGraosBindingSource)).EndInit();
			this.tabObservacao.ResumeLayout(false);
			this.tabObservacao.PerformLayout();
			this.tabComprasVinculadas.ResumeLayout(false);
			this.tabComprasVinculadas.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridComprasVinculadas)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.comprasVinculadasBindingSource)).EndInit();
			this.flowLayoutPanel2.ResumeLayout(false);
			this.flowLayoutPanel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.parametroDeClassificacaoDeGraosBindingSource)).EndInit();
			this.panelPrincipal.ResumeLayout(false);
			this.panelPrincipal.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
