/*
 * Backs a sales-order list screen. It keeps a filter of dates, companies and clients, loaded from
 * and saved to a user preference, and posts it to a REST endpoint. The response fills an
 * observable collection with one row per order plus a trailing SumarioVM row that totals the rows
 * before it. Editing the filter sets VisibilidadeBotoesDoFiltro to "Visible"; AplicaFiltro
 * validates, snapshots the filter into cloneDoFiltro, persists it and reloads, while CancelaFiltro
 * copies the snapshot back. The row operations check permissions and selection, call the view or
 * the server, then patch the row DTOs and the collection in place and recompute the summary, which
 * must stay the last item.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Facilities.Caches;
using Facilities.classes;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.TypeExtension;
using Newtonsoft.Json;
using Presentation.Infra.Collections;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Cache = Facilities.Caches.Cache;

namespace GarraNo.ViewModels
{
	public class PedidosDeVendaViewModel : VmBase, ISearchable
	{
		#region ATRIBUTOS

		/// <summary>
		/// Shows the wait cursor, error messages and confirmations; it is created here rather than
		/// received from outside.
		/// </summary>
		private readonly IViewServices viewServices = new ViewServices();
		private readonly IPedidosDeVendaView view;
		/// <summary>
		/// The live filter bound to the screen; every filter property reads or writes it, so it
		/// must be set before they are used.
		/// </summary>
		private FiltroDePedidosDeVendaDTO filtro;
		/// <summary>
		/// Last applied or initially loaded filter, which CancelaFiltro restores.
		/// </summary>
		private FiltroDePedidosDeVendaDTO cloneDoFiltro;
		/// <summary>
		/// Holds the literal visibility values "Visible" or "Collapsed" for the filter's apply and
		/// cancel buttons.
		/// </summary>
		private string visibilidadeBotoesDoFiltro = "Collapsed";
		/// <summary>
		/// Last server response; IncluiPedido and ExcluiPedidos keep its Pedidos list in step with
		/// the Pedidos collection.
		/// </summary>
		private PedidosDeVendaDTO pedidos;
		private List<PedidoVM> pedidosSelecionados;
		private string textToSearch;
		#endregion

		#region PROPRIEDADES

		public ExtendedObservableCollection<PedidoVM> Pedidos { get; } = new ExtendedObservableCollection<PedidoVM>();

		/// <summary>
		/// Casts the last item, so the summary row added by carregaPedidos must remain last; on an
		/// empty collection this is null.
		/// </summary>
		private SumarioVM Sumario => (SumarioVM) Pedidos.LastOrDefault();

		public string VisibilidadeBotoesDoFiltro
		{
			get => visibilidadeBotoesDoFiltro;
			set { if (string.Equals(visibilidadeBotoesDoFiltro,value,StringComparison.Ordinal)) return; visibilidadeBotoesDoFiltro = value; notify();}
		}

		/// <summary>
		/// Each permission flag queries Login on every read, so it reflects the current session
		/// rather than a cached value.
		/// </summary>
		public bool IsInclusaoPermitida => Login.PodeAcessar((int) Sessao.Processos.IncluirPedidos);
		public bool IsAlteracaoPermitida => Login.PodeAcessar((int) Sessao.Processos.AlterarPedidos);
		public bool IsExclusaoPermitida => Login.PodeAcessar((int) Sessao.Processos.ExcluirPedidos);
		public bool IsInclusaoDePrevisoesPermitida => Login.PodeAcessar((int) Sessao.Processos.IncluirContasAReceber);
		public bool IsConsultaDePrevisoesPermitida => Login.PodeAcessar((int) Sessao.Processos.ConsultarContasAReceber);

		public string DataInicial
		{
			// DateTime.MinValue stands for "not entered" and is shown as an empty string.
			get => filtro.Periodo.DataInicial != DateTime.MinValue ? filtro.Periodo.DataInicial.ToString("dd/MM/yyyy") : string.Empty;
			set
			{
				// Comparing with the formatted getter means retyping the same dd/MM/yyyy text
				// changes nothing.
				if (string.Equals(DataInicial, value, StringComparison.Ordinal)) return;
				filtro.Periodo.DataInicial = value.FormatAndParse();
				// Any date edit shows the apply and cancel buttons, and the field is revalidated
				// right away so its error appears before applying.
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors("DataInicial");
				validaDataInicial();
				notify();
			}
		}

		public string DataFinal
		{
			get => filtro.Periodo.DataFinal != DateTime.MinValue ? filtro.Periodo.DataFinal.ToString("dd/MM/yyyy") : string.Empty;
			set
			{
				if (string.Equals(DataFinal, value, StringComparison.Ordinal)) return;
				// validaDataFinal compares against DataInicial, but editing DataInicial does not
				// revalidate DataFinal; the full check runs in validaFiltro on apply.
				filtro.Periodo.DataFinal = value.FormatAndParse();
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors("DataFinal");
				validaDataFinal();
				notify();
			}
		}

		public IEnumerable<int> IdsEmpresasSelecionadas
		{
			get => filtro.IdsEmpresas;
			set
			{
				// Equals compares the sequences as objects, so a new sequence holding the same ids
				// still counts as a change.
				if (Equals(IdsEmpresasSelecionadas, value)) return;
				filtro.IdsEmpresas = value;
				// Both empty and complete selections mean any company: with 3 companies cached,
				// selecting ids for all 3 sets the flag true, as selecting none would.
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				notify();
			}
		}

		public IEnumerable<int> IdsClientesSelecionados
		{
			get => filtro.IdsClientes;
			set
			{
				if (Equals(IdsClientesSelecionados, value)) return;
				filtro.IdsClientes = value;
				filtro.IsIncluirQualquerCliente = !filtro.IdsClientes.Any() || filtro.IdsClientes.Count() == Clientes.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				notify();
			}
		}

		public string NomesDasEmpresasSelecionadas
		{
			get => filtro.NomesDasEmpresas;
			// The name setters only change display text and do not show the filter buttons.
			set { if (string.Equals(NomesDasEmpresasSelecionadas,value,StringComparison.Ordinal)) return; filtro.NomesDasEmpresas = value; notify();}
		}

		public string NomesDosClientesSelecionados
		{
			get => filtro.NomesDosClientes;
			set { if (string.Equals(NomesDosClientesSelecionados,value,StringComparison.Ordinal)) return; filtro.NomesDosClientes = value; notify();}
		}

		public List<PedidoVM> PedidosSelecionados
		{
			get => pedidosSelecionados;
			set { if (Equals(pedidosSelecionados,value)) return; pedidosSelecionados = value; notify();}
		}

		/// <summary>
		/// Rebuilt and sorted on every read; its Count is used in the "all selected" test.
		/// </summary>
		public List<EmpresaDTO> Empresas => Cache.EmpresaCache.Empresas.OrderBy(e => e.Nome).ToList();

		public List<ClienteFornecedorDTO> Clientes => Cache.ClienteFornecedorCache.Clientes.OrderBy(f => f.NomeFantasia).ToList();

		#endregion

		#region CONSTRUTORES

		public PedidosDeVendaViewModel() {}

		public PedidosDeVendaViewModel(IPedidosDeVendaView view)
		{
			this.view = view;
			// Only this constructor sets view and filtro; the parameterless one leaves both unset.
			inicializaFiltro();
		}

		#endregion

		#region MÉTODOS

		/// <summary>
		/// recuperaPedidos and carregaPedidos each catch and show their own errors, so the list is
		/// still rebuilt from whatever pedidos holds and the cursor is reset even if fetching
		/// failed.
		/// </summary>
		public void Atualiza()
		{
			viewServices.ShowWaitCursor();
			recuperaPedidos();
			carregaPedidos();
			viewServices.ShowDefaultCursor();
		}

		public void AplicaFiltro()
		{
			try
			{
				// validaFiltro clears every error and rechecks both dates; returning on HasErrors
				// leaves the snapshot, preference and list untouched.
				validaFiltro();
				if (HasErrors) return;
				VisibilidadeBotoesDoFiltro = "Collapsed";
				// The snapshot is taken only after validation passes, so cancelling returns to the
				// last valid applied filter.
				cloneDoFiltro = filtro.Clona();
				// Stored as JSON under the key that inicializaFiltro reads on the next start.
				Login.SetPreferencia("FiltroDePedidosDeVenda", JsonConvert.SerializeObject(filtro));
				Atualiza();
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
		}

		public void CancelaFiltro()
		{
			try
			{
				VisibilidadeBotoesDoFiltro = "Collapsed";
				// The name, date and id properties are all re-raised so the screen shows the
				// restored filter.
				FiltroDePedidosDeVendaDTO.Copia(cloneDoFiltro, filtro);
				notify(nameof(NomesDasEmpresasSelecionadas));
				notify(nameof(NomesDosClientesSelecionados));
				notify(nameof(DataInicial));
				notify(nameof(DataFinal));
				notify(nameof(IdsEmpresasSelecionadas));
				notify(nameof(IdsClientesSelecionados));
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
		}

		public void Ordena(string nomeDaPropriedade)
		{
			try
			{
				viewServices.ShowWaitCursor();
				Pedidos.Sort(nomeDaPropriedade);
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		public void IncluiPedido()
		{
			try
			{
				// Failures become exceptions so the catch below shows them as messages.
				if (!IsInclusaoPermitida)
					throw new Exception("Sem permissão!");

				// A blank order dated today with empty client, company and item list is handed to
				// the view; EditaPedido returning false means the user cancelled and nothing is
				// added.
				PedidoDeVendaDTO pedido = new PedidoDeVendaDTO
				{
					DataDeEmissao = DateTime.Today,
					InfoCliente = new PedidoDeVendaDTO.Cliente(),
					InfoEmpresa = new PedidoDeVendaDTO.Empresa(),
					Itens = new List<PedidoDeVendaDTO.Item>()
				};
				
				if (!view.EditaPedido(pedido)) return;

				// The empty row DTO is added to both the server list and the collection so a later
				// delete can remove it from both; adapta then fills it from the edited order.
				PedidosDeVendaDTO.Pedido linha = new PedidosDeVendaDTO.Pedido();
				PedidoVM pedidoVm = new PedidoVM(linha);
				pedidos.Pedidos.Add(linha);
				// Inserted at LastIndex rather than appended, keeping it ahead of the trailing
				// summary row.
				Pedidos.InsertNewItem(Pedidos.LastIndex,pedidoVm);
				adapta(pedido, pedidoVm);
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		public void AlteraPedido()
		{
			try
			{
				// Exactly one row must be selected; the summary row has a null IdPedido, so
				// selecting it returns silently.
				if (PedidosSelecionados == null || !PedidosSelecionados.Any())
					throw new Exception("Nenhum pedido selecionado!");

				if (PedidosSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um pedido!");

				viewServices.ShowWaitCursor();

				PedidoVM pedidoVm = PedidosSelecionados.First();
				if (pedidoVm.IdPedido == null) return;

				viewServices.ShowWaitCursor();

				// The row holds only list columns, so the full order with items is fetched by id;
				// a null response is reported as not found.
				PedidoDeVendaDTO pedido = RestClient.Get<PedidoDeVendaDTO>("VendasAPI/PedidosDeVenda/Pedido", pedidoVm.IdPedido.Value);

				viewServices.ShowDefaultCursor();

				if (pedido == null)
					throw new Exception("Pedido não encontrado!");

				if (!view.EditaPedido(pedido)) return;

				// adapta already recomputes the summary, so the following update repeats it.
				adapta(pedido, pedidoVm);
				Sumario?.Atualiza();
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		public void ExcluiPedidos()
		{
			try
			{
				if (!IsExclusaoPermitida)
					throw new Exception("Sem permissão!");

				// The summary row is filtered out; a selection holding only the summary is
				// reported as nothing selected.
				IEnumerable<PedidoVM> aExcluir = PedidosSelecionados?.Where(p => p is SumarioVM == false);
				if (aExcluir == null || !aExcluir.Any())
					throw new Exception("Nenhum pedido selecionado!");

				if (!viewServices.Confirm("Confirma a exclusão?"))
					return;

				int[] ids = aExcluir.Select(p => p.IdPedido.Value).ToArray();

				viewServices.ShowWaitCursor();

				// The server delete runs first; if it throws, neither local list is changed and
				// the error is shown.
				Vendas.ExcluiPedidosDeVenda(Login.SessionId, ids);

				foreach(PedidoVM pedidoVm in aExcluir)
				{
					pedidos.Pedidos.Remove(pedidoVm.Pedido);
					Pedidos.RemoveItem(pedidoVm);
				}
				// Totals are recomputed once after all removals.
				Sumario.Atualiza();
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Builds a one-installment receivable forecast from one order and opens it in the view;
		/// nothing is saved here.
		/// </summary>
		public void GeraPrevisaoFinanceira()
		{
			try
			{
				if (!IsInclusaoDePrevisoesPermitida)
					throw new Exception("Sem permissão!");

				if (PedidosSelecionados == null || !PedidosSelecionados.Any())
					throw new Exception("Nenhum pedido selecionado!");

				if (PedidosSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um pedido!");

				viewServices.ShowWaitCursor();

				PedidoVM pedidoVm = PedidosSelecionados.First();
				if (pedidoVm.IdPedido == null) return;

				viewServices.ShowWaitCursor();

				PedidoDeVendaDTO pedido = RestClient.Get<PedidoDeVendaDTO>("VendasAPI/PedidosDeVenda/Pedido", pedidoVm.IdPedido.Value);

				viewServices.ShowDefaultCursor();

				if (pedido == null)
					throw new Exception("Pedido não encontrado!");

				// Client, agricultural year by emission date, currency id 1 and the client's
				// ledger account must all be found, otherwise a message names the missing record.
				ClienteFornecedorDTO cliente = Cache.ClienteFornecedorCache.Consulta(pedido.InfoCliente.Id);
				if(cliente == null)
					throw new Exception("Cadastro do cliente não encontrado!");

				AnoAgricolaDTO anoAgricola = Cache.AnoAgricolaCache.Consulta(pedido.DataDeEmissao);
				if(anoAgricola == null)
					throw new Exception("Cadastro do ano agrícola não encontrado!");

				MoedaDTO moeda = Cache.MoedaCache.Consulta(1);
				if(moeda == null)
					throw new Exception("Cadastro da moeda não encontrado!");

				ContaContabilDTO contaCliente = Cache.ContaContabilCache.ConsultaContaPorId(cliente.IdContaCliente);
				if(contaCliente == null)
					throw new Exception("Conta para débito do cliente não encontrada!");

				// Every amount is the item sum: items of 100 and 250.50 give 350.50 as principal,
				// entry value, debit and credit, so the two entry lines balance.
				ContaAReceber previsao = new ContaAReceber
				{
					CodigoDoTipoDeDocumento = Constants.VO.TipoDeDocumentoLCDPRVO.Outros.Codigo,
					DataEmissao = pedido.DataDeEmissao,
					IdAnoAgricola = anoAgricola.Id,
					IdCliente = pedido.InfoCliente.Id,
					IdEmpresa = pedido.InfoEmpresa.Id,
					NumeroDocumento = $"Pedido {pedido.NumeroDoPedido ?? pedido.Id.ToString()}",
					NumeroParcela = "1/1",
					Observacoes = "PREVISÃO DE CONTA A RECEBER GERADA A PARTIR DE PEDIDO DE VENDA",
					Origem = "Pedido de Venda",
					IdMoeda = 1,
					SimboloDaMoeda = moeda.Simbolo,
					Tipo = "Previsao",
					ValorPrincipal = pedido.Itens.Sum(i => i.Valor),
					IdOrigem = pedido.Id,
					NomeDaEmpresa = pedido.InfoEmpresa.Nome,
					NomeDoCliente = pedido.InfoCliente.Nome,
					NomeDaMoeda = moeda.Nome,
					NomeDoAnoAgricola = anoAgricola.AnoFormatado,
					LancamentoContabil = new LancamentoContabilDTO
					{
						Origem = "Pedido de Venda",
						DataReferencia = pedido.DataDeEmissao,
						Historico = "PREVISÃO DE CONTA A RECEBER GERADA A PARTIR DE PEDIDO DE VENDA",
						IdAnoAgricola = anoAgricola.Id,
						IdEmpresa = pedido.InfoEmpresa.Id,
						IdOrigem = pedido.Id,
						NumeroDocumento = $"Pedido {pedido.Id}",
						IsPrevisao = true,
						NomeDaEmpresa = pedido.InfoEmpresa.Nome,
						NomeDoAnoAgricola = anoAgricola.AnoFormatado,
						Valor = pedido.Itens.Sum(i => i.Valor),
						Partidas = new BindingList<LancamentoContabilDTO.Partida>
						{
							new LancamentoContabilDTO.Partida
							{
								// The debit line posts to the client's account; the credit line
								// has no account, only a placeholder name for the user to replace
								// in the editor.
								CodigoReduzidoDaContaContabil = contaCliente.CodigoReduzido,
								ExigeCentroDeCustos = contaCliente.ExigeCentroDeCustos,
								ExigeUnidadeDeNegocios = contaCliente.ExigeUnidadeDeNegocios,
								IdClienteFornecedor = cliente.Id,
								IdContaContabil = contaCliente.Id,
								IsPrevisao = true,
								NomeDaContaContabil = contaCliente.Nome,
								NomeDoClienteFornecedor = cliente.Nome,
								ValorDebito = pedido.Itens.Sum(i => i.Valor)
							},
							new LancamentoContabilDTO.Partida
							{
								IsPrevisao = true,
								NomeDaContaContabil = "<INFORME A CONTA>",
								ValorCredito = pedido.Itens.Sum(i => i.Valor)
							}
						}
					}
				};

				// An ArgumentOutOfRangeException raised anywhere in the try ends the operation
				// with no message, while other exceptions are shown.
				view.EditaPrevisaoFinanceira(previsao, isReparcelamento:false);
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Needs exactly one order row and passes its id to the view; the summary row's null id
		/// returns silently.
		/// </summary>
		public void ConsultaPrevisoesFinanceiras()
		{
			try
			{
				if (PedidosSelecionados == null || !PedidosSelecionados.Any())
					throw new Exception("Nenhum pedido selecionado!");

				if (PedidosSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um pedido!");

				viewServices.ShowWaitCursor();

				PedidoVM pedidoVm = PedidosSelecionados.First();
				if (pedidoVm.IdPedido == null) return;

				view.ConsultaPrevisoesFinanceiras(pedidoVm.IdPedido.Value);
			}
			catch (ArgumentOutOfRangeException) { }
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		private void inicializaFiltro()
		{
			// No stored preference means defaults: the last seven days up to today with any
			// company and client, e.g. with today the 15th the period runs from the 8th to the
			// 15th.
			string filtroHabitual = Login.GetPreferencia("FiltroDePedidosDeVenda");
			if (filtroHabitual == null)
			{
				filtro = new FiltroDePedidosDeVendaDTO
				{
					IdsEmpresas = new List<int>(),
					IdsClientes = new List<int>(),
					IsIncluirQualquerEmpresa = true,
					IsIncluirQualquerCliente = true,
					NomesDasEmpresas = "(QUALQUER)",
					NomesDosClientes = "(QUALQUER)",
					Periodo = new BasicPeriodoDTO ( DateTime.Today.AddDays(-7), DateTime.Today )
				};
			}
			else
			{
				// Stored JSON may lack fields, so each missing part gets the same default, and the
				// "any" flags are recomputed against the current caches, whose sizes may have
				// changed.
				filtro = JsonConvert.DeserializeObject<FiltroDePedidosDeVendaDTO>(filtroHabitual);
				filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
				filtro.IdsClientes = filtro.IdsClientes ?? new List<int>();
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				filtro.IsIncluirQualquerCliente = !filtro.IdsClientes.Any() || filtro.IdsClientes.Count() == Clientes.Count;
				filtro.NomesDasEmpresas = filtro.NomesDasEmpresas ?? "(QUALQUER)";
				filtro.NomesDosClientes = filtro.NomesDosClientes ?? "(QUALQUER)";
				filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO ( DateTime.Today.AddDays(-7), DateTime.Today );
			}
			// Snapshot so cancelling before the first apply returns to the loaded filter.
			cloneDoFiltro = filtro.Clona();
		}

		private void recuperaPedidos()
		{
			try
			{
				// Posts the live filter, which after AplicaFiltro equals the snapshot; Denormaliza
				// is called on the response before rows are built from it.
				pedidos = RestClient.Post<PedidosDeVendaDTO>("VendasAPI/ListaPedidosDeVenda", filtro);
				pedidos.Denormaliza();
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
		}

		private void carregaPedidos()
		{
			try
			{
				// The search text is saved and cleared so rows are added unfiltered, then restored
				// through the setter, which reapplies the search and recomputes the summary.
				string textoDaBusca = textToSearch;
				Pedidos.ClearAll();
				TextToSearch = null;
				
				foreach (PedidosDeVendaDTO.Pedido linha in pedidos.Pedidos)
				{
					PedidoVM pedidoVm = new PedidoVM(linha);
					Pedidos.AddItem(pedidoVm);
				}

				// The summary is appended last and holds the collection itself so it can total the
				// rows ahead of it.
				Pedidos.AddItem(new SumarioVM(Pedidos));

				TextToSearch = textoDaBusca;
				Sumario?.Atualiza();
			}
			catch (Exception e)
			{
				viewServices.ShowError(e);
			}
		}

		private void validaFiltro()
		{
			// Clearing all errors first lets a corrected field lose its old message before both
			// dates are rechecked.
			errors.Clear();
			validaDataInicial();
			validaDataFinal();
		}

		private void validaDataInicial()
		{
			// An unentered date is reported alone; otherwise any date more than 40 years before
			// today is rejected.
			bool isDataInformada = filtro.Periodo.DataInicial > DateTime.MinValue;
			DateTime dataMinima = DateTime.Today.AddYears(-40);

			if (!isDataInformada)
			{
				AddError("DataInicial","Data não informada");
				RaiseErrorsChanged("DataInicial");
				return;
			}

			if (filtro.Periodo.DataInicial < dataMinima)
			{
				AddError("DataInicial", $"Data anterior a {dataMinima:dd/MM/yyyy}");
				RaiseErrorsChanged("DataInicial");
			}
			
		}

		private void validaDataFinal()
		{
			bool isDataInformada = filtro.Periodo.DataFinal > DateTime.MinValue;
			DateTime dataMinima = DateTime.Today.AddYears(-40);

			if (!isDataInformada)
			{
				AddError("DataFinal", "Data não informada");
				RaiseErrorsChanged("DataFinal");
				return;
			}

			if (filtro.Periodo.DataFinal < dataMinima)
			{
				AddError("DataFinal", $"Data anterior a {dataMinima:dd/MM/yyyy}");
				RaiseErrorsChanged("DataFinal");
				return;
			}

			// Order of dates is checked only after DataFinal passes its own checks, and the error
			// is attached to DataFinal.
			if (filtro.Periodo.DataFinal < filtro.Periodo.DataInicial)
			{
				AddError("DataFinal", $"Data anterior à inicial");
				RaiseErrorsChanged("DataFinal");
			}
		}

		private void adapta(PedidoDeVendaDTO pedido, PedidoVM pedidoVm)
		{
			// Copies the edited full order into the row DTO, with fresh company and client objects
			// and ValorTotal as the item sum, then refreshes all bindings and the summary total.
			PedidosDeVendaDTO.Pedido linha = pedidoVm.Pedido;
			linha.DataDeEmissao = pedido.DataDeEmissao;
			linha.IdEmpresa = pedido.InfoEmpresa.Id;
			linha.IdCliente = pedido.InfoCliente.Id;
			linha.IdPedido = pedido.Id;
			linha.InfoEmpresa = new PedidosDeVendaDTO.Empresa { Id = pedido.InfoEmpresa.Id, Nome = pedido.InfoEmpresa.Nome };
			linha.InfoCliente = new PedidosDeVendaDTO.Cliente { Id = pedido.InfoCliente.Id, Nome = pedido.InfoCliente.Nome };
			linha.NumeroDoPedido = pedido.NumeroDoPedido;
			linha.ValorTotal = pedido.Itens.Sum(i => i.Valor);
			pedidoVm.NotifyAll();
			Sumario.Atualiza();
		}

		/// <summary>
		/// Wraps one row DTO for display; the members are virtual so the summary row can replace
		/// them.
		/// </summary>
		public class PedidoVM : VmBase
		{
			public PedidosDeVendaDTO.Pedido Pedido { get; }
			public virtual int? IdPedido => Pedido.IdPedido;
			public virtual string NumeroDoPedido => Pedido.NumeroDoPedido;
			public virtual DateTime? DataDeEmissao => Pedido.DataDeEmissao;
			public virtual string NomeDaEmpresa => Pedido.InfoEmpresa.Nome;
			public virtual string NomeDoCliente => Pedido.InfoCliente.Nome;
			public virtual decimal ValorTotal => Pedido.ValorTotal;

			/// <summary>
			/// Shown as "Numero/Serie", or null when the order has no invoice.
			/// </summary>
			public virtual string NotaFiscal =>
				Pedido.InfoNotaFiscal != null ? Pedido.InfoNotaFiscal.Numero + "/" + Pedido.InfoNotaFiscal.Serie : null;

			public PedidoVM() {}

			public PedidoVM(PedidosDeVendaDTO.Pedido pedido)
			{
				Pedido = pedido;
			}
		}

		/// <summary>
		/// Reports null for every text column and a stored total, so it displays only ValorTotal.
		/// </summary>
		public class SumarioVM : PedidoVM
		{
			private readonly ExtendedObservableCollection<PedidoVM> pedidosVM;
			private decimal valorTotal;

			public override int? IdPedido => null;
			public override string NumeroDoPedido => null;
			public override DateTime? DataDeEmissao => null;
			public override string NomeDaEmpresa => null;
			public override string NomeDoCliente => null;
			public override decimal ValorTotal => valorTotal;
			public override string NotaFiscal => null;

			public SumarioVM(ExtendedObservableCollection<PedidoVM> pedidosVM)
			{
				this.pedidosVM = pedidosVM;
			}

			public void Atualiza()
			{
				// Sums only the first LastIndex items, keeping the summary's own stored total out
				// of the sum.
				IEnumerable<PedidoVM> itensVisíveis = pedidosVM.Take(pedidosVM.LastIndex);
				valorTotal = itensVisíveis.Sum(p => p.ValorTotal);
				notify(nameof(ValorTotal));
			}
		}

		#endregion

		/// <summary>
		/// Each new search text filters the collection and recomputes the summary; carregaPedidos
		/// relies on this to reapply a search after reloading.
		/// </summary>
		public string TextToSearch
		{
			get => textToSearch;
			set
			{
				// Identical text is ignored, which is why carregaPedidos sets null before
				// restoring the text to force a rerun.
				if (string.Equals(textToSearch,value,StringComparison.Ordinal)) return;
				textToSearch = value; 
				notify();
				
				try
				{
					viewServices.ShowWaitCursor();
					Pedidos.Search(textToSearch);
					Sumario?.Atualiza();
				}
				catch (Exception e)
				{
					viewServices.ShowError(e);
				}
				finally
				{
					viewServices.ShowDefaultCursor();	
				}
			}
		}
	}
}
