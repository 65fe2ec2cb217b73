/*
 * Drives a screen that lists delivery confirmations for outgoing invoices. It posts a persisted
 * filter to the sales REST API and turns each confirmation into one grid row per contract
 * apportionment, or a single row when it has none. A totals row is appended after the data rows
 * and must stay last. The filter is loaded lazily from a user preference and edited through the
 * view's dialogs, but it only reaches the server when applied; a snapshot is kept so edits can be
 * cancelled. Row actions check the selected indices, call the view or the sales services, then
 * patch the affected rows in place and reset bindings instead of reloading.
 */
using Domain.selectable;
using Domain.service;
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra;
using Infra.Type;
using Infra.TypeExtension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using static DataTransfer.DTO.ConfirmacoesDeEntregaDTO;
using static Facilities.Caches.Cache;

namespace GarraNo.ViewModels {
	public class ConfirmacoesDeEntregaViewModel : VmBase {
		/// <summary>
		/// All dialogs, messages and cursor changes go through this view.
		/// </summary>
		readonly IConfirmacoesDeEntregaView view;
		/// <summary>
		/// Rebuilt by carregaConfirmacoes from the data rows only, before the totals row is
		/// appended, so auto-filter options never include the summary. It stays null until the
		/// first load, which FiltroAtivado guards against.
		/// </summary>
		FilterManager<ConfirmacaoVM> filterManager;
		/// <summary>
		/// filtro is the live filter the dialogs edit; cloneDoFiltro is the last applied (or first
		/// loaded) state that CancelaFiltro restores.
		/// </summary>
		FiltroDeConfirmacoesDeEntregaDTO filtro, cloneDoFiltro;
		/// <summary>
		/// Last list returned by the server; carregaConfirmacoes rebuilds the grid rows from it.
		/// </summary>
		ConfirmacoesDeEntregaDTO confirmacoes;
		string textoParaBusca;
		bool isBotoesDoFiltroVisiveis;
		int[] indicesDasConfirmacoesSelecionadas;

		public List<EmpresaDTO> Empresas { get { return Cache.EmpresaCache.Empresas; } }
		/// <summary>
		/// Only active registrations are listed, and when filtering by company, only those of the
		/// chosen companies. The caption and the selection dialog both read this list, so they
		/// ignore registrations outside that set.
		/// </summary>
		public List<InscricaoEstadualDTO> InscricoesEstaduais { get { return Filtro.IsFiltrarEmpresas ? (from i in CacheLocal.InscricoesEstaduais where Filtro.IdsEmpresas.Contains(i.IdEmpresa) && i.Ativa select i).ToList() : (from i in CacheLocal.InscricoesEstaduais where i.Ativa select i).ToList(); } }
		public List<ClienteFornecedorDTO> Clientes { get { return Cache.ClienteFornecedorCache.Clientes; } }

		public ExtendedBindingList<ConfirmacaoVM> Confirmacoes { get; } = new ExtendedBindingList<ConfirmacaoVM>();
		/// <summary>
		/// Each change runs the text search at once over the current rows.
		/// </summary>
		public string TextoParaBusca { get { return textoParaBusca; } set { if (textoParaBusca == value) return; textoParaBusca = value; notify("TextoParaBusca"); pesquisaConfirmacoes(); } }
		/// <summary>
		/// Loaded on first access from the saved preference. Null lists and a null period are
		/// replaced by empty lists and the last 30 days, so callers use them without null checks.
		/// The snapshot taken here is what CancelaFiltro falls back to before any AplicaFiltro.
		/// </summary>
		FiltroDeConfirmacoesDeEntregaDTO Filtro {
			get {
				if (filtro != null) return filtro;
				var filtroJson = Login.GetPreferencia("FiltroDeConfirmacoesDeEntrega", null);
				if (filtroJson == null) {
					filtro = new FiltroDeConfirmacoesDeEntregaDTO() {
						IdsEmpresas = new List<int>(),
						IdsInscricoesEstaduais = new List<int>(),
						IdsClientes = new List<int>(),
						Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today)
					};
				} else {
					filtro = JsonConvert.DeserializeObject<FiltroDeConfirmacoesDeEntregaDTO>(filtroJson);
					filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
					filtro.IdsInscricoesEstaduais = filtro.IdsInscricoesEstaduais ?? new List<int>();
					filtro.IdsClientes = filtro.IdsClientes ?? new List<int>();
					filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today);
				}
				cloneDoFiltro = filtro.Clona();

