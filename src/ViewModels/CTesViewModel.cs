/*
 * Backs a screen that lists CT-e records fetched from a REST service and runs single-record or
 * batch actions on the rows the user selects. The filter is kept in filtro, restored from a saved
 * user preference at construction and written back on apply, while cloneDoFiltro holds the last
 * applied state that cancelling returns to. Atualiza posts the filter, keeps the raw result in
 * ctes and wraps each entry in a CTeVM row of CTes, and inserts and deletions change both
 * collections so they stay in step. Transmit, status query, cancel, DACTE, XML and email actions
 * reload the full record by id, build it with CTeBuilder, post the outcome back to the service and
 * refresh only the affected row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using DataTransfer.DTO;
using Domain.selectable;
using Facilities.Caches;
using Facilities.classes;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GRCTe.CTe;
using GarraNo.Builders;
using GarraNo.Interfaces;
using Infra.Email;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using static Constants.Constants.VariaveisDeCTe;

namespace GarraNo.ViewModels
{
	/// <summary>
	/// View model for the CT-e list screen: exposes the filter fields, the rows, permission flags
	/// and one public method per toolbar action, each of which reports its own errors through
	/// viewServices instead of throwing.
	/// </summary>
	public class CTesViewModel : VmBase, ISearchable
	{
		private readonly ICTesView view;
		/// <summary>
		/// Live filter, edited by the bound properties and sent as the body of the list request.
		/// </summary>
		private FiltroDeCTesDTO filtro;
		/// <summary>
		/// Snapshot of the filter taken at construction and at each successful apply; CancelaFiltro
		/// goes back to it.
		/// </summary>
		private FiltroDeCTesDTO cloneDoFiltro;
		private readonly IViewServices viewServices = new ViewServices();
		/// <summary>
		/// Raw list returned by the service; its CTes list holds the same entries the rows wrap, so
		/// insertions and removals must touch both.
		/// </summary>
		private CTesDTO ctes;

		/// <summary>
		/// Holds "Visible" or "Collapsed": every filter field setter that changes a value makes it
		/// "Visible", and applying or cancelling the filter collapses it again.
		/// </summary>
		public string VisibilidadeBotoesDoFiltro
		{
			get => visibilidadeBotoesDoFiltro;
			set
			{
				if (String.Equals(visibilidadeBotoesDoFiltro, value, StringComparison.Ordinal)) return;
				visibilidadeBotoesDoFiltro = value;
				Notify(nameof(VisibilidadeBotoesDoFiltro));
			}
		}
		private string visibilidadeBotoesDoFiltro = "Collapsed";

		/// <summary>
		/// Each flag calls Login.PodeAcessar on every read, so a permission change is picked up the
		/// next time the flag is read.
		/// </summary>
		public bool IsInclusaoPermitida => Login.PodeAcessar((int) Operacoes.IncluirCTes);
		public bool IsAlteracaoPermitida => Login.PodeAcessar((int) Operacoes.AlterarCTes);
		public bool IsExclusaoPermitida => Login.PodeAcessar((int) Operacoes.ExcluirCTes);
		public bool IsTransmissaoPermitida => Login.PodeAcessar((int) Operacoes.TransmitirCTes);
		public bool IsCancelamentoPermitido => Login.PodeAcessar((int) Operacoes.CancelarCTes);
		public bool IsEnvioPorEmailPermitido => Login.PodeAcessar((int) Operacoes.EnviarCTesPorEmail);
		public bool IsAlteracaoDeParametrosDeEmailPermitida => Login.PodeAcessar((int) Operacoes.AlterarParametrosDeEmailParaCTes);

		/// <summary>
		/// An unset start date is DateTime.MinValue and shows as an empty string. The setter
		/// compares against the formatted current value, so typing the same date again neither
		/// reveals the filter buttons nor revalidates.
		/// </summary>
		public string DataInicial
		{
			get => (filtro.Periodo.DataInicial == DateTime.MinValue) ? String.Empty : filtro.Periodo.DataInicial.ToString("dd/MM/yyyy");
			set
			{
				if (String.Equals(DataInicial, value, StringComparison.Ordinal)) return;
				filtro.Periodo.DataInicial = value.FormatAndParse();
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors(nameof(DataInicial));
				// Only this field's errors are cleared and rechecked; the end date's "before
				// start" check does not run again until DataFinal is set or the filter is applied.
				validaDataInicial();
				Notify(nameof(DataInicial));
			}
		}

		/// <summary>
		/// Same scheme as DataInicial, with an extra rule in validaDataFinal that the end may not
		/// precede the start.
		/// </summary>
		public string DataFinal
		{
			get => (filtro.Periodo.DataFinal == DateTime.MinValue) ? String.Empty : filtro.Periodo.DataFinal.ToString("dd/MM/yyyy");
			set
			{
				if (String.Equals(DataFinal, value, StringComparison.Ordinal)) return;
				filtro.Periodo.DataFinal = value.FormatAndParse();
				VisibilidadeBotoesDoFiltro = "Visible";
				RemoveErrors(nameof(DataFinal));
				validaDataFinal();
				Notify(nameof(DataFinal));
			}
		}
		
		/// <summary>
		/// Reassigning the list recomputes the "any company" flag: it is true when nothing or every
		/// cached company is selected. With 3 companies cached, picking 3 gives true, picking 2
		/// gives false, and an empty list gives true.
		/// </summary>
		public IEnumerable<int> IdsEmpresasSelecionadas
		{
			get => filtro.IdsEmpresas;
			set
			{
				if (Equals(IdsEmpresasSelecionadas, value)) return;
				filtro.IdsEmpresas = value;
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				VisibilidadeBotoesDoFiltro = "Visible";
				Notify(nameof(IdsEmpresasSelecionadas));
			}
		}
	
		/// <summary>
		/// Display text for the company picker, stored in the filter so it is saved and restored
		/// together with the ids.
		/// </summary>
		public string NomesDasEmpresasSelecionadas
		{
			get => filtro.NomesDasEmpresas;
			set
			{
				if (String.Equals(NomesDasEmpresasSelecionadas, value, StringComparison.Ordinal)) return;
				filtro.NomesDasEmpresas = value;
				Notify(nameof(NomesDasEmpresasSelecionadas));
			}
		}

		/// <summary>
		/// Visible rows; sorting and text search run directly on this collection.
		/// </summary>
		public ExtendedObservableCollection<CTeVM> CTes
		{
			get => cTes;
			set
			{
				if (Equals(cTes, value)) return;
				cTes = value;
				Notify(nameof(CTes));
			}
		}
		private ExtendedObservableCollection<CTeVM> cTes = new ExtendedObservableCollection<CTeVM>();

		/// <summary>
		/// Set by the view from the grid selection; null until the first selection, which is why
		/// each action checks for both null and empty.
		/// </summary>
		public List<CTeVM> CTesSelecionados
		{
			get => cTesSelecionados;
			set
			{
				if (Equals(cTesSelecionados, value)) return;
				cTesSelecionados = value;
				Notify(nameof(CTesSelecionados));
			}
		}
		private List<CTeVM> cTesSelecionados;

		/// <summary>
		/// Read from the system parameter cache on each access and passed to every
		/// CTeBuilder.BuildCTe call below.
		/// </summary>
		public string CnpjsCpfsAutorizados => Cache.ParametroDeSistemaCache.ValorDeParametro("AUT_XML_CTES");

		/// <summary>
		/// A new list ordered by name on each read; its Count is the "all companies" threshold used
		/// for IsIncluirQualquerEmpresa.
		/// </summary>
		public List<EmpresaDTO> Empresas => Cache.EmpresaCache.Empresas.OrderBy(e => e.Nome).ToList();
		
		public CTesViewModel(ICTesView view)
		{
			this.view = view;
			// The filter must exist before any bound property is read, since the date and company
			// getters dereference filtro directly.
			inicializaFiltro();
		}

		/// <summary>
		/// Both steps report their own errors instead of throwing, so the default cursor is
		/// restored even when loading fails.
		/// </summary>
		public void Atualiza()
		{
			viewServices.ShowWaitCursor();
			recuperaCTes();
			carregaCTes();
			viewServices.ShowDefaultCursor();
		}

		public void AplicaFiltro()
		{
			try
			{
				// Validation clears every error first, so only the current state of both dates
				// counts; with any error the filter buttons stay visible and nothing is saved or
				// loaded.
				validaFiltro();
				if (HasErrors) return;
				VisibilidadeBotoesDoFiltro = "Collapsed";
				// The snapshot is taken before saving and loading so CancelaFiltro returns to
				// these exact values even if the reload fails.
				cloneDoFiltro = filtro.Clona();
				// Saved as JSON under "FiltroDeCTes", the same key inicializaFiltro reads when the
				// screen is next constructed.
				Login.SetPreferencia("FiltroDeCTes", Newtonsoft.Json.JsonConvert.SerializeObject(filtro));
				Atualiza();
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
		}

		public void CancelaFiltro()
		{
			try
			{
				VisibilidadeBotoesDoFiltro = "Collapsed";
				// Copia receives the snapshot from the last apply (or from construction) and the
				// live filter; the notifications that follow make every bound filter field read
				// the values again.
				FiltroDeCTesDTO.Copia(cloneDoFiltro, filtro);
				notify(nameof(DataInicial));
				notify(nameof(DataFinal));
				notify(nameof(IdsEmpresasSelecionadas));
				notify(nameof(NomesDasEmpresasSelecionadas));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
		}

		public void Ordena(string nomeDaPropriedade)
		{
			try
			{
				viewServices.ShowWaitCursor();
				CTes.Sort(nomeDaPropriedade);
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Lets the user create a CT-e: picks an active state registration that has a CT-e series,
		/// builds a default document from company data and saved preferences, and adds a row only
		/// if the editor confirms.
		/// </summary>
		public void IncluiCTe()
		{
			try
			{
				if (!IsInclusaoPermitida)
					throw new Exception("Sem permissão!");
				viewServices.ShowWaitCursor();
				var inscricoesEstaduais = Vendas.ListaInscricoesEstaduais(Login.SessionId);
				viewServices.ShowDefaultCursor();
				if (!inscricoesEstaduais.Any()) throw new Exception("Não há inscrições estaduais cadastradas!");

				// Only active registrations with a non-blank CT-e series qualify, ordered by
				// number so the picker lists them in a stable order.
				var inscricoesComSerieDeCTe = inscricoesEstaduais
					.Where(i => i.Ativa && !String.IsNullOrWhiteSpace(i.SerieCTe))
					.OrderBy(i => i.Numero).ToList();
				if (!inscricoesComSerieDeCTe.Any()) throw new Exception("Não há inscrições ativas com série de CT-e no cadastro!");

				InscricaoEstadualDTO inscricao;
				// With exactly one candidate the picker is skipped; with several, closing the
				// picker (null) ends the action silently.
				if (inscricoesComSerieDeCTe.Count == 1)
					inscricao = inscricoesComSerieDeCTe.First();
				else
				{
					viewServices.ShowDefaultCursor();
					inscricao = view.SelecionaInscricaoEstadual(inscricoesComSerieDeCTe, 0);
					if (inscricao == null) return;
				}

				var empresa = Cache.EmpresaCache.Consulta(inscricao.IdEmpresa);
				if (empresa == null) throw new Exception("Empresa não encontrada!");

				// Without a "PreferenciasCTes" preference the builder gets an empty
				// PreferenciasCTeDTO instead of null.
				var preferencias = Login.GetPreferencia("PreferenciasCTes");
				var preferenciasDeCTe = (preferencias == null)
					? new PreferenciasCTeDTO()
					: Newtonsoft.Json.JsonConvert.DeserializeObject<PreferenciasCTeDTO>(preferencias);

				viewServices.ShowWaitCursor();
				var cte = new CTeDTOBuilder().BuildCTe(empresa, inscricao, preferenciasDeCTe);
				viewServices.ShowDefaultCursor();

				if (!view.EditaCTe(cte))
					return;

				// A new list entry is appended to the raw list as well as to the rows, so this
				// relies on Atualiza having loaded ctes first.
				var item = new CTesDTO.CTeDTO();
				ctes.CTes.Add(item);
				// adapta fills the entry from the edited document; fields it does not set, such as
				// ProdutoPredominante and ValorTotalPrestacaoServico, keep their defaults on this
				// new row.
				adapta(cte, item);
				CTes.AddItem(new CTeVM(item));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		public void AlteraCTe()
		{
			try
			{
				if (!IsAlteracaoPermitida)
					throw new Exception("Sem permissão!");
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				// All single-record actions use the first selected row, after the count checks
				// above ensure there is exactly one.
				var itemVm = CTesSelecionados.First();

				viewServices.ShowWaitCursor();
				// The row carries only summary data, so the full document is fetched by id before
				// editing.
				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				viewServices.ShowDefaultCursor();

				if (cte == null) throw new Exception("CTe não encontrado!");
				if (!view.EditaCTe(cte))
					return;
				// The existing list entry is updated in place and NotifyAll makes every CTeVM
				// property be read again, because the row properties are read-only pass-throughs.
				adapta(cte, itemVm.CTe);
				itemVm.NotifyAll();
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Sends one pending CT-e to the tax authority and records the outcome on the server and in
		/// the row.
		/// </summary>
		public void TransmiteCTe()
		{
			try
			{
				if (!IsTransmissaoPermitida)
					throw new Exception("Sem permissão!");
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				var itemVm = CTesSelecionados.First();

				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				if (cte == null) throw new Exception("CTe não encontrado!");
				// Only records that are not yet transmitted, cancelled, authorized or closed may
				// be sent; a record already transmitted must go through ConsultaSituacaoDeCTe
				// instead.
				if (cte.IsTransmitido) throw new Exception("CTe já transmitido. Utilize a função 'Consultar situação'!");
				if (cte.IsCancelado) throw new Exception("O CTe está cancelado!");
				if (cte.IsAutorizado) throw new Exception("O CTe já foi autorizado!");
				if (cte.IsEncerrado) throw new Exception("O CTe já foi encerrado!");

				var inscricaoEstadual = Vendas.ConsultaInscricaoEstadual(Login.SessionId, cte.IdInscricaoEstadual);
				if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

				var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
				if (empresa == null) throw new Exception("Emitente não cadastrado!");
				// Transmission needs a digital certificate linked to the issuing company, so a
				// null certificate number stops here before any document is built.
				if (empresa.NumeroCertificadoCTe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");

				var retorno = new CTeBuilder()
					.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados)
					.Transmite(empresa, inscricaoEstadual);

				// The access key from the reply is stored before the status is checked so that
				// both the authorization notice and the rejection notice carry it.
				cte.ChaveDeAcesso = retorno.CTe.ChDFe;

				// Only status "100" counts as authorization. "103" and "105" (batch received, in
				// processing) are not final: the situation stays as loaded, so the user can query
				// it later. Every other status is recorded as a rejection and shown as an error.
				if (retorno.Envio.CStat == "100")
				{
					viewServices.ShowInfo("Autorizado o uso do CTe!");
					cte.SituacaoCTe = "Autorizado";
					cte.NumeroProtocoloAutorizacao = retorno.CTe.NProt;
					// The authorization notice includes the returned XML, which GeraDacte and the
					// export methods later read back as cte.ArquivoXml.
					var aviso = new AvisoDeAutorizacaoDeUsoDeCTeDTO
					{
						IdCTe = cte.Id,
						DataDeEmissao = cte.Identificacao.DataDeEmissao,
						NumeroProtocoloAutorizacao = cte.NumeroProtocoloAutorizacao,
						ChaveDeAcesso = cte.ChaveDeAcesso,
						ArquivoXml = retorno.Envio.Xml
					};
					RestClient.Post("VendasAPI/CTes/RegistraAutorizacaoDeUso", aviso);
				}
				else if (retorno.Envio.CStat == "103" || retorno.Envio.CStat == "105")
					viewServices.ShowInfo("CTe em processamento pela Sefaz. Aguarde alguns minutos e realize nova consulta!");
				else
				{
					var erro = retorno.Envio.CStat + " - " + retorno.Envio.XMotivo;
					cte.SituacaoCTe = "Rejeitado";
					var aviso = new AvisoDeRejeicaoDeCTeDTO
					{
						IdCTe = cte.Id,
						Motivo = erro,
						ChaveDeAcesso = cte.ChaveDeAcesso,
						ArquivoXml = retorno.Envio.Xml
					};
					RestClient.Post("VendasAPI/CTes/RegistraRejeicao", aviso);
					viewServices.ShowError(erro);
				}

				// Only the row's copy is changed here; the server learns the outcome from the
				// notices posted above. For "103" or "105" the situation is still the one loaded
				// from the server.
				itemVm.CTe.DataDeEmissao = cte.Identificacao.DataDeEmissao;
				itemVm.CTe.SituacaoCTe = cte.SituacaoCTe;
				itemVm.Notify(nameof(itemVm.DataDeEmissao));
				itemVm.Notify(nameof(itemVm.SituacaoCTe));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Queries the tax authority for a record that was already transmitted and records the
		/// result. Unlike TransmiteCTe, any status other than "100" is recorded as a rejection, and
		/// neither notice carries XML.
		/// </summary>
		public void ConsultaSituacaoDeCTe()
		{
			try
			{
				// Guarded by the transmission permission, since a query follows up a transmission.
				if (!IsTransmissaoPermitida)
					throw new Exception("Sem permissão!");
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				var itemVm = CTesSelecionados.First();

				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				if (cte == null) throw new Exception("CTe não encontrado!");
				// A transmitted record is accepted here, while records already in a final state
				// (cancelled, authorized, closed, rejected) are refused.
				if (cte.IsCancelado) throw new Exception("O CTe está cancelado!");
				if (cte.IsAutorizado) throw new Exception("O CTe já foi autorizado!");
				if (cte.IsEncerrado) throw new Exception("O CTe já foi encerrado!");
				if (cte.IsRejeitado) throw new Exception("O CTe foi rejeitado!");

				var inscricaoEstadual = Vendas.ConsultaInscricaoEstadual(Login.SessionId, cte.IdInscricaoEstadual);
				if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

				var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
				if (empresa == null) throw new Exception("Emitente não cadastrado!");
				if (empresa.NumeroCertificadoCTe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");

				var retorno = new CTeBuilder()
					.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados)
					.ConsultaSituacao(empresa, inscricaoEstadual, cte.ChaveDeAcesso);

				cte.ChaveDeAcesso = retorno.ChCTe;

				if (retorno.CStat == "100")
				{
					viewServices.ShowInfo("Autorizado o uso do CTe");
					cte.SituacaoCTe = "Autorizado";
					cte.NumeroProtocoloAutorizacao = retorno.NProt;
					var aviso = new AvisoDeAutorizacaoDeUsoDeCTeDTO
					{
						IdCTe = cte.Id,
						DataDeEmissao = cte.Identificacao.DataDeEmissao,
						NumeroProtocoloAutorizacao = cte.NumeroProtocoloAutorizacao,
						ChaveDeAcesso = cte.ChaveDeAcesso
					};
					RestClient.Post("VendasAPI/CTes/RegistraAutorizacaoDeUso", aviso);
				}
				else
				{
					var erro = retorno.CStat + " - " + retorno.XMotivo;
					cte.SituacaoCTe = "Rejeitado";
					var aviso = new AvisoDeRejeicaoDeCTeDTO
					{
						IdCTe = cte.Id,
						Motivo = erro,
						ChaveDeAcesso = cte.ChaveDeAcesso
					};
					RestClient.Post("VendasAPI/CTes/RegistraRejeicao", aviso);
					viewServices.ShowError(erro);
				}

				itemVm.CTe.DataDeEmissao = cte.Identificacao.DataDeEmissao;
				itemVm.CTe.SituacaoCTe = cte.SituacaoCTe;
				itemVm.Notify(nameof(itemVm.DataDeEmissao));
				itemVm.Notify(nameof(itemVm.SituacaoCTe));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Renders the DACTE PDF for one record and hands the file to the view. No permission flag
		/// or certificate is required, and only cancelled records are refused.
		/// </summary>
		public void GeraDacte()
		{
			try
			{
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				var itemVm = CTesSelecionados.First();

				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				if (cte == null) throw new Exception("CTe não encontrado!");
				if (cte.IsCancelado) throw new Exception("O CTe está cancelado!");

				var inscricaoEstadual = Vendas.ConsultaInscricaoEstadual(Login.SessionId, cte.IdInscricaoEstadual);
				if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

				var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
				if (empresa == null) throw new Exception("Emitente não cadastrado!");

				var file = new CTeBuilder()
					.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados)
					.GeraDacte(empresa, inscricaoEstadual, cte.ChaveDeAcesso, cte.ArquivoXml);

				view.ApresentaPdf(file);
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Cancels an authorized or closed CT-e with the authority, after the user gives a
		/// justification.
		/// </summary>
		public void CancelaCTe()
		{
			try
			{
				if (!IsCancelamentoPermitido)
					throw new Exception("Sem permissão!");
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				var itemVm = CTesSelecionados.First();

				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				if (cte == null) throw new Exception("CTe não encontrado!");
				if (cte.IsCancelado) throw new Exception("O CTe já foi cancelado!");
				if (!cte.IsAutorizado && !cte.IsEncerrado) throw new Exception("Para esta operação, selecione apenas CTes autorizados ou encerrados!");

				// The justification must be 15 to 255 characters long; the Receita Federal ASCII
				// check is turned on for the editor, and leaving the editor ends the action with
				// nothing sent.
				var justificativa = new JustificativaDTO
				{
					ComprimentoMaximo = 255,
					ComprimentoMinimo = 15,
					IsTextoObrigatorio = true,
					IsValidarAsciiReceitaFederal = true,
					Titulo = "Informe a justificativa do cancelamento"
				};

				if (!view.EditaJustificativa(justificativa))
					return;

				var inscricaoEstadual = Vendas.ConsultaInscricaoEstadual(Login.SessionId, cte.IdInscricaoEstadual);
				if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

				var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
				if (empresa == null) throw new Exception("Emitente não cadastrado!");
				if (empresa.NumeroCertificadoCTe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");

				var retorno = new CTeBuilder()
					.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados)
					.Cancela(empresa, inscricaoEstadual, cte.ChaveDeAcesso, justificativa.Texto);

				// Only status "135" means the cancellation was accepted. Any other status leaves
				// the document as it was and posts a rejection notice with the reason and the
				// returned XML.
				if (retorno.CStat == "135")
				{
					viewServices.ShowInfo("Cancelamento homologado!");
					cte.SituacaoCTe = "Cancelado";
					// Only the id is posted for a cancellation, while a rejection below sends a
					// full notice.
					RestClient.Post("VendasAPI/CTes/RegistraCancelamento", cte.Id);
				}
				else
				{
					var erro = retorno.CStat + " - " + retorno.XMotivo;
					var aviso = new AvisoDeRejeicaoDeCTeDTO
					{
						IdCTe = cte.Id,
						Motivo = erro,
						ChaveDeAcesso = cte.ChaveDeAcesso,
						ArquivoXml = retorno.Xml
					};
					RestClient.Post("VendasAPI/CTes/RegistraRejeicao", aviso);
					viewServices.ShowError(erro);
				}

				// On rejection SituacaoCTe still holds the value loaded from the server, so the
				// row keeps its previous situation.
				itemVm.CTe.SituacaoCTe = cte.SituacaoCTe;
				itemVm.Notify(nameof(itemVm.SituacaoCTe));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		public void ExcluiCTe()
		{
			try
			{
				if (!IsExclusaoPermitida)
					throw new Exception("Sem permissão!");
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				// Confirmation comes before the wait cursor and before any server call, so
				// answering no changes nothing.
				if (!viewServices.Confirm("Confirma a exclusão?")) return;

				var itemVm = CTesSelecionados.First();

				viewServices.ShowWaitCursor();
				// The server deletion runs first; if it throws, the catch shows the error and
				// neither the raw list nor the rows are touched.
				RestClient.Post("VendasAPI/CTes/Exclui", itemVm.IdCTe.Value);
				ctes.CTes.Remove(itemVm.CTe);
				CTes.RemoveItem(itemVm);
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}
	
		/// <summary>
		/// Emails the XML and the DACTE of one authorized CT-e to the payer's registered addresses,
		/// using the company's "CTe" template and its mail account. Without the permission it
		/// returns with no message, unlike the other actions.
		/// </summary>
		public void EnviaCTePorEmail()
		{
			try
			{
				if (!IsEnvioPorEmailPermitido)
					return;
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				if (CTesSelecionados.Count > 1)
					throw new Exception("Para esta operação selecione apenas um CTe!");
				viewServices.ShowWaitCursor();

				var itemVm = CTesSelecionados.First();

				var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", itemVm.IdCTe.Value);
				if (cte == null) throw new Exception("CTe não encontrado!");
				// The check is an ordinal string comparison with "Autorizado", the value the
				// transmit and query methods write.
				if (cte.SituacaoCTe != "Autorizado") throw new Exception("Operação não permitida para CTe não autorizado!");

				if (!viewServices.Confirm("Confirma o envio?")) return;

				// The registration comes from the local cache, not the service, and the company is
				// then taken from the registration's IdEmpresa, whereas the template lookup below
				// matches cte.IdEmpresa.
				var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == cte.IdInscricaoEstadual);
				if (inscricaoEstadual == null) throw new Exception("Inscrição estadual não encontrada!");

				var empresa = Cache.EmpresaCache.Consulta(inscricaoEstadual.IdEmpresa);
				if (empresa == null) throw new Exception("Empresa não encontrada!");

				var retorno = new CTeBuilder()
					.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados);
				// Both files are generated before the template and account lookups, so a missing
				// template still leaves the generated files in place.
				var filenameXml = retorno.GeraXml(empresa, inscricaoEstadual, cte.ChaveDeAcesso, cte.ArquivoXml);
				var filenameDacte = retorno.GeraDacte(empresa, inscricaoEstadual, cte.ChaveDeAcesso, cte.ArquivoXml);

				var modeloDeEmail = CacheLocal.ModelosDeEmails.FirstOrDefault(m => m.Tipo == "CTe" && m.IdEmpresa == cte.IdEmpresa);
				if (modeloDeEmail == null) throw new Exception("Modelo de e-mail não encontrado!");

				var conta = CacheLocal.ContasDeEmail.FirstOrDefault(c => c.Id == modeloDeEmail.IdConta);
				if (conta == null) throw new Exception("Conta de e-mail não encontrada!");

				// Each placeholder is replaced literally in subject and body. A subject of "CTe
				// [NumeroDoCTe]/[SerieDoCTe]" with number 123 and series 1 becomes "CTe 123/1";
				// the value uses "#,##0.00" in the current culture, so 1234.5 becomes "1,234.50"
				// under en-US.
				var subject = modeloDeEmail.Assunto;
				subject = subject.Replace("[ChaveDeAcesso]", cte.ChaveDeAcesso);
				subject = subject.Replace("[NomeDaEmpresa]", empresa.RazaoSocial);
				subject = subject.Replace("[NomeDoRemetente]", cte.Remetente.Nome);
				subject = subject.Replace("[NumeroDoCTe]", cte.Identificacao.NumeroDoCTe);
				subject = subject.Replace("[SerieDoCTe]", cte.Identificacao.SerieDoCTe);
				subject = subject.Replace("[ValorTotalPrestacaoServico]", cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico.ToString("#,##0.00"));

				var message = modeloDeEmail.Texto;
				message = message.Replace("[ChaveDeAcesso]", cte.ChaveDeAcesso);
				message = message.Replace("[NomeDaEmpresa]", empresa.RazaoSocial);
				message = message.Replace("[NomeDoRemetente]", cte.Remetente.Nome);
				message = message.Replace("[NumeroDoCTe]", cte.Identificacao.NumeroDoCTe);
				message = message.Replace("[SerieDoCTe]", cte.Identificacao.SerieDoCTe);
				message = message.Replace("[ValorTotalPrestacaoServico]", cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico.ToString("#,##0.00"));
				// Line breaks are turned into HTML breaks and the whole text is wrapped in a
				// styled paragraph, so the template's plain text is sent as HTML.
				message = message.Replace("\r\n", "<br/>");
				message = "<p style='font-family: Calibri,Tahoma, Arial; font-size: 11pt'>" + message + "</p>";

				int idClienteFornecedor;
				// The payer type selects which party receives the email: 0 sender, 1 shipper, 2
				// receiver, 3 consignee, 4 a separate payer; any other value falls back to the
				// sender.
				switch (cte.TipoDeTomador)
				{
					case 0: idClienteFornecedor = cte.Remetente.Id; break;
					case 1: idClienteFornecedor = cte.Expedidor.Id; break;
					case 2: idClienteFornecedor = cte.Recebedor.Id; break;
					case 3: idClienteFornecedor = cte.Destinatario.Id; break;
					case 4: idClienteFornecedor = cte.Tomador.Id; break;
					default: idClienteFornecedor = cte.Remetente.Id; break;
				}

				var clienteFornecedor = Cache.ClienteFornecedorCache.Consulta(idClienteFornecedor);
				if (clienteFornecedor == null) throw new Exception("Cadastro do tomador não encontrado!");
				// The field EmailNFe is used for CT-e too and may hold several addresses separated
				// by ';', each becoming a recipient.
				if (String.IsNullOrEmpty(clienteFornecedor.EmailNFe)) throw new Exception($"O tomador {clienteFornecedor.Nome} não possui um e-mail cadastrado para envio de CT-e!");

				var parametros = new ParametrosParaEMail
				{
					Host = conta.ServidorSMTP,
					Porta = conta.Porta,
					NomeDoUsuario = conta.Usuario,
					Senha = conta.Senha,
					Token = conta.Token,
					IsSslHabilitado = conta.IsSslHabilitado,
					Remetente = conta.Descricao,
					Texto = message,
					Assunto = subject,
					Destinatarios = clienteFornecedor.EmailNFe.Split(';').ToList(),
					EmailsParaResposta = conta.EmailParaResposta
				};

				var anexos = new List<Attachment>
				{
					new Attachment(filenameXml),
					new Attachment(filenameDacte)
				};

				// The send happens before the server is told; if it throws, the catch shows the
				// error and no email notice is recorded.
				new EmailSender().Send(parametros, anexos);

				viewServices.ShowWaitCursor();
				var aviso = new AvisoDeEnvioDeCTePorEmailDTO
				{
					IdCTe = cte.Id,
					Email = clienteFornecedor.EmailNFe
				};
				RestClient.Post("VendasAPI/CTes/RegistraEnvioPorEmail", aviso);
				viewServices.ShowInfo("Concluído!");
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Lets the user edit the "CTe" email template of one active company, picking the company
		/// first when more than one exists.
		/// </summary>
		public void AlteraParametrosDeEmail()
		{
			try
			{
				if (!IsAlteracaoDeParametrosDeEmailPermitida)
					throw new Exception("Sem permissão!");
				var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();
				if (!empresas.Any()) throw new Exception("Não há empresas ativas!");

				var empresa = empresas.First();
				if (empresas.Count > 1)
				{
					var extendedSelectableList = new ExtendedSelectableListFactory().Create(empresas);
					var selectableEmpresa = view.SelecionaItem("Selecione a empresa", extendedSelectableList);
					if (selectableEmpresa == null) return;
					empresa = (EmpresaDTO)selectableEmpresa.Objeto;
				}

				viewServices.ShowWaitCursor();

				var contasDeEmail = CacheLocal.ContasDeEmail.OrderBy(c => c.Descricao).ToList();

				var modeloDeEmail = RestClient.Get<ModeloDeEmailDTO>("AdministracaoAPI/ModelosDeEmail/Modelo", "CTe", empresa.Id);
				// When the service has no template for this company, the editor opens a default
				// one: a subject built from placeholders and the suggested body text from
				// resources. Nothing is saved here; the view handles that.
				if (modeloDeEmail == null)
				{
					modeloDeEmail = new ModeloDeEmailDTO
					{
						IdEmpresa = empresa.Id,
						Tipo = "CTe",
						Assunto = "CTe [NumeroDoCTe]/[SerieDoCTe], [NomeDaEmpresa]",
						Texto = Properties.Resources.SugestaoTextoEmailCTe
					};
				}

				viewServices.ShowDefaultCursor();
				view.EditaModeloDeEmail(contasDeEmail, modeloDeEmail, Variaveis);
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Copies the DACTE of every selected record into a folder the user picks.
		/// </summary>
		public void ExportaDactes()
		{
			try
			{
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				viewServices.ShowWaitCursor();

				var idsDosCTes = CTesSelecionados.Select(c => c.IdCTe.Value);
				// All selected ids go in one request, and the folder is asked for only after the
				// records arrive; cancelling the folder choice ends with nothing written.
				var ctes = RestClient.Post<List<CTeDTO>>("VendasAPI/CTes/ListaCTesIdentificados", idsDosCTes);

				var pasta = view.SelecionaPasta();
				if (pasta == null) return;

				foreach (var cte in ctes)
				{
					var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == cte.IdInscricaoEstadual);
					// A record whose registration or company is missing stops the whole loop, and
					// files copied for earlier records stay in the folder.
					if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

					var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
					if (empresa == null) throw new Exception("Emitente não encontrado!");

					var cteCompleto = new CTeBuilder()
						.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados);

					var filename = cteCompleto.GeraDacte(empresa, inscricaoEstadual, cte.ChaveDeAcesso, cte.ArquivoXml);

					var arquivoNovo = System.IO.Path.GetFileName(filename);
					// The file is generated at the path returned by the builder and then copied
					// under the same name, replacing any file already there.
					System.IO.File.Copy(filename, pasta + "\\\\" + arquivoNovo, overwrite: true);
				}

				viewServices.ShowInfo("Concluído!");
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Same flow as ExportaDactes, but each record's XML file is copied instead of the PDF.
		/// </summary>
		public void ExportaXmls()
		{
			try
			{
				if (CTesSelecionados == null || !CTesSelecionados.Any())
					throw new Exception("Nenhum CTe selecionado!");
				viewServices.ShowWaitCursor();

				var idsDosCTes = CTesSelecionados.Select(c => c.IdCTe.Value);
				var ctes = RestClient.Post<List<CTeDTO>>("VendasAPI/CTes/ListaCTesIdentificados", idsDosCTes);

				var pasta = view.SelecionaPasta();
				if (pasta == null) return;

				foreach (var cte in ctes)
				{
					var inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == cte.IdInscricaoEstadual);
					if (inscricaoEstadual == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

					var empresa = Cache.EmpresaCache.Consulta(cte.IdEmpresa);
					if (empresa == null) throw new Exception("Emitente não encontrado!");

					var cteCompleto = new CTeBuilder()
						.BuildCTe(empresa, inscricaoEstadual, cte, CnpjsCpfsAutorizados);

					var filename = cteCompleto.GeraXml(empresa, inscricaoEstadual, cte.ChaveDeAcesso, cte.ArquivoXml);
					var arquivoNovo = System.IO.Path.GetFileName(filename);
					System.IO.File.Copy(filename, pasta + "\\\\" + arquivoNovo, overwrite: true);
				}

				viewServices.ShowInfo("Concluído!");
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}

		/// <summary>
		/// Restores the filter saved under "FiltroDeCTes" or builds a default one covering the
		/// seven days before today through today, with any company and any series.
		/// </summary>
		private void inicializaFiltro()
		{
			var filtroJson = Login.GetPreferencia("FiltroDeCTes");
			if (filtroJson == null)
			{
				filtro = new FiltroDeCTesDTO
				{
					IdsEmpresas = new List<int>(),
					IsIncluirQualquerEmpresa = true,
					NomesDasEmpresas = "(QUALQUER)",
					Series = "(QUALQUER SÉRIE)",
					Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today)
				};
			}
			else
			{
				filtro = Newtonsoft.Json.JsonConvert.DeserializeObject<FiltroDeCTesDTO>(filtroJson);
				// Any field that is null in the stored JSON gets the same default used for a fresh
				// filter, so the bound getters never meet a null list, text or period.
				filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
				// The "any company" flag is recomputed against the current company cache, with the
				// same rule as the IdsEmpresasSelecionadas setter, not taken from the stored
				// value.
				filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
				filtro.NomesDasEmpresas = filtro.NomesDasEmpresas ?? "(QUALQUER)";
				filtro.Series = filtro.Series ?? "(QUALQUER SÉRIE)";
				filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today);
			}
			// Taking the snapshot here means cancelling before the first apply returns to the
			// filter as loaded.
			cloneDoFiltro = filtro.Clona();
		}

		/// <summary>
		/// Errors are shown here and not rethrown, so Atualiza still calls carregaCTes, which
		/// rebuilds the rows from whatever ctes holds at that point.
		/// </summary>
		private void recuperaCTes()
		{
			try
			{
				ctes = RestClient.Post<CTesDTO>("VendasAPI/CTes/Lista", filtro);
				// Denormaliza runs on every fresh result before rows are built from it.
				ctes.Denormaliza();
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
		}

		private void carregaCTes()
		{
			try
			{
				// Rows are rebuilt from scratch on each load, so sorting and search state on the
				// collection depend on how ExtendedObservableCollection handles Clear.
				CTes.Clear();
				foreach (var cte in ctes.CTes)
					CTes.AddItem(new CTeVM(cte));
			}
			catch (Exception exception)
			{
				viewServices.ShowError(exception);
			}
		}

		private void validaFiltro()
		{
			// Clearing every error first means a fixed date drops its old message, and at most one
			// message per field is added below because each check returns after reporting.
			errors.Clear();
			validaDataInicial();
			validaDataFinal();
		}

		private void validaDataInicial()
		{
			var isInformada = filtro.Periodo.DataInicial > DateTime.MinValue;
			// The oldest accepted date is today minus 40 years: a date 41 years back is reported,
			// while one 39 years back passes.
			var dataMinima = DateTime.Today.AddYears(-40);
			if (!isInformada)
			{
				AddError(nameof(DataInicial), "Data não informada");
				RaiseErrorsChanged(nameof(DataInicial));
				return;
			}
			if (filtro.Periodo.DataInicial < dataMinima)
			{
				AddError(nameof(DataInicial), String.Format("Data anterior a {0:dd/MM/yyyy}", dataMinima));
				RaiseErrorsChanged(nameof(DataInicial));
			}
		}

		private void validaDataFinal()
		{
			var isInformada = filtro.Periodo.DataFinal > DateTime.MinValue;
			var dataMinima = DateTime.Today.AddYears(-40);
			if (!isInformada)
			{
				AddError(nameof(DataFinal), "Data não informada");
				RaiseErrorsChanged(nameof(DataFinal));
				return;
			}
			if (filtro.Periodo.DataFinal < dataMinima)
			{
				AddError(nameof(DataFinal), String.Format("Data anterior a {0:dd/MM/yyyy}", dataMinima));
				RaiseErrorsChanged(nameof(DataFinal));
				return;
			}
			// Checked only after both dates passed the earlier checks; an end date equal to the
			// start is allowed.
			if (filtro.Periodo.DataFinal < filtro.Periodo.DataInicial)
			{
				AddError(nameof(DataFinal), "Data anterior à inicial");
				RaiseErrorsChanged(nameof(DataFinal));
			}
		}

		/// <summary>
		/// Copies the detail document into the flat list-entry shape that CTeVM displays. The
		/// company name comes from the cache and is null when the company is not cached, and the
		/// invoice list is reset to empty.
		/// </summary>
		private void adapta(CTeDTO cte, CTesDTO.CTeDTO item)
		{
			item.DataDeEmissao = cte.Identificacao.DataDeEmissao;
			item.Destinatario = new CTesDTO.ClienteDTO
			{
				Cnpj = cte.Destinatario.Cnpj,
				Cpf = cte.Destinatario.Cpf,
				Id = cte.Destinatario.Id,
				Nome = cte.Destinatario.Nome
			};
			item.Empresa = new CTesDTO.EmpresaDTO
			{
				Id = cte.IdEmpresa,
				Nome = Cache.EmpresaCache.Consulta(cte.IdEmpresa)?.Nome
			};
			item.IdCTe = cte.Id;
			item.IdEmpresa = cte.IdEmpresa;
			item.NomeDoMunicipioInicio = cte.MunicipioInicio.Nome;
			item.NomeDoMunicipioFim = cte.MunicipioFim.Nome;
			item.NumeroDoCTe = cte.Identificacao.NumeroDoCTe;
			item.Remetente = new CTesDTO.ClienteDTO
			{
				Cnpj = cte.Remetente.Cnpj,
				Cpf = cte.Remetente.Cpf,
				Id = cte.Remetente.Id,
				Nome = cte.Remetente.Nome
			};
			item.SerieDoCTe = cte.Identificacao.SerieDoCTe;
			item.SiglaDaUFFim = cte.MunicipioFim.UnidadeDaFederacao.Sigla;
			item.SiglaDaUFInicio = cte.MunicipioInicio.UnidadeDaFederacao.Sigla;
			item.SituacaoCTe = cte.SituacaoCTe;
			item.NotasFiscais = new List<CTesDTO.NotaFiscalDTO>();
		}

		/// <summary>
		/// Read-only row wrapper over one list entry: every property reads through to CTe at the
		/// moment it is read, so whoever changes the entry must call Notify or NotifyAll for the
		/// grid to update.
		/// </summary>
		public class CTeVM : VmBase
		{
			public CTesDTO.CTeDTO CTe { get; }
			public int? IdCTe => CTe.IdCTe;
			public DateTime? DataDeEmissao => CTe.DataDeEmissao;
			public string NumeroDoCTe => CTe.NumeroDoCTe;
			public string SerieDoCTe => CTe.SerieDoCTe;
			public string SituacaoCTe => CTe.SituacaoCTe;
			public string NomeDaEmpresa => CTe.Empresa.Nome;
			public string NomeDoRemetente => CTe.Remetente.Nome;
			/// <summary>
			/// The CNPJ is shown when it is not blank; otherwise the CPF is formatted, so a party
			/// with neither passes a blank CPF to FormataCnpjCpf.
			/// </summary>
			public string CnpjCpfDoRemetente => !String.IsNullOrWhiteSpace(CTe.Remetente.Cnpj) ? CTe.Remetente.Cnpj.FormataCnpjCpf() : CTe.Remetente.Cpf.FormataCnpjCpf();
			public string NomeDoDestinatario => CTe.Destinatario.Nome;
			public string CnpjCpfDoDestinatario => !String.IsNullOrWhiteSpace(CTe.Destinatario.Cnpj) ? CTe.Destinatario.Cnpj.FormataCnpjCpf() : CTe.Destinatario.Cpf.FormataCnpjCpf();
			/// <summary>
			/// Shown as "city - UF", for example a start city Campinas in SP appears as "Campinas -
			/// SP".
			/// </summary>
			public string NomeDoMunicipioInicio => $"{CTe.NomeDoMunicipioInicio} - {CTe.SiglaDaUFInicio}";
			public string NomeDoMunicipioFim => $"{CTe.NomeDoMunicipioFim} - {CTe.SiglaDaUFFim}";
			public string ProdutoPredominante => CTe.ProdutoPredominante;
			public decimal ValorTotalPrestacaoServico => CTe.ValorTotalPrestacaoServico;

			/// <summary>
			/// Leaves CTe null, so every computed property would fail until a wrapped entry is
			/// supplied through the other constructor.
			/// </summary>
			public CTeVM() { }

			public CTeVM(CTesDTO.CTeDTO cte)
			{
				CTe = cte;
			}
		}

		/// <summary>
		/// Each change of the text runs the search on the rows at once; setting the same text again
		/// skips the search.
		/// </summary>
		public string TextToSearch
		{
			get => textToSearch;
			set
			{
				if (String.Equals(textToSearch, value, StringComparison.Ordinal)) return;
				textToSearch = value;
				Notify(nameof(TextToSearch));
				try
				{
					viewServices.ShowWaitCursor();
					CTes.Search(textToSearch);
				}
				catch (Exception exception)
				{
					viewServices.ShowError(exception);
				}
				finally
				{
					viewServices.ShowDefaultCursor();
				}
			}
		}

		private string textToSearch;
	}
}
