/*
 * A sales-by-order report screen model. It keeps an editable filter (period, companies, customers
 * and stock items), posts that filter to a REST endpoint, and fills Pedidos with one row per order
 * followed by one summary row. Editing the filter shows the filter buttons. AplicaFiltro validates
 * the filter, snapshots it into cloneDoFiltro, saves it as a JSON preference and reloads the
 * report, while CancelaFiltro copies the snapshot back. Include, alter and delete each let a
 * caller edit or confirm first, then patch the loaded rows in place and recompute the summary,
 * which must remain the last row of Pedidos.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.Interfaces;
using GRBase.viewModel;
using Infra.TypeExtension;
using Newtonsoft.Json;
using Presentation.Infra.Collections;
using WebserviceClients.Rest;
using Constants.VO;

namespace GarraNo.ViewModels
{
	public class VendasPorPedidoViewModel : VmBase, ISearchable
	{
		private readonly IViewServices view;
		private FiltroDeVendasPorPedidoDTO filtro;
		/// <summary>
		/// Snapshot of the filter as last loaded or applied; CancelaFiltro copies it back into
		/// filtro to drop edits that were never applied.
		/// </summary>
		private FiltroDeVendasPorPedidoDTO cloneDoFiltro;
		private VendasPorPedidoDTO pedidos;
		private List<PedidoVM> pedidosSelecionados;
		private string textToSearch;
		/// <summary>
		/// Set to "Visible" by every filter setter and back to "Collapsed" by AplicaFiltro and
		/// CancelaFiltro.
		/// </summary>
		private string visibilidadeBotoesDoFiltro = "Collapsed";

		/// <summary>
		/// Relies on carregaRelatorio appending the SumarioVM after every order row. On an empty
		/// collection this is null, which is why several callers use ?. here.
		/// </summary>
		private SumarioVM Sumario
		{
			get { return (SumarioVM)Pedidos.LastOrDefault(); }
		}

		public string VisibilidadeBotoesDoFiltro
		{
			get { return visibilidadeBotoesDoFiltro; }
			set
			{
				if (string.Equals(visibilidadeBotoesDoFiltro, value, StringComparison.Ordinal))
				{
					return;
				}
				visibilidadeBotoesDoFiltro = value;
				notify(nameof(VisibilidadeBotoesDoFiltro));
			}
		}

		/// <summary>
		/// Each of these flags asks Login on every read instead of caching the answer, so it always
		/// reflects the current session.
		/// </summary>
		public bool IsInclusaoPermitida
		{
			get { return Login.PodeAcessar((int) Sessao.Processos.IncluirPedidos); }
		}

		public bool IsAlteracaoPermitida
		{
			get { return Login.PodeAcessar((int) Sessao.Processos.AlterarPedidos); }
		}

		public bool IsExclusaoPermitida
		{
			get { return Login.PodeAcessar((int) Sessao.Processos.ExcluirPedidos); }
		}

		/// <summary>
		/// DateTime.MinValue means "not informed" and is shown as an empty string. The setter
		/// compares against the formatted getter, so typing the same dd/MM/yyyy text again changes
		/// nothing. Only this field's errors are cleared and rechecked.
		/// </summary>
		public string DataInicial
		{
			get
			{
				if (filtro.Periodo.DataInicial != DateTime.MinValue)
				{
					return filtro.Periodo.DataInicial.ToString("dd/MM/yyyy");
				}
				return string.Empty;
			}
			set
			{
				if (string.Equals(DataInicial, value, StringComparison.Ordinal))
				{
					return;
				}
				filtro.Periodo.DataInicial = MyDate.FormatAndParse(value);
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors(nameof(DataInicial));
				validaDataInicial();
				notify(nameof(DataInicial));
			}
		}

		public string DataFinal
		{
			get
			{
				if (filtro.Periodo.DataFinal != DateTime.MinValue)
				{
					return filtro.Periodo.DataFinal.ToString("dd/MM/yyyy");
				}
				return string.Empty;
			}
			set
			{
				if (string.Equals(DataFinal, value, StringComparison.Ordinal))
				{
					return;
				}
				filtro.Periodo.DataFinal = MyDate.FormatAndParse(value);
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors(nameof(DataFinal));
				validaDataFinal();
				notify(nameof(DataFinal));
			}
		}

		/// <summary>
		/// The "any company" flag is true when nothing is selected or when every cached company is
		/// selected. With 3 companies in the cache, selecting 2 ids gives false, while selecting 3
		/// ids or none gives true.
		/// </summary>
		public IEnumerable<int> IdsEmpresasSelecionadas
		{
			get { return filtro.IdsEmpresas; }
			set
			{
				if (Equals(IdsEmpresasSelecionadas, value))
				{
					return;
				}
				filtro.IdsEmpresas = value;
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				notify(nameof(IdsEmpresasSelecionadas));
			}
		}

		public IEnumerable<int> IdsClientesSelecionados
		{
			get { return filtro.IdsClientes; }
			set
			{
				if (Equals(IdsClientesSelecionados, value))
				{
					return;
				}
				filtro.IdsClientes = value;
				filtro.IsIncluirQualquerCliente = !filtro.IdsClientes.Any() || filtro.IdsClientes.Count() == Clientes.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				notify(nameof(IdsClientesSelecionados));
			}
		}

		public IEnumerable<int> IdsItensDeEstoqueSelecionados
		{
			get { return filtro.IdsItensDeEstoque; }
			set
			{
				if (Equals(IdsItensDeEstoqueSelecionados, value))
				{
					return;
				}
				filtro.IdsItensDeEstoque = value;
				filtro.IsIncluirQualquerItemDeEstoque = !filtro.IdsItensDeEstoque.Any() || filtro.IdsItensDeEstoque.Count() == ItensDeEstoque.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				notify(nameof(IdsItensDeEstoqueSelecionados));
			}
		}

		/// <summary>
		/// Display text for the selection. It is stored in filtro, so it is saved with the
		/// preference and restored by CancelaFiltro.
		/// </summary>
		public string NomesDasEmpresasSelecionadas
		{
			get { return filtro.NomesDasEmpresas; }
			set
			{
				if (string.Equals(NomesDasEmpresasSelecionadas, value, StringComparison.Ordinal))
				{
					return;
				}
				filtro.NomesDasEmpresas = value;
				notify(nameof(NomesDasEmpresasSelecionadas));
			}
		}

		public string NomesDosClientesSelecionados
		{
			get { return filtro.NomesDosClientes; }
			set
			{
				if (string.Equals(NomesDosClientesSelecionados, value, StringComparison.Ordinal))
				{
					return;
				}
				filtro.NomesDosClientes = value;
				notify(nameof(NomesDosClientesSelecionados));
			}
		}

		public string NomesDosItensDeEstoqueSelecionados
		{
			get { return filtro.NomesDosItensDeEstoque; }
			set
			{
				if (string.Equals(NomesDosItensDeEstoqueSelecionados, value, StringComparison.Ordinal))
				{
					return;
				}
				filtro.NomesDosItensDeEstoque = value;
				notify(nameof(NomesDosItensDeEstoqueSelecionados));
			}
		}

		public List<PedidoVM> PedidosSelecionados
		{
			get { return pedidosSelecionados; }
			set
			{
				if (Equals(pedidosSelecionados, value))
				{
					return;
				}
				pedidosSelecionados = value;
				notify(nameof(PedidosSelecionados));
			}
		}

		/// <summary>
		/// Builds a new sorted list from the cache on every read; its Count is what the selection
		/// setters and inicializaFiltro compare against.
		/// </summary>
		public List<EmpresaDTO> Empresas
		{
			get { return Cache.EmpresaCache.Empresas.OrderBy(e => e.Nome).ToList(); }
		}

		public List<ClienteFornecedorDTO> Clientes
		{
			get { return Cache.ClienteFornecedorCache.Clientes.OrderBy(f => f.NomeFantasia).ToList(); }
		}

		/// <summary>
		/// Only stock items whose type is Produto or ProdutoAgricola are offered and counted.
		/// </summary>
		public List<ItemDeEstoqueDTO> ItensDeEstoque
		{
			get
			{
				return Cache.ItemDeEstoqueCache.Itens
					.Where(item => item.IdTipo == TipoDeEstoqueVO.Produto.Id || item.IdTipo == TipoDeEstoqueVO.ProdutoAgricola.Id)
					.OrderBy(item => item.Nome)
					.ToList();
			}
		}

		public ExtendedObservableCollection<PedidoVM> Pedidos { get; } = new ExtendedObservableCollection<PedidoVM>();

		/// <summary>
		/// Leaves view and filtro unset, so the filter properties and the operations need the other
		/// constructor.
		/// </summary>
		public VendasPorPedidoViewModel()
		{
		}

		/// <summary>
		/// The filter is ready right after construction, but the report itself is loaded only when
		/// Atualiza runs.
		/// </summary>
		public VendasPorPedidoViewModel(IViewServices view)
		{
			this.view = view;
			inicializaFiltro();
		}

		/// <summary>
		/// Fetches and then rebuilds the rows. Both steps catch and show their own errors, so the
		/// default cursor is restored even if the fetch fails, and the rebuild then uses whatever
		/// pedidos already held.
		/// </summary>
		public void Atualiza()
		{
			view.ShowWaitCursor();
			recuperaRelatorio();
			carregaRelatorio();
			view.ShowDefaultCursor();
		}

		/// <summary>
		/// On validation errors it returns early and leaves the filter buttons visible. The clone
		/// is taken before the reload so that a later cancel reverts to exactly this filter.
		/// </summary>
		public void AplicaFiltro()
		{
			try
			{
				validaFiltro();
				if (HasErrors)
				{
					return;
				}
				VisibilidadeBotoesDoFiltro = "Collapsed";
				cloneDoFiltro = filtro.Clona();
				// The key must match the one read in inicializaFiltro. The whole filter, display
				// names included, is serialized.
				Login.SetPreferencia("FiltroDeVendasPorPedido", JsonConvert.SerializeObject(filtro));
				Atualiza();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
		}

		public void CancelaFiltro()
		{
			try
			{
				VisibilidadeBotoesDoFiltro = "Collapsed";
				// Restores the last applied filter into the live object in place, so bindings to
				// filtro stay valid; every filter property is then re-notified for the display.
				FiltroDeVendasPorPedidoDTO.Copia(cloneDoFiltro, filtro);
				// The clone is copied into the existing filtro object, so a change notification is
				// raised by hand for each property that reads from it.
				notify(nameof(DataInicial));
				notify(nameof(DataFinal));
				notify(nameof(IdsEmpresasSelecionadas));
				notify(nameof(IdsClientesSelecionados));
				notify(nameof(IdsItensDeEstoqueSelecionados));
				notify(nameof(NomesDasEmpresasSelecionadas));
				notify(nameof(NomesDosClientesSelecionados));
				notify(nameof(NomesDosItensDeEstoqueSelecionados));
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
		}

		public void Ordena(string nomeDaPropriedade)
		{
			try
			{
				view.ShowWaitCursor();
				// The sort runs inside a try so that a bad property name ends up in ShowError and
				// the cursor is still reset.
				Pedidos.Sort(nomeDaPropriedade, 1);
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
			finally
			{
				view.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// The editor gets a blank order dated today and returns false to cancel. On acceptance an
		/// empty report row is created, registered in both the DTO list and the view collection,
		/// and filled by adapta.
		/// </summary>
		public void IncluiPedido(Func<PedidoDeVendaDTO, bool> editaPedido)
		{
			try
			{
				if (!IsInclusaoPermitida)
				{
					// Thrown errors here are caught below and shown through the view rather than
					// propagated.
					throw new Exception("Sem permissão!");
				}
				var pedido = new PedidoDeVendaDTO
				{
					DataDeEmissao = DateTime.Today,
					InfoCliente = new PedidoDeVendaDTO.Cliente(),
					InfoEmpresa = new PedidoDeVendaDTO.Empresa(),
					Itens = new List<PedidoDeVendaDTO.Item>()
				};
				if (!editaPedido(pedido))
				{
					return;
				}
				var pedidoDTO = new VendasPorPedidoDTO.PedidoDTO();
				var pedidoVM = new PedidoVM(pedidoDTO);
				pedidos.Pedidos.Add(pedidoDTO);
				// Inserting at LastIndex, the same bound SumarioVM.Atualiza stops at, keeps the
				// new row ahead of the summary row.
				Pedidos.InsertNewItem(Pedidos.LastIndex, pedidoVM);
				adapta(pedido, pedidoVM);
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
			finally
			{
				view.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Exactly one row must be selected. The full order is fetched by id because a report row
		/// holds only summary columns. If the editor returns false, the row is left untouched.
		/// </summary>
		public void AlteraPedido(Func<PedidoDeVendaDTO, bool> editaPedido)
		{
			try
			{
				if (PedidosSelecionados == null || !PedidosSelecionados.Any())
				{
					throw new Exception("Nenhum pedido selecionado!");
				}
				if (PedidosSelecionados.Count > 1)
				{
					throw new Exception("Para esta operação selecione apenas um pedido!");
				}
				view.ShowWaitCursor();
				var pedidoVM = PedidosSelecionados.First();
				view.ShowWaitCursor();
				// If the selected row is the summary row, IdPedido is null and .Value throws. That
				// exception lands in the catch below like any other error.
				var pedido = RestClient.Get<PedidoDeVendaDTO>("VendasAPI/PedidosDeVenda/Pedido", pedidoVM.IdPedido.Value);
				view.ShowDefaultCursor();
				if (pedido == null)
				{
					throw new Exception("Pedido não encontrado!");
				}
				if (!editaPedido(pedido))
				{
					return;
				}
				adapta(pedido, pedidoVM);
				Sumario?.Atualiza();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
			finally
			{
				view.ShowDefaultCursor();
			}
		}

		public void ExcluiPedidos()
		{
			try
			{
				if (!IsExclusaoPermitida)
				{
					throw new Exception("Sem permissão!");
				}
				// The summary row is filtered out. selecionados is a deferred query, so it is
				// evaluated again for the id array and for the removal loop.
				var selecionados = PedidosSelecionados?.Where(p => !(p is SumarioVM));
				if (selecionados == null || !selecionados.Any())
				{
					throw new Exception("Nenhum pedido selecionado!");
				}
				if (!view.Confirm("Confirma a exclusão?"))
				{
					return;
				}
				int[] ids = selecionados.Select(p => p.IdPedido.Value).ToArray();
				view.ShowWaitCursor();
				// Rows are removed locally only after the service call returns; if it throws,
				// nothing is removed.
				WebserviceClients.Services.Vendas.ExcluiPedidosDeVenda(Login.SessionId, ids);
				foreach (var pedidoVM in selecionados)
				{
					pedidos.Pedidos.Remove(pedidoVM.Pedido);
					Pedidos.RemoveItem(pedidoVM);
				}
				Sumario.Atualiza();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
			finally
			{
				view.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// With no saved preference, the filter defaults to every company, customer and item over
		/// the last seven days through today. A saved filter has each missing list, name or period
		/// filled with the same defaults. Its "any" flags are recomputed against the current cache
		/// counts rather than taken from the JSON.
		/// </summary>
		private void inicializaFiltro()
		{
			string preferencia = Login.GetPreferencia("FiltroDeVendasPorPedido", null);
			if (preferencia == null)
			{
				filtro = new FiltroDeVendasPorPedidoDTO
				{
					IdsEmpresas = new List<int>(),
					IdsClientes = new List<int>(),
					IdsItensDeEstoque = new List<int>(),
					IsIncluirQualquerEmpresa = true,
					IsIncluirQualquerCliente = true,
					IsIncluirQualquerItemDeEstoque = true,
					NomesDasEmpresas = "Qualquer",
					NomesDosClientes = "Qualquer",
					NomesDosItensDeEstoque = "Qualquer",
					Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today)
				};
			}
			else
			{
				filtro = JsonConvert.DeserializeObject<FiltroDeVendasPorPedidoDTO>(preferencia);
				filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
				filtro.IdsClientes = filtro.IdsClientes ?? new List<int>();
				filtro.IdsItensDeEstoque = filtro.IdsItensDeEstoque ?? new List<int>();
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				filtro.IsIncluirQualquerCliente = !filtro.IdsClientes.Any() || filtro.IdsClientes.Count() == Clientes.Count;
				filtro.IsIncluirQualquerItemDeEstoque = !filtro.IdsItensDeEstoque.Any() || filtro.IdsItensDeEstoque.Count() == ItensDeEstoque.Count;
				filtro.NomesDasEmpresas = filtro.NomesDasEmpresas ?? "Qualquer";
				filtro.NomesDosClientes = filtro.NomesDosClientes ?? "Qualquer";
				filtro.NomesDosItensDeEstoque = filtro.NomesDosItensDeEstoque ?? "Qualquer";
				filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today);
			}
			// Snapshot taken so that cancelling before any apply restores the loaded filter.
			cloneDoFiltro = filtro.Clona();
		}

		private void recuperaRelatorio()
		{
			try
			{
				// The live filtro is posted, and AplicaFiltro only calls this after it has
				// validated and cloned that filter.
				pedidos = RestClient.Post<VendasPorPedidoDTO>("VendasAPI/ListaVendasPorPedido", filtro);
				pedidos.Denormaliza();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
		}

		/// <summary>
		/// The search text is kept, then cleared while the rows are rebuilt. Restoring it
		/// afterwards reruns Search over the new rows. If it was already null, the restore is a
		/// no-op.
		/// </summary>
		private void carregaRelatorio()
		{
			try
			{
				string textoPesquisado = textToSearch;
				// After ClearAll, Sumario is null, so the Sumario?.Atualiza triggered by clearing
				// TextToSearch does nothing.
				Pedidos.ClearAll();
				TextToSearch = null;
				foreach (var pedido in pedidos.Pedidos)
				{
					var pedidoVM = new PedidoVM(pedido);
					Pedidos.AddItem(pedidoVM);
				}
				// The summary row holds a reference to Pedidos itself and must be added last,
				// after all the order rows.
				Pedidos.AddItem(new SumarioVM(Pedidos));
				TextToSearch = textoPesquisado;
				Sumario?.Atualiza();
			}
			catch (Exception ex)
			{
				view.ShowError(ex);
			}
		}

		private void validaFiltro()
		{
			// Clears errors for every property first, so a stale date error cannot block an apply
			// once it has been corrected.
			errors.Clear();
			validaDataInicial();
			validaDataFinal();
		}

		/// <summary>
		/// A missing date yields only "Data não informada". Otherwise the date must be no earlier
		/// than 40 years before today.
		/// </summary>
		private void validaDataInicial()
		{
			bool isInformada = filtro.Periodo.DataInicial > DateTime.MinValue;
			DateTime dataMinima = DateTime.Today.AddYears(-40);
			if (!isInformada)
			{
				AddError(nameof(DataInicial), "Data não informada");
				RaiseErrorsChanged(nameof(DataInicial));
				return;
			}
			if (filtro.Periodo.DataInicial < dataMinima)
			{
				AddError(nameof(DataInicial), string.Format("Data anterior a {0:dd/MM/yyyy}", dataMinima));
				RaiseErrorsChanged(nameof(DataInicial));
			}
		}

		/// <summary>
		/// The checks run in order and each returns on failure, so DataFinal carries at most one
		/// error. When DataInicial is unset, the last comparison never fails.
		/// </summary>
		private void validaDataFinal()
		{
			bool isInformada = filtro.Periodo.DataFinal > DateTime.MinValue;
			DateTime dataMinima = DateTime.Today.AddYears(-40);
			if (!isInformada)
			{
				AddError(nameof(DataFinal), "Data não informada");
				RaiseErrorsChanged(nameof(DataFinal));
				return;
			}
			if (filtro.Periodo.DataFinal < dataMinima)
			{
				AddError(nameof(DataFinal), string.Format("Data anterior a {0:dd/MM/yyyy}", dataMinima));
				RaiseErrorsChanged(nameof(DataFinal));
				return;
			}
			if (filtro.Periodo.DataFinal < filtro.Periodo.DataInicial)
			{
				AddError(nameof(DataFinal), "Data anterior à inicial");
				RaiseErrorsChanged(nameof(DataFinal));
			}
		}

		/// <summary>
		/// Only header fields (date, company, customer, id and number) are copied from the full
		/// order into the report row. Item, quantity, price, invoice and receivable columns keep
		/// their previous values, which are defaults for a new row.
		/// </summary>
		private void adapta(PedidoDeVendaDTO pedido, PedidoVM pedidoVM)
		{
			var pedidoDTO = pedidoVM.Pedido;
			pedidoDTO.DataDeEmissao = pedido.DataDeEmissao;
			pedidoDTO.IdEmpresa = pedido.InfoEmpresa.Id;
			pedidoDTO.IdCliente = pedido.InfoCliente.Id;
			pedidoDTO.IdPedido = pedido.Id;
			pedidoDTO.Empresa = new VendasPorPedidoDTO.EmpresaDTO { Id = pedido.InfoEmpresa.Id, Nome = pedido.InfoEmpresa.Nome };
			pedidoDTO.Cliente = new VendasPorPedidoDTO.ClienteDTO { Id = pedido.InfoCliente.Id, Nome = pedido.InfoCliente.Nome };
			pedidoDTO.NumeroDoPedido = pedido.NumeroDoPedido;
			// NotifyAll refreshes the row's bindings, and then the summary totals are recomputed.
			pedidoVM.NotifyAll();
			Sumario.Atualiza();
		}

		/// <summary>
		/// Each change reapplies Search over Pedidos and then recomputes the summary row. Errors
		/// are shown and the cursor is always reset.
		/// </summary>
		public string TextToSearch
		{
			get { return textToSearch; }
			set
			{
				if (string.Equals(textToSearch, value, StringComparison.Ordinal))
				{
					return;
				}
				textToSearch = value;
				notify(nameof(TextToSearch));
				try
				{
					view.ShowWaitCursor();
					Pedidos.Search(textToSearch, 1);
					Sumario?.Atualiza();
				}
				catch (Exception ex)
				{
					view.ShowError(ex);
				}
				finally
				{
					view.ShowDefaultCursor();
				}
			}
		}

		/// <summary>
		/// A read-only row over one report DTO. Its members are virtual so that SumarioVM can blank
		/// the identity columns and return totals instead.
		/// </summary>
		public class PedidoVM : VmBase
		{
			public VendasPorPedidoDTO.PedidoDTO Pedido { get; }

			public virtual int? IdPedido
			{
				get { return Pedido.IdPedido; }
			}

			public virtual string NumeroDoPedido
			{
				get { return Pedido.NumeroDoPedido; }
			}

			public virtual DateTime? DataDeEmissao
			{
				get { return Pedido.DataDeEmissao; }
			}

			public virtual string NomeDaEmpresa
			{
				get { return Pedido.Empresa.Nome; }
			}

			public virtual string NomeDoCliente
			{
				get { return Pedido.Cliente.Nome; }
			}

			public virtual string NomeDoItemDeEstoque
			{
				get { return Pedido.ItemDeEstoque?.Nome; }
			}

			public virtual string AbreviaturaDaUnidadeDeMedida
			{
				get { return Pedido.UnidadeDeMedida?.Abreviatura; }
			}

			public virtual decimal Quantidade
			{
				get { return Pedido.Quantidade; }
			}

			public virtual decimal PrecoUnitario
			{
				get { return Pedido.PrecoUnitario; }
			}

			public virtual decimal ValorTotal
			{
				get { return Pedido.ValorTotal; }
			}

			/// <summary>
			/// Formatted as "Numero/Serie", or null when the order has no invoice.
			/// </summary>
			public virtual string NotaFiscal
			{
				get
				{
					if (Pedido.NotaFiscal != null)
					{
						return Pedido.NotaFiscal.Numero + "/" + Pedido.NotaFiscal.Serie;
					}
					return null;
				}
			}

			public virtual string NumeroParcela
			{
				get { return Pedido.ContaAReceber?.NumeroParcela; }
			}

			/// <summary>
			/// Prorates the order total by the fraction of the receivable's principal already
			/// received, rounded to 2 places. For example, a principal of 1000 with 250 received on
			/// an order worth 400 gives 0.25 × 400 = 100.00. A zero principal returns 0 instead of
			/// dividing by zero.
			/// </summary>
			public virtual decimal ValorRecebido
			{
				get
				{
					if (Pedido.ContaAReceber == null)
					{
						return 0m;
					}
					if (Pedido.ContaAReceber.ValorPrincipal == 0m)
					{
						return 0m;
					}
					return decimal.Round(Pedido.ContaAReceber.ValorPrincipalRecebido / Pedido.ContaAReceber.ValorPrincipal * Pedido.ValorTotal, 2);
				}
			}

			/// <summary>
			/// Leaves Pedido null. SumarioVM uses this constructor, which is why it overrides every
			/// getter that reads Pedido.
			/// </summary>
			public PedidoVM()
			{
			}

			public PedidoVM(VendasPorPedidoDTO.PedidoDTO pedido)
			{
				Pedido = pedido;
			}
		}

		/// <summary>
		/// The trailing totals row. It sums the rows ahead of it in the shared collection and keeps
		/// the results in fields that change only in Atualiza.
		/// </summary>
		public class SumarioVM : PedidoVM
		{
			private readonly ExtendedObservableCollection<PedidoVM> pedidosVM;
			private decimal valorTotal;
			private decimal quantidadeTotal;
			private decimal precoUnitario;
			private decimal valorRecebido;

			public override int? IdPedido
			{
				get { return null; }
			}

			public override string NumeroDoPedido
			{
				get { return null; }
			}

			public override DateTime? DataDeEmissao
			{
				get { return null; }
			}

			public override string NomeDaEmpresa
			{
				get { return null; }
			}

			public override string NomeDoCliente
			{
				get { return null; }
			}

			public override string NomeDoItemDeEstoque
			{
				get { return null; }
			}

			public override string AbreviaturaDaUnidadeDeMedida
			{
				get { return null; }
			}

			public override decimal Quantidade
			{
				get { return quantidadeTotal; }
			}

			public override decimal PrecoUnitario
			{
				get { return precoUnitario; }
			}

			public override decimal ValorTotal
			{
				get { return valorTotal; }
			}

			public override string NotaFiscal
			{
				get { return null; }
			}

			public override string NumeroParcela
			{
				get { return null; }
			}

			public override decimal ValorRecebido
			{
				get { return valorRecebido; }
			}

			public SumarioVM(ExtendedObservableCollection<PedidoVM> pedidosVM)
			{
				this.pedidosVM = pedidosVM;
			}

			/// <summary>
			/// Unit price is a weighted average of total value over total quantity, not an average
			/// of row prices. Rows (qty 10, total 50) and (qty 30, total 210) give 260 / 40 = 6.50,
			/// and a zero quantity gives 0.
			/// </summary>
			public void Atualiza()
			{
				// Take(LastIndex) stops just before the summary row itself. The query is deferred
				// and is enumerated once for each sum.
				var itens = pedidosVM.Take(pedidosVM.LastIndex);
				valorTotal = itens.Sum(p => p.ValorTotal);
				quantidadeTotal = itens.Sum(p => p.Quantidade);
				precoUnitario = quantidadeTotal == 0m ? 0m : decimal.Round(valorTotal / quantidadeTotal, 2);
				valorRecebido = itens.Sum(p => p.ValorRecebido);
				notify(nameof(ValorTotal));
				notify(nameof(Quantidade));
				notify(nameof(PrecoUnitario));
				notify(nameof(ValorRecebido));
			}
		}
	}
}