				return filtro;
			}
		}
		public bool IsBotoesDoFiltroVisiveis { get { return isBotoesDoFiltroVisiveis; } private set { if (isBotoesDoFiltroVisiveis == value) return; isBotoesDoFiltroVisiveis = value; notify("IsBotoesDoFiltroVisiveis"); } }
		/// <summary>
		/// These setters only flip the flag in the pending filter and reveal the apply/cancel
		/// buttons; rows are not reloaded until AplicaFiltro. Comparing through the getter forces
		/// Filtro to load first.
		/// </summary>
		public bool IsFiltrarEmpresas { get { return Filtro.IsFiltrarEmpresas; } set { if (IsFiltrarEmpresas == value) return; Filtro.IsFiltrarEmpresas = value; IsBotoesDoFiltroVisiveis = true; notify("IsFiltrarEmpresas"); } }
		public bool IsFiltrarInscricoesEstaduais { get { return Filtro.IsFiltrarInscricoesEstaduais; } set { if (IsFiltrarInscricoesEstaduais == value) return; Filtro.IsFiltrarInscricoesEstaduais = value; IsBotoesDoFiltroVisiveis = true; notify("IsFiltrarInscricoesEstaduais"); } }
		public bool IsFiltrarClientes { get { return Filtro.IsFiltrarClientes; } set { if (IsFiltrarClientes == value) return; Filtro.IsFiltrarClientes = value; IsBotoesDoFiltroVisiveis = true; notify("IsFiltrarClientes"); } }

		public string NomesDasEmpresas {
			get {
				if (!Filtro.IsFiltrarEmpresas) return string.Empty;
				if (!Filtro.IdsEmpresas.Any()) return "Empresas";
				var nomesDasEmpresas = (from c in Empresas where Filtro.IdsEmpresas.Contains(c.Id) select c.Nome).ToList();
				// Shows the first name plus how many more, for example "Alfa + 2" for three
				// companies. If none of the ids match a cached company, the generic caption is shown.
				if (!nomesDasEmpresas.Any()) return "Empresas";
				return nomesDasEmpresas.Count == 1 ? nomesDasEmpresas.First() : $"{nomesDasEmpresas.First()} + {nomesDasEmpresas.Count - 1}";
			}
		}
		public string NomesDasInscricoesEstaduais {
			get {
				if (!Filtro.IsFiltrarInscricoesEstaduais) return string.Empty;
				if (!Filtro.IdsInscricoesEstaduais.Any()) return "Inscrições Estaduais";
				// Captions combine the registration number and invoice series. Ids not found in
				// InscricoesEstaduais (inactive, or from unselected companies) are left out, so
				// the "+ n" count can be lower than the number of stored ids.
				var nomesDasInscricoes = (from c in InscricoesEstaduais where Filtro.IdsInscricoesEstaduais.Contains(c.Id) select $"{c.Numero} - Série {c.SerieNF}").ToList();
				if (!nomesDasInscricoes.Any()) return "Inscrições Estaduais";
				return nomesDasInscricoes.Count == 1 ? nomesDasInscricoes.First() : $"{nomesDasInscricoes.First()} + {nomesDasInscricoes.Count - 1}";
			}
		}
		public string NomesDosClientes {
			get {
				if (!Filtro.IsFiltrarClientes) return string.Empty;
				if (!Filtro.IdsClientes.Any()) return "Clientes";
				// Clients come from the cache; an id with no cached client is left out of the name
				// and the count.
				var nomesDosClientes = (from c in Clientes where Filtro.IdsClientes.Contains(c.Id) select c.Nome).ToList();
				if (!nomesDosClientes.Any()) return "Clientes";
				return nomesDosClientes.Count == 1 ? nomesDosClientes.First() : $"{nomesDosClientes.First()} + {nomesDosClientes.Count - 1}";
			}
		}
		/// <summary>
		/// SelecionaPeriodo and CancelaFiltro change the period and both notify this name.
		/// </summary>
		public string DescricaoDoPeriodo => Filtro.Periodo.Descricao;

		/// <summary>
		/// object.Equals on arrays compares references, so assigning a new array with the same
		/// indices still raises the notification.
		/// </summary>
		public int[] IndicesDasConfirmacoesSelecionadas { get { return indicesDasConfirmacoesSelecionadas; } set { if (object.Equals(indicesDasConfirmacoesSelecionadas, value)) return; indicesDasConfirmacoesSelecionadas = value; notify("IndicesDasConfirmacoesSelecionadas"); } }
		/// <summary>
		/// Each permission flag calls Login.PodeAcessar on every access instead of keeping a value.
		/// </summary>
		public bool IsAlteracaoDeNotaHabilitada => Login.PodeAcessar(464);
		public bool IsFaturamentoHabilitado => Login.PodeAcessar(207);
		public bool IsConfirmacaoDeEntregaHabilitada => Login.PodeAcessar(1028);
		/// <summary>
		/// Reads the integer preference and looks the account up in the ContaContabil cache; a
		/// missing preference is passed on as null.
		/// </summary>
		public ContaContabilDTO ContaContabilPadraoFrete { get { int? idPreferencia = Login.GetPreferenciaAsInt("FreteDeCompraIdContaContabil"); return Cache.ContaContabilCache.ConsultaContaPorId(idPreferencia); } }

		public ConfirmacoesDeEntregaViewModel(IConfirmacoesDeEntregaView view) {
			this.view = view;
			// Data loads straight from the constructor, so the view must already handle cursors
			// and messages when this view model is created.
			Atualiza();
		}

		/// <summary>
		/// Refreshes the listed caches, requests rows with the current filter and rebuilds the
		/// grid. The search text is applied again because the rebuild starts from the full set of
		/// rows.
		/// </summary>
		public void Atualiza() {
			Cache.Atualiza(new List<CacheBase>() {
				Cache.EmpresaCache,
				Cache.UnidadeDeMedidaCache,
				Cache.ItemDeEstoqueCache,
				Cache.AnoAgricolaCache,
				Cache.UnidadeDeNegocioCache,
				Cache.LocalDeArmazenagemCache
			});
			recuperaConfirmacoes();
			carregaConfirmacoes();
			if (!string.IsNullOrWhiteSpace(textoParaBusca)) pesquisaConfirmacoes();
		}
		public void AlteraNota(IEnumerable<int> indices) {
			try {
				// The upper bound stops one short of the last index, which holds the totals row,
				// so that row can't be acted on. A selection rejected as
				// ArgumentOutOfRangeException is ignored silently below, and only the first index
				// is used.
				ValidadorDeIndices.Valida(indices, Confirmacoes.LastIndex - 1, true);

				var index = indices.First();
				var confirmacao = Confirmacoes[index].Confirmacao;

				view.showWaitCursor();

				// The invoice is fetched from the API, so the dialog edits the server's current
				// state rather than the row's copy.
				var notaDTO = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", confirmacao.IdNota);

				// Without the alteration permission the dialog is view-only, and the row is left
				// untouched afterwards.
				var isSomenteVisualizacao = !IsAlteracaoDeNotaHabilitada;
				var isConfirmado = view.EditaNota(notaDTO, isSomenteVisualizacao);

				if (isSomenteVisualizacao || !isConfirmado) return;

				// The delivery confirmation is read again after the edit to get the exit
				// classification quantities. It may be null or lack this item; adapta then falls
				// back to zero exit quantities.
				var confirmacaoEntregasDTO = Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, confirmacao.IdNota);
				var itemDeConfirmacaoDTO = confirmacaoEntregasDTO?.Itens.FirstOrDefault(i => i.IdItemDeNota == confirmacao.IdItemDeNota);
				var itemDeNotaDTO = notaDTO.Itens.FirstOrDefault(i => i.Id == confirmacao.IdItemDeNota);

				// The item is no longer on the saved invoice, so its row is removed and nothing
				// more is refreshed.
				if (itemDeNotaDTO == null) {
					Confirmacoes.RemoveAt(index);
					// The totals row is still last after the removal, and the reset refreshes its
					// sums.
					Confirmacoes.ResetBindings();
					return;
				}

				// adapta writes onto the same Confirmacao object the row wraps, so resetting
				// bindings is enough to show the new values.
				adapta(notaDTO, itemDeNotaDTO, itemDeConfirmacaoDTO, confirmacao);

				Confirmacoes.ResetBindings();
			} catch (ArgumentOutOfRangeException) {
				return;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				// Runs on every exit, including the early returns after a dialog.
				view.showDefaultCursor();
			}
		}
		public void ConfirmaEntrega(IEnumerable<int> indices) {
			try {
				ValidadorDeIndices.Valida(indices, Confirmacoes.LastIndex - 1, true);

				var index = indices.First();
				var confirmacaoVM = Confirmacoes[index];
				var confirmacao = confirmacaoVM.Confirmacao;

				view.showWaitCursor();

				var confirmacaoEntregasDTO = Vendas.ConsultaConfirmacaoDeEntrega(Login.SessionId, confirmacao.IdNota);

				var isSomenteVisualizacao = !IsConfirmacaoDeEntregaHabilitada;
				// Without the confirmation permission the dialog is view-only.
				var isConfirmado = view.EditaConfirmacaoEntrega(confirmacaoEntregasDTO, isSomenteVisualizacao);

				if (isSomenteVisualizacao || !isConfirmado) return;

				// Only the selected row's Apropriacao is replaced. The quantities are set on the
				// shared Confirmacao object, which the sibling rows built for other apportionments
				// of the same item also wrap.
				adapta(confirmacaoEntregasDTO, confirmacaoVM);
			} catch (ArgumentOutOfRangeException) {
				return;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void GeraFatura(IEnumerable<int> indices) {
			try {
				// This action catches the out-of-range exception in the general handler, so a bad
				// selection is shown as a message instead of being ignored.
				if (!IsFaturamentoHabilitado) throw new Exception("Sem permissão!");
				ValidadorDeIndices.Valida(indices, Confirmacoes.LastIndex - 1);

				// Deferred query: each enumeration below indexes Confirmacoes again, so the list
				// must not change between these steps.
				var confirmacoesVM = from i in indices select Confirmacoes[i];

				view.showWaitCursor();

				var idsDasNotas = (from c in confirmacoesVM select c.Confirmacao.IdNota).ToArray();
				// IdContrato is read from the apportionment first, so apportionment rows of one
				// invoice with different contracts count as several contracts. After this check
				// the grouping below can only yield one contract. For example, three rows with
				// contract 7 form one group {7: 3}, so 7 is used. A row with no contract makes
				// .Value throw, and the error is shown as a message.
				if (confirmacoesVM.Select(c => c.IdContrato).Distinct().Count() > 1) throw new Exception("Para esta operação selecione confirmações de apenas um contrato!");

				//Escolhe automaticamente o contrato para apropriação
				var idContrato = (from grupo in confirmacoesVM.GroupBy(c => c.IdContrato.Value)
								  select new { IdContrato = grupo.Key, Contagem = grupo.Count() }).OrderByDescending(c => c.Contagem).FirstOrDefault().IdContrato;

				//FATURA
				FaturaDTO novaFatura = Vendas.CriaFaturaDeNotasFiscaisDeSaida(Login.SessionId, idsDasNotas, idContrato);

				// The cursor is restored before the invoice dialog opens; finally resets it again.
				view.showDefaultCursor();

				// If the invoice dialog is cancelled, the rows keep their previous invoice id.
				if (!view.EditaFatura(novaFatura, false)) return;

				// The id is written to both the confirmation and any apportionment because
				// IdFatura reads the apportionment first. Notifying IdFatura refreshes each row.
				foreach (var confirmacaoVM in confirmacoesVM) {
					confirmacaoVM.Confirmacao.IdFatura = novaFatura.Id;
					if (confirmacaoVM.Apropriacao != null) confirmacaoVM.Apropriacao.IdFatura = novaFatura.Id;
					confirmacaoVM.Notify("IdFatura");
				}

				Confirmacoes.ResetBindings();
			} catch (Exception ex) {
				view.showMessage(ex);
				return;
			} finally {
				view.showDefaultCursor();
			}
		}
		public void DispensaConfirmacaoDeEntrega(IEnumerable<int> indices) {
			try {
				if (!IsConfirmacaoDeEntregaHabilitada) throw new Exception("Sem permissão!");
				// Count - 2 is the last data row, since the totals row sits at Count - 1.
				ValidadorDeIndices.Valida(indices, Confirmacoes.Count - 2);

				var confirmacoesDTO = from i in indices select Confirmacoes[i].Confirmacao;
				// The question comes before any server call, so answering no leaves everything
				// unchanged.
				if (!view.Confirma("Confirma a dispensa?")) return;

				var idsDasNotas = (from c in confirmacoesDTO select c.IdNota).ToArray();

				view.showWaitCursor();
				Vendas.DispensaConfirmacaoDeEntrega(Login.SessionId, idsDasNotas);
				// Flags are set only after the service call returns; if it throws, the rows keep
				// their old state.
				foreach (var confirmacaoDTO in confirmacoesDTO) confirmacaoDTO.IsDispensaConfirmacao = true;
				Confirmacoes.ResetBindings();
			} catch (ArgumentOutOfRangeException) {
				return;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void ConsultaHistoricoDaNota(IEnumerable<int> indices) {
			try {
				ValidadorDeIndices.Valida(indices, Confirmacoes.LastIndex - 1, true);

				var index = indices.First();
				var confirmacao = Confirmacoes[index].Confirmacao;

				string descricaoDaNota = $"Nota fiscal de saída {confirmacao.NumeroNotaFiscal}/{confirmacao.SerieNotaFiscal}";
				// The history is looked up by invoice id; the caption joins the invoice number and
				// series.
				view.ApresentaHistoricoDeTransacoes("NOTAS FISCAIS DE SAÍDA", confirmacao.IdNota, descricaoDaNota);
			} catch (Exception ex) {
				view.showMessage(ex);
			}
		}
		public void OrdenaConfirmacoes(string nomeDaPropriedade) => Confirmacoes.Sort(nomeDaPropriedade, 1);
		/// <summary>
		/// Hides the buttons, takes a new snapshot and saves the filter as JSON so the next load of
		/// Filtro starts from it, then reloads the rows and search.
		/// </summary>
		public void AplicaFiltro() {
			try {
				IsBotoesDoFiltroVisiveis = false;

				cloneDoFiltro = Filtro.Clona();
				Login.SetPreferencia("FiltroDeConfirmacoesDeEntrega", JsonConvert.SerializeObject(Filtro));
				recuperaConfirmacoes();
				carregaConfirmacoes();

				if (!string.IsNullOrWhiteSpace(textoParaBusca)) pesquisaConfirmacoes();
			} catch (Exception ex) {
				view.showMessage(ex);
			}
		}
		/// <summary>
		/// Restores the snapshot without reloading. Copia bypasses the property setters, so every
		/// property derived from the filter is notified by hand.
		/// </summary>
		public void CancelaFiltro() {
			IsBotoesDoFiltroVisiveis = false;

			FiltroDeConfirmacoesDeEntregaDTO.Copia(cloneDoFiltro, Filtro);
			notify("IsFiltrarEmpresas");
			notify("IsFiltrarInscricoesEstaduais");
			notify("IsFiltrarClientes");
			notify("DescricaoDoPeriodo");
			notify("NomesDasEmpresas");
			notify("NomesDasInscricoesEstaduais");
			notify("NomesDosClientes");
		}
		public void SelecionaPeriodo() {
			try {
				view.showWaitCursor();

				// Edits a clone so a cancelled dialog leaves the filter's period as it was; Copy
				// then writes into the existing period object.
				var periodo = Filtro.Periodo.Clone();

				if (!view.EditaPeriodo(periodo)) return;

				BasicPeriodoDTO.Copy(periodo, Filtro.Periodo);

				notify("DescricaoDoPeriodo");
				IsBotoesDoFiltroVisiveis = true;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void SelecionaEmpresas() {
			try {
				view.showWaitCursor();

				var empresasSelecionadas = view.SelecionaEmpresas(Empresas, Filtro.IdsEmpresas);
				// null means the dialog was cancelled. An empty selection still turns company
				// filtering on and shows the caption "Empresas".
				if (empresasSelecionadas == null) return;

				Filtro.IdsEmpresas = (from e in empresasSelecionadas select e.Id).ToList();
				Filtro.IsFiltrarEmpresas = true;

				notify("NomesDasEmpresas");
				IsBotoesDoFiltroVisiveis = true;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void SelecionaInscricoesEstaduais() {
			try {
				view.showWaitCursor();

				// Built from InscricoesEstaduais, so only active registrations of the selected
				// companies are offered. Captions add the company name, the list is sorted, and
				// current ids are pre-selected.
				var selectable = new ExtendedSelectableList();
				foreach (var i in InscricoesEstaduais) {
					selectable.Add(new SelectableItem() {
						Caption = $"{i.NomeDaEmpresa} - {i.Numero} - Série {i.SerieNF}",
						Id = i.Id,
						Objeto = i
					});
				}
				selectable.Sort("Caption");
				selectable.ApplySelectedIds(Filtro.IdsInscricoesEstaduais);

				var idsDasInscricoesEstaduais = view.SelecionaMultiplosItens("Selecione as inscrições estaduais", selectable, Filtro.IdsInscricoesEstaduais, true);
				if (idsDasInscricoesEstaduais == null) return;

				Filtro.IdsInscricoesEstaduais = idsDasInscricoesEstaduais;
				Filtro.IsFiltrarInscricoesEstaduais = true;

				notify("NomesDasInscricoesEstaduais");
				IsBotoesDoFiltroVisiveis = true;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void SelecionaClientes() {
			try {
				view.showWaitCursor();

				var idsDosClientes = view.SelecionaClientesFornecedores(Clientes, Filtro.IdsClientes);
				// null means the dialog was cancelled; any other list, even an empty one, replaces
				// the client ids.
				if (idsDosClientes == null) return;

				Filtro.IdsClientes = idsDosClientes;
				Filtro.IsFiltrarClientes = true;

				notify("NomesDosClientes");
				IsBotoesDoFiltroVisiveis = true;
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		public void FiltraConfirmacoesComAutoFiltro(string nomeDaPropriedade) {
			try {
				// The dialog edits a clone, so cancelling leaves the active options unchanged; an
				// accepted clone is copied back into options before the filters run.
				var options = filterManager.GetOptions(nomeDaPropriedade);
				var cloneDasOpcoesDeFiltragem = CloneObject<SelectableList>.Clone(options);

				if (!view.SelecionaOpcoesDeAutoFiltro(cloneDasOpcoesDeFiltragem)) return;

				CloneObject<SelectableList>.Clone(cloneDasOpcoesDeFiltragem, ref options);

				filterManager.ApplyFilters();

				// A new totals row is appended so totals cover only the rows that pass the filter;
				// the text search is then applied on top.
				Confirmacoes.Replace(filterManager.FilteredData.ToList());
				Confirmacoes.AddItem(new SumarioVM(Confirmacoes));

				if (!string.IsNullOrWhiteSpace(textoParaBusca)) pesquisaConfirmacoes();
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		/// <summary>
		/// Returns false before the first load, while filterManager is still null.
		/// </summary>
		public bool FiltroAtivado(string nomeDaPropriedade) => filterManager == null ? false : filterManager.IsFiltered(nomeDaPropriedade);

		/// <summary>
		/// Posts the live filter, so a pending edit not yet applied is also used when Atualiza
		/// runs. On failure the message is shown and confirmacoes keeps its previous value.
		/// </summary>
		private void recuperaConfirmacoes() {
			try {
				view.showWaitCursor();
				confirmacoes = RestClient.Post<ConfirmacoesDeEntregaDTO>("VendasAPI/ListaConfirmacoesDeEntrega", Filtro);
				confirmacoes.Denormaliza();
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				view.showDefaultCursor();
			}
		}
		/// <summary>
		/// Events are suspended while rows are rebuilt so the grid refreshes once at the end. A
		/// confirmation with null Apropriacoes gives one row, each apportionment gives its own row,
		/// and an empty list gives none.
		/// </summary>
		private void carregaConfirmacoes() {
			try {
				Confirmacoes.RaiseListChangedEvents = false;
				Confirmacoes.ClearAll();

				foreach (var confirmacao in confirmacoes.Confirmacoes) {
					if (confirmacao.Apropriacoes == null)
						Confirmacoes.AddItem(new ConfirmacaoVM(confirmacao, null));
					else {
						foreach (var apropriacao in confirmacao.Apropriacoes)
							Confirmacoes.AddItem(new ConfirmacaoVM(confirmacao, apropriacao));
					}
				}

				filterManager = new FilterManager<ConfirmacaoVM>(Confirmacoes.ToList());

				// The totals row must stay last: SumarioVM, the index bounds and adapta's
				// Confirmacoes.Last() all depend on it.
				Confirmacoes.AddItem(new SumarioVM(Confirmacoes));
				Confirmacoes.RaiseListChangedEvents = true;
				Confirmacoes.ResetBindings();
			} catch (Exception ex) {
				view.showMessage(ex);
			}
		}
		/// <summary>
		/// Copies the invoice header and the edited item onto the confirmation. Exit gross and
		/// discounts come from the exit classification, but exit net is the item quantity. For
		/// example, base 1000 with discounts 20 and 15 gives gross 1000 and discounts 35, while net
		/// is the item's quantity, not 965.
		/// </summary>
		void adapta(NotaFiscalDeSaidaDTO notaDTO, NotaFiscalDeSaidaDTO.ItemDTO itemDeNotaDTO, ConfirmacaoDeEntregaDTO.Item itemDeConfirmacaoDTO, ConfirmacoesDeEntregaDTO.Confirmacao confirmacao) {
			confirmacao.AbreviaturaDaUnidadeDeMedida = itemDeNotaDTO.AbreviaturaDaUnidadeDeMedida;
			confirmacao.DataDeSaida = notaDTO.DataDeSaida;
			confirmacao.IdCliente = notaDTO.IdCliente;
			confirmacao.IdContrato = itemDeNotaDTO.IdContratoDeVendaDeGraos;
			confirmacao.IdEmpresa = notaDTO.IdEmpresa;
			// A missing state registration becomes 0.
			confirmacao.IdInscricaoEstadual = notaDTO.IdInscricaoEstadual ?? 0;
			confirmacao.IdItemDeEstoque = itemDeNotaDTO.ItemDeEstoque.Id;
			confirmacao.IdLocalDeArmazenagem = itemDeNotaDTO.IdLocalDeArmazenagem;
			confirmacao.IdNaturezaDaOperacao = notaDTO.IdNaturezaDeOperacao;
			confirmacao.IsDispensaConfirmacao = notaDTO.DispensaConfirmacao;
			confirmacao.NomeDaEmpresa = notaDTO.NomeDaEmpresa;
			confirmacao.NomeDaNaturezaDaOperacao = notaDTO.NaturezaDeOperacao.Descricao;
			confirmacao.NomeDoCliente = notaDTO.NomeDoCliente;
			confirmacao.NomeDoItemDeEstoque = itemDeNotaDTO.ItemDeEstoque.Nome;
			confirmacao.NomeDoLocalDeArmazenagem = itemDeNotaDTO.NomeDoLocalDeArmazenagem;
			confirmacao.NumeroDaInscricaoEstadual = notaDTO.NumeroDaInscricaoEstadual;
			confirmacao.NumeroDoContrato = itemDeNotaDTO.NumeroDoContrato;
			confirmacao.NumeroNotaFiscal = notaDTO.NumeroNotaFiscal;
			confirmacao.PlacaDoVeiculo = notaDTO.PlacaDoVeiculo;
			confirmacao.QuantidadeBrutaSaida = itemDeConfirmacaoDTO?.ClassificacaoDeSaida?.QuantidadeBase ?? 0;
			confirmacao.QuantidadeDescontosSaida = itemDeConfirmacaoDTO?.ClassificacaoDeSaida == null ? 0 : (from i in itemDeConfirmacaoDTO.ClassificacaoDeSaida.Itens select i.QuantidadeDesconto).Sum();
			confirmacao.QuantidadeLiquidaSaida = itemDeNotaDTO.Quantidade;
			confirmacao.SerieNotaFiscal = notaDTO.SerieNotaFiscal;
			confirmacao.ValorLiquidoSaida = itemDeNotaDTO.ValorLiquido;
		}
		/// <summary>
		/// Refreshes the confirmed quantities and value of one row from the edited delivery
		/// confirmation, matching the item by IdItemDeNota. Setting the delivery date also clears
		/// the dispensation flag.
		/// </summary>
		void adapta(ConfirmacaoDeEntregaDTO confirmacaoDTO, ConfirmacaoVM confirmacaoVM) {
			var confirmacaoDoItemDTO = confirmacaoDTO.Itens.FirstOrDefault(i => i.IdItemDeNota == confirmacaoVM.Confirmacao.IdItemDeNota);
			var quantidadeBruta = confirmacaoDoItemDTO?.ClassificacaoDeEntrada?.QuantidadeBase ?? 0;
			var quantidadeDescontos = confirmacaoDoItemDTO?.ClassificacaoDeEntrada == null ? 0 : (from i in confirmacaoDoItemDTO.ClassificacaoDeEntrada.Itens select i.QuantidadeDesconto).Sum();
			confirmacaoVM.Confirmacao.DataDaConfirmacaoDeEntrega = confirmacaoDTO.DataDaEntrega;
			confirmacaoVM.Confirmacao.IsDispensaConfirmacao = false;
			// When the entry classification has no positive base quantity, this item's entry
			// quantity is used.
			confirmacaoVM.Confirmacao.QuantidadeBrutaConfirmada = quantidadeBruta > 0 ? quantidadeBruta : confirmacaoDoItemDTO?.QuantidadeEntrada ?? 0;
			confirmacaoVM.Confirmacao.QuantidadeDescontosConfirmada = quantidadeDescontos;
			// Net is gross minus discounts when a classification exists. For example, 1000 gross
			// with 35 in discounts gives 965. Otherwise it is the same entry quantity as the gross.
			confirmacaoVM.Confirmacao.QuantidadeLiquidaConfirmada = quantidadeBruta <= 0 ? confirmacaoDoItemDTO?.QuantidadeEntrada ?? 0 :
															 quantidadeBruta - quantidadeDescontos.Value;
			confirmacaoVM.Confirmacao.ValorLiquidoConfirmado = confirmacaoDoItemDTO.ValorTotalEntrada;

			// The apportionment is matched by the row's current contract; with none, it is cleared
			// and the row falls back to whole-confirmation values. The criterion and invoice id
			// are read from the row before it is replaced.
			var apropriacao = confirmacaoVM.IdContrato == null || confirmacaoDoItemDTO.ApropriacoesPorContrato == null || !confirmacaoDoItemDTO.ApropriacoesPorContrato.Any() ? null : confirmacaoDoItemDTO.ApropriacoesPorContrato.FirstOrDefault(a => a.IdContrato == confirmacaoVM.IdContrato);
			confirmacaoVM.Apropriacao = apropriacao == null ? null :
											new ApropriacaoPorContrato() {
												CriterioDePesoEClassificacao = confirmacaoVM.CriterioPesoEClassificacao,
												IdApropriacao = apropriacao.Id,
												IdContrato = apropriacao.IdContrato,
												IdFatura = confirmacaoVM.IdFatura,
												IdItemDeConfirmacaoDeEntrega = apropriacao.IdItemDeConfirmacaoDeEntrega,
												NumeroDoContrato = apropriacao.NumeroDoContrato,
												NumeroDoContratoDoCliente = apropriacao.NumeroDoContratoDoCliente,
												Percentagem = apropriacao.Percentagem,
												Quantidade = apropriacao.Quantidade
											};

			// The totals row is notified too, since its sums read this row.
			confirmacaoVM.NotifyAll();
			Confirmacoes.Last().NotifyAll();
		}
		/// <summary>
		/// Search runs with events suspended; finally turns them back on and resets bindings even
		/// when the search throws.
		/// </summary>
		void pesquisaConfirmacoes() {
			try {
				view.showWaitCursor();
				Confirmacoes.RaiseListChangedEvents = false;
				Confirmacoes.Search(TextoParaBusca, 1);
			} catch (Exception ex) {
				view.showMessage(ex);
			} finally {
				Confirmacoes.RaiseListChangedEvents = true;
				Confirmacoes.ResetBindings();
				view.showDefaultCursor();
			}
		}

		/// <summary>
		/// One grid row. It wraps a Confirmacao and, optionally, one contract apportionment.
		/// Contract and invoice fields prefer the apportionment, and confirmed gross, discounts and
		/// value are scaled by its percentage.
		/// </summary>
		public class ConfirmacaoVM : VmBase {
			ApropriacaoPorContrato apropriacao;

			public Confirmacao Confirmacao { get; }
			public ApropriacaoPorContrato Apropriacao {
				get { return apropriacao; }
				set {
					// Every derived property depends on the apportionment, so each one is notified
					// when it changes.
					if (object.Equals(apropriacao, value)) return;
					apropriacao = value;

					notify("IdContrato");
					notify("IdFatura");
					notify("NumeroDoContrato");
					notify("NumeroDoContratoDoCliente");
					notify("CriterioPesoEClassificacao");
					notify("QuantidadeBrutaConfirmada");
					notify("QuantidadeDescontosConfirmada");
					notify("QuantidadeLiquidaConfirmada");
					notify("DiferencaQuantidade");
					notify("CorDiferencaQuantidade");
					notify("ValorLiquidoConfirmado");
					notify("DiferencaValor");
					notify("CorDiferencaValor");
					notify("Apropriacao");
				}
			}

			public virtual DateTime? DataDeSaida => Confirmacao.DataDeSaida;
			public virtual int? NumeroNotaFiscal => Confirmacao.NumeroNotaFiscal.ToInt();
			public virtual string SerieNotaFiscal => Confirmacao.SerieNotaFiscal;
			public virtual int? IdContrato => Apropriacao?.IdContrato ?? Confirmacao.IdContrato;
			public virtual int? IdFatura => Apropriacao != null ? Apropriacao.IdFatura : Confirmacao.IdFatura;
			public virtual string NomeDaEmpresa => Confirmacao.NomeDaEmpresa;
			public virtual string NumeroDaInscricaoEstadual => Confirmacao.NumeroDaInscricaoEstadual;
			public virtual string NomeDaNaturezaDaOperacao => Confirmacao.NomeDaNaturezaDaOperacao;
			public virtual string NomeDoItemDeEstoque => Confirmacao.NomeDoItemDeEstoque;
			public virtual string AbreviaturaDaUnidadeDeMedida => Confirmacao.AbreviaturaDaUnidadeDeMedida;
			public virtual string NomeDoCliente => Confirmacao.NomeDoCliente;
			public virtual string CnpjCpfDoCliente => Confirmacao.CnpjDoCliente.FormataCnpjCpf();
			public virtual string NumeroDoContrato => Apropriacao != null ? Apropriacao.NumeroDoContrato : Confirmacao.NumeroDoContrato;
			public virtual string NumeroDoContratoDoCliente => Apropriacao != null ? Apropriacao.NumeroDoContratoDoCliente : Confirmacao.NumeroDoContratoDoCliente;
			public virtual string CriterioPesoEClassificacao => Apropriacao != null ? Apropriacao.CriterioDePesoEClassificacao : Confirmacao.CriterioPesoEClassificacao;
			public virtual string PlacaDoVeiculo => Confirmacao.PlacaDoVeiculo;
			public virtual string NomeDoLocalDeArmazenagem => Confirmacao.NomeDoLocalDeArmazenagem;
			public virtual decimal? QuantidadeBrutaSaida => Confirmacao.QuantidadeBrutaSaida;
			public virtual decimal? QuantidadeDescontosSaida => Confirmacao.QuantidadeDescontosSaida;
			public virtual decimal? QuantidadeLiquidaSaida => Confirmacao.QuantidadeLiquidaSaida;
			public virtual decimal ValorLiquidoSaida => Confirmacao.ValorLiquidoSaida;
			/// <summary>
			/// For example, 12500 over a net exit quantity of 250 gives 50.00; a null or zero
			/// quantity gives 0.
			/// </summary>
			public virtual decimal PrecoUnitarioSaida => Confirmacao.QuantidadeLiquidaSaida == null || Confirmacao.QuantidadeLiquidaSaida == 0 ? 0M : decimal.Round(Confirmacao.ValorLiquidoSaida / Confirmacao.QuantidadeLiquidaSaida.Value, 2);
			public virtual string IsDispensaConfirmacao => Confirmacao.IsDispensaConfirmacao ? "Sim" : "Não";
			public virtual DateTime? DataDaConfirmacaoDeEntrega => Confirmacao.DataDaConfirmacaoDeEntrega;
			/// <summary>
			/// For example, confirmed gross 1000 with Percentagem 40 gives 400.00; discounts and
			/// value scale the same way, while net uses the apportioned Quantidade directly.
			/// </summary>
			public virtual decimal? QuantidadeBrutaConfirmada => Apropriacao == null || !Confirmacao.QuantidadeBrutaConfirmada.HasValue ? Confirmacao.QuantidadeBrutaConfirmada : decimal.Round((Confirmacao.QuantidadeBrutaConfirmada.Value * Apropriacao.Percentagem) / 100, 2);
			public virtual decimal? QuantidadeDescontosConfirmada => Apropriacao == null || !Confirmacao.QuantidadeDescontosConfirmada.HasValue ? Confirmacao.QuantidadeDescontosConfirmada : decimal.Round((Confirmacao.QuantidadeDescontosConfirmada.Value * Apropriacao.Percentagem) / 100, 2);
			public virtual decimal? QuantidadeLiquidaConfirmada => Apropriacao?.Quantidade ?? Confirmacao.QuantidadeLiquidaConfirmada;
			public virtual decimal? ValorLiquidoConfirmado => Apropriacao == null ? Confirmacao.ValorLiquidoConfirmado : Confirmacao.ValorLiquidoConfirmado == null ? default(decimal?) : decimal.Round((Confirmacao.ValorLiquidoConfirmado.Value * Apropriacao.Percentagem) / 100, 2);
			/// <summary>
			/// Uses the unscaled whole confirmation, so each apportionment row of an item shows the
			/// same price; for example, 5000 over 1000 gives 5.00.
			/// </summary>
			public virtual decimal PrecoUnitarioConfirmado => Confirmacao.ValorLiquidoConfirmado == null || Confirmacao.QuantidadeLiquidaConfirmada == null || Confirmacao.QuantidadeLiquidaConfirmada == 0 ? 0M :
															  decimal.Round(Confirmacao.ValorLiquidoConfirmado.Value / Confirmacao.QuantidadeLiquidaConfirmada.Value, 2);
			/// <summary>
			/// For example, confirmed net 965 minus exit net 1000 gives -35, which is shown in red.
			/// </summary>
			public virtual decimal? DiferencaQuantidade => QuantidadeLiquidaConfirmada == null || QuantidadeLiquidaSaida == null ? default(decimal?) : QuantidadeLiquidaConfirmada.Value - QuantidadeLiquidaSaida.Value;
			public virtual decimal? DiferencaValor => ValorLiquidoConfirmado == null ? default(decimal?) : ValorLiquidoConfirmado.Value - ValorLiquidoSaida;

			/// <summary>
			/// A null difference compares false with 0, so it is coloured red as well.
			/// </summary>
			public virtual Color CorDiferencaQuantidade => DiferencaQuantidade >= 0 ? Color.Black : Color.Red;
			public virtual Color CorDiferencaValor => DiferencaValor >= 0 ? Color.Black : Color.Red;

			/// <summary>
			/// Leaves Confirmacao null; SumarioVM relies on this constructor, which is why every
			/// virtual property is overridden there.
			/// </summary>
			public ConfirmacaoVM() {
			}
			public ConfirmacaoVM(Confirmacao confirmacao, ApropriacaoPorContrato apropriacao) {
				Confirmacao = confirmacao;
				Apropriacao = apropriacao;
			}
		}

		/// <summary>
		/// Totals row. It reads the live list it sits in, so its sums follow later edits, removals
		/// and filtering without being rebuilt.
		/// </summary>
		public class SumarioVM : ConfirmacaoVM {
			readonly ExtendedBindingList<ConfirmacaoVM> confirmacoesVM;
			/// <summary>
			/// Take(Count - 1) drops the last item, which is this row itself.
			/// </summary>
			IEnumerable<ConfirmacaoVM> Confirmacoes => confirmacoesVM.Take(confirmacoesVM.Count - 1);

			public override DateTime? DataDeSaida => null;
			public override int? NumeroNotaFiscal => null;
			public override string SerieNotaFiscal => null;
			public override int? IdContrato => null;
			public override int? IdFatura => null;
			public override string NomeDaEmpresa => null;
			public override string NumeroDaInscricaoEstadual => null;
			public override string NomeDaNaturezaDaOperacao => null;
			public override string NomeDoItemDeEstoque => null;
			public override string AbreviaturaDaUnidadeDeMedida => null;
			public override string NomeDoCliente => null;
			public override string CnpjCpfDoCliente => null;
			public override string NumeroDoContrato => null;
			public override string NumeroDoContratoDoCliente => null;
			public override string CriterioPesoEClassificacao => null;
			public override string PlacaDoVeiculo => null;
			public override string NomeDoLocalDeArmazenagem => null;
			/// <summary>
			/// Sum over decimal? skips null values; any exception during the sum gives null.
			/// </summary>
			public override decimal? QuantidadeBrutaSaida { get { try { return (from c in Confirmacoes select c.QuantidadeBrutaSaida).Sum(); } catch { return null; } } }
			public override decimal? QuantidadeDescontosSaida { get { try { return (from c in Confirmacoes select c.QuantidadeDescontosSaida).Sum(); } catch { return null; } } }
			public override decimal? QuantidadeLiquidaSaida { get { try { return (from c in Confirmacoes select c.QuantidadeLiquidaSaida).Sum(); } catch { return null; } } }
			public override decimal ValorLiquidoSaida { get { try { return (from c in Confirmacoes select c.ValorLiquidoSaida).Sum(); } catch { return 0M; } } }
			/// <summary>
			/// Dividing by a zero or null quantity throws and yields 0; for example, 25000 over 500
			/// gives 50.00.
			/// </summary>
			public override decimal PrecoUnitarioSaida { get { try { return Math.Round((ValorLiquidoSaida / QuantidadeLiquidaSaida.Value), 2); } catch { return 0M; } } }
			public override string IsDispensaConfirmacao => null;
			public override DateTime? DataDaConfirmacaoDeEntrega => null;
			public override decimal? QuantidadeBrutaConfirmada { get { try { return (from c in Confirmacoes select c.QuantidadeBrutaConfirmada).Sum(); } catch { return null; } } }
			public override decimal? QuantidadeDescontosConfirmada { get { try { return (from c in Confirmacoes select c.QuantidadeDescontosConfirmada).Sum(); } catch { return null; } } }
			public override decimal? QuantidadeLiquidaConfirmada { get { try { return (from c in Confirmacoes select c.QuantidadeLiquidaConfirmada).Sum(); } catch { return null; } } }
			public override decimal? ValorLiquidoConfirmado { get { try { return (from c in Confirmacoes select c.ValorLiquidoConfirmado).Sum(); } catch { return null; } } }
			public override decimal PrecoUnitarioConfirmado { get { try { return Math.Round(ValorLiquidoConfirmado.Value / QuantidadeLiquidaConfirmada.Value, 2); } catch { return 0M; } } }
			/// <summary>
			/// Differences are summed per row, with a missing value counting as 0, rather than
			/// taken from the column totals. Rows (965, 1000) and (null, 800) give -35, not 965 -
			/// 1800.
			/// </summary>
			public override decimal? DiferencaQuantidade { get { try { return (from c in Confirmacoes select (c.QuantidadeLiquidaConfirmada == null || c.QuantidadeLiquidaSaida == null) ? 0 : c.QuantidadeLiquidaConfirmada.Value - c.QuantidadeLiquidaSaida.Value).Sum(); } catch { return null; } } }
			public override decimal? DiferencaValor { get { try { return (from c in Confirmacoes select (c.ValorLiquidoConfirmado == null) ? 0 : c.ValorLiquidoConfirmado.Value - c.ValorLiquidoSaida).Sum(); } catch { return null; } } }
			public override Color CorDiferencaQuantidade => DiferencaQuantidade >= 0 ? Color.Black : Color.Red;
			public override Color CorDiferencaValor => DiferencaValor >= 0 ? Color.Black : Color.Red;

			/// <summary>
			/// notasVM must be the same list this row is appended to, or the Take above would
			/// exclude the wrong item.
			/// </summary>
			public SumarioVM(ExtendedBindingList<ConfirmacaoVM> notasVM) {
				confirmacoesVM = notasVM;
			}
		}
	}
}
