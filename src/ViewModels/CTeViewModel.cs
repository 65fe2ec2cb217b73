/*
 * Edits one CTeDTO in place: each bound property reads and writes the DTO and notifies the screen,
 * while wrapper view models mirror its lists, and every add or remove changes the DTO list and the
 * bound collection together. The value components and the instalments each end in a total row with
 * no item, so new rows go in before it. A component change reruns the total and the ICMS and may
 * carry the value to receive along. Registers come from the local caches and editors from
 * ICTeView. Salva validates, posts the DTO and reads back what the server assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Constants.VO;
using DataTransfer.DTO;
using static DataTransfer.DTO.IbsCbsIsDTO;
using Facilities.Caches;
using Facilities.classes;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GRIbsCbs.CalculadoraIbsCbs;
using GarraNo.Interfaces;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using WebserviceClients.Rest;

namespace GarraNo.ViewModels
{
	/// <summary>
	/// The editor of one CT-e: identification and nature, the five parties, the route, the values
	/// of the service and their ICMS and IBS/CBS, the cargo, the documents carried and the
	/// instalments. A CT-e already sent to SEFAZ is only shown.
	/// </summary>
	public class CTeViewModel : VmBase
	{
		private readonly ICTeView view;
		private readonly CTeDTO cte;
		private readonly IViewServices viewServices = new ViewServices();
		private readonly InscricaoEstadualDTO inscricao;

		public CTeViewModel(ICTeView view, CTeDTO cte)
		{
			this.view = view;
			this.cte = cte;
			// Null when the registration is not in the local cache. The emitter's name then shows
			// it blank, and IsNumeroEditavel treats it as not numbering automatically.
			inscricao = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == cte.IdInscricaoEstadual);
			// Worked out once here, so a number given by the server on save does not bring the
			// column into this editor.
			IsNumerosDasDuplicatasVisiveis = !string.IsNullOrWhiteSpace(cte.Identificacao.NumeroDoCTe);
			carregaNaturezas();
			carregaClientes();
			// The rows wrap the DTO's own components. The extra row with no component is the total
			// row and must stay last.
			ComponentesDoValor.Replace(cte.ValoresDaPrestacaoDeServico.Componentes.Select(c => new ComponenteDeValorVM(this, c)).Concat(new[] { new ComponenteDeValorVM(this, null) }));
			QuantidadesDeCarga.Replace(cte.InformacoesDaCarga.Quantidades.Select(q => new QuantidadeDeCargaVM(q)));
			NFes.Replace(cte.NFes.Select(n => new NFeVM(n)));
			NFs.Replace(cte.NFs.Select(n => new NFVM(n)));
			// As with the components, the trailing row with no instalment is the total.
			Duplicatas.Replace(cte.Duplicatas.Select(d => new DuplicataVM(this, d)).Concat(new[] { new DuplicataVM(this, null) }));
		}

		#region Situação
		/// <summary>
		/// Once sent to SEFAZ (transmitted, authorised, cancelled or closed) the document is only
		/// shown; drafts and rejected ones are edited.
		/// </summary>
		public bool IsModoConsulta => cte.IsTransmitido || cte.IsAutorizado || cte.IsCancelado || cte.IsEncerrado;

		public bool IsEdicaoHabilitada => !IsModoConsulta;

		/// <summary>
		/// A new CT-e (Id 0) shows "Inclusão de CT-e". A saved one shows series, number and
		/// situation, as in "CT-e 1/123 - " followed by the situation.
		/// </summary>
		public string Titulo => cte.Id == 0 ? "Inclusão de CT-e" : $"CT-e {cte.Identificacao.SerieDoCTe}/{cte.Identificacao.NumeroDoCTe} - {cte.SituacaoCTe}";

		public string SituacaoCTe => cte.SituacaoCTe;

		public string ChaveDeAcesso => cte.ChaveDeAcesso;

		public string NumeroProtocoloAutorizacao => cte.NumeroProtocoloAutorizacao;

		public string MotivoDaRejeicao => cte.MotivoDaRejeicao;

		/// <summary>
		/// The column of the instalments' numbers shows when the document already has a number,
		/// which the numbers are made of.
		/// </summary>
		public bool IsNumerosDasDuplicatasVisiveis { get; }
		#endregion

		#region Identificação
		/// <summary>
		/// A company or registration not found leaves its part of the text blank.
		/// </summary>
		public string NomeDoEmitente => $"{Cache.EmpresaCache.Consulta(cte.IdEmpresa)?.Nome} - IE {inscricao?.Numero}";

		public string SerieDoCTe => cte.Identificacao.SerieDoCTe;

		/// <summary>
		/// With automatic numbering the server gives the number on the first save.
		/// </summary>
		public bool IsNumeroEditavel => IsEdicaoHabilitada && inscricao?.IsNumeracaoAutomaticaCTe != true;

		public string NumeroDoCTe
		{
			get => cte.Identificacao.NumeroDoCTe;
			set
			{
				// Equal text returns early, so re-entering the same number raises no notification.
				if (string.Equals(NumeroDoCTe, value, StringComparison.Ordinal)) return;
				cte.Identificacao.NumeroDoCTe = value;
				Notify(nameof(NumeroDoCTe));
			}
		}

		public string DataDeEmissao
		{
			get => cte.Identificacao.DataDeEmissao?.ToString("dd/MM/yyyy") ?? string.Empty;
			set
			{
				// The comparison is made on the dd/MM/yyyy text the getter produces.
				if (string.Equals(DataDeEmissao, value, StringComparison.Ordinal)) return;
				// The text is read back as a date by ParseNull. When it yields no date the field
				// gets an error, which the next change clears first through RemoveErrors.
				cte.Identificacao.DataDeEmissao = value.ParseNull();
				RemoveErrors(nameof(DataDeEmissao));
				if (cte.Identificacao.DataDeEmissao == null)
					AddError(nameof(DataDeEmissao), "Data não informada");
				Notify(nameof(DataDeEmissao));
			}
		}

		public ExtendedObservableCollection<NaturezaDeOperacaoDTO> NaturezasDeOperacoes { get; } = new ExtendedObservableCollection<NaturezaDeOperacaoDTO>();

		/// <summary>
		/// Choosing a nature brings its CFOP and name, and its ICMS situation and rate.
		/// </summary>
		public int? IdNaturezaDeOperacao
		{
			get => cte.IdNaturezaDeOperacao;
			set
			{
				if (IdNaturezaDeOperacao == value) return;
				cte.IdNaturezaDeOperacao = value;
				// Clearing the nature (null) also clears CFOP and name. The ICMS situation and
				// rate stay as they were, since only non-null values of the nature replace them.
				var natureza = CacheLocal.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == value);
				cte.Identificacao.Cfop = natureza?.Cfop;
				cte.Identificacao.NaturezaDaOperacao = natureza?.Nome;
				if (natureza?.CstIcms != null)
					cte.Icms.Cst = natureza.CstIcms;
				if (natureza?.AliquotaIcms != null)
					cte.Icms.Aliquota = natureza.AliquotaIcms.Value;
				// The ICMS is recomputed because the situation or rate may have changed. Cfop is
				// notified by hand, since it has no setter of its own.
				calculaIcms();
				Notify(nameof(Cfop));
				Notify(nameof(IdNaturezaDeOperacao));
			}
		}

		public int? Cfop => cte.Identificacao.Cfop;

		public void IncluiNaturezaDeOperacao()
		{
			try
			{
				// A new nature starts active and of the output type. The id read after the editor
				// closes is the one the editor left in the DTO.
				var natureza = new NaturezaDeOperacaoDTO { IsAtiva = true, IdTipo = TipoDeNaturezaDeOperacaoVO.Saida.Id };
				if (!view.EditaNaturezaDeOperacao(natureza, false)) return;
				// The list is reloaded before the id is set, so the new nature is among the
				// choices when it is selected.
				AtualizaNaturezasDeOperacoes();
				IdNaturezaDeOperacao = natureza.Id;
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		public void AlteraNaturezaDeOperacao()
		{
			try
			{
				// With no nature chosen, the exception becomes the message and no editor opens.
				if (IdNaturezaDeOperacao == null) throw new Exception("Nenhuma natureza de operação selecionada!");
				viewServices.ShowWaitCursor();
				// The nature is fetched from the server rather than from the cache. The wait
				// cursor covers only that request, not the editor.
				var natureza = RestClient.Get<NaturezaDeOperacaoDTO>("VendasAPI/NaturezaDeOperacao", IdNaturezaDeOperacao.Value);
				viewServices.ShowDefaultCursor();
				if (!view.EditaNaturezaDeOperacao(natureza, false)) return;
				var id = natureza.Id;
				AtualizaNaturezasDeOperacoes();
				// Setting the same id again would be ignored, so it is cleared first to bring the
				// altered CFOP and ICMS.
				IdNaturezaDeOperacao = null;
				IdNaturezaDeOperacao = id;
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		public void AtualizaNaturezasDeOperacoes()
		{
			try
			{
				viewServices.ShowWaitCursor();
				// The cached list is reset before carregaNaturezas reads it, so the choices come
				// from what the property yields after the reset, not from the list held before.
				CacheLocal.NaturezasDeOperacoes = null;
				carregaNaturezas();
				// Notified so the combo matches the current id against the new items.
				Notify(nameof(IdNaturezaDeOperacao));
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		/// <summary>
		/// Inactive natures are left out, except the one the document already uses, so an older
		/// CT-e still shows its own. The list is ordered by name.
		/// </summary>
		private void carregaNaturezas()
			=> NaturezasDeOperacoes.Replace(CacheLocal.NaturezasDeOperacoes.Where(n => n.IsAtiva || n.Id == cte.IdNaturezaDeOperacao).OrderBy(n => n.Nome));
		#endregion

		#region Partes
		public ExtendedObservableCollection<ClienteFornecedorVM> Remetentes { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();
		public ExtendedObservableCollection<ClienteFornecedorVM> Expedidores { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();
		public ExtendedObservableCollection<ClienteFornecedorVM> Recebedores { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();
		public ExtendedObservableCollection<ClienteFornecedorVM> Destinatarios { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();
		public ExtendedObservableCollection<ClienteFornecedorVM> Tomadores { get; } = new ExtendedObservableCollection<ClienteFornecedorVM>();

		/// <summary>
		/// Each id setter builds the party anew from the client register through parte, and an
		/// unknown or null id leaves the party null. Setting the id it already has does nothing,
		/// which is why the alter actions clear it first.
		/// </summary>
		public int? IdRemetente { get => cte.Remetente?.Id; set { if (IdRemetente == value) return; cte.Remetente = parte(value); Notify(nameof(IdRemetente)); } }
		public int? IdExpedidor { get => cte.Expedidor?.Id; set { if (IdExpedidor == value) return; cte.Expedidor = parte(value); Notify(nameof(IdExpedidor)); } }
		public int? IdRecebedor { get => cte.Recebedor?.Id; set { if (IdRecebedor == value) return; cte.Recebedor = parte(value); Notify(nameof(IdRecebedor)); } }
		public int? IdDestinatario { get => cte.Destinatario?.Id; set { if (IdDestinatario == value) return; cte.Destinatario = parte(value); Notify(nameof(IdDestinatario)); } }
		public int? IdTomador { get => cte.Tomador?.Id; set { if (IdTomador == value) return; cte.Tomador = parte(value); Notify(nameof(IdTomador)); } }

		/// <summary>
		/// A new list is built on every read. The numbers 0 to 4 are the values stored in
		/// TipoDeTomador, and 4 ("Outro") is the one that needs IdTomador.
		/// </summary>
		public List<KeyValuePair<int, string>> TiposDeTomador => new List<KeyValuePair<int, string>>
		{
			new KeyValuePair<int, string>(0, "Remetente"),
			new KeyValuePair<int, string>(1, "Expedidor"),
			new KeyValuePair<int, string>(2, "Recebedor"),
			new KeyValuePair<int, string>(3, "Destinatário"),
			new KeyValuePair<int, string>(4, "Outro")
		};

		/// <summary>
		/// A separate payer is named only when the payer is "Outro"; any other choice drops it.
		/// </summary>
		public int TipoDeTomador
		{
			get => cte.TipoDeTomador;
			set
			{
				if (TipoDeTomador == value) return;
				cte.TipoDeTomador = value;
				// Going through IdTomador clears the party and notifies it as well.
				if (value != 4)
					IdTomador = null;
				Notify(nameof(IsTomadorVisivel));
				Notify(nameof(TipoDeTomador));
			}
		}

		public bool IsTomadorVisivel => TipoDeTomador == 4;

		/// <summary>
		/// The include and alter actions of every party share one helper and pass a setter, so the
		/// new or altered register lands in the right party.
		/// </summary>
		public void IncluiRemetente() => incluiCliente(id => IdRemetente = id);
		public void IncluiExpedidor() => incluiCliente(id => IdExpedidor = id);
		public void IncluiRecebedor() => incluiCliente(id => IdRecebedor = id);
		public void IncluiDestinatario() => incluiCliente(id => IdDestinatario = id);
		public void IncluiTomador() => incluiCliente(id => IdTomador = id);

		public void AlteraRemetente() => alteraCliente(IdRemetente, id => IdRemetente = id);
		public void AlteraExpedidor() => alteraCliente(IdExpedidor, id => IdExpedidor = id);
		public void AlteraRecebedor() => alteraCliente(IdRecebedor, id => IdRecebedor = id);
		public void AlteraDestinatario() => alteraCliente(IdDestinatario, id => IdDestinatario = id);
		public void AlteraTomador() => alteraCliente(IdTomador, id => IdTomador = id);

		/// <summary>
		/// All five refresh the same shared register, since every party list is filled from it.
		/// </summary>
		public void AtualizaRemetentes() => atualizaClientes();
		public void AtualizaExpedidores() => atualizaClientes();
		public void AtualizaRecebedores() => atualizaClientes();
		public void AtualizaDestinatarios() => atualizaClientes();
		public void AtualizaTomadores() => atualizaClientes();

		private void incluiCliente(Action<int?> seleciona)
		{
			try
			{
				// A new register starts as an active client. If the editor is cancelled, nothing
				// changes.
				var cliente = new ClienteFornecedorDTO { IsCliente = true, Ativo = true };
				if (!view.EditaCliente(cliente, false)) return;
				// It is added to the cache before the lists are rebuilt, so the new client is
				// offered, and only then selected.
				Cache.ClienteFornecedorCache.Adiciona(cliente);
				carregaClientes();
				seleciona(cliente.Id);
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		/// <summary>
		/// The party's register is edited; the document takes the altered name and numbers again.
		/// </summary>
		private void alteraCliente(int? id, Action<int?> seleciona)
		{
			try
			{
				var cliente = Cache.ClienteFornecedorCache.Consulta(id) ?? throw new Exception("Nenhum cliente selecionado!");
				// A copy is edited, so a cancelled editor leaves the cached register untouched.
				// Only a confirmed edit is copied back.
				var copia = cliente.Clona();
				if (!view.EditaCliente(copia, false)) return;
				ClienteFornecedorDTO.Copia(copia, cliente);
				carregaClientes();
				// Clearing first makes the setter rebuild the party from the altered register,
				// since setting the same id would be ignored.
				seleciona(null);
				seleciona(id);
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		private void atualizaClientes()
		{
			try
			{
				viewServices.ShowWaitCursor();
				// The whole register is reloaded before the lists are refilled.
				Cache.ClienteFornecedorCache.Carrega();
				carregaClientes();
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}

		/// <summary>
		/// Every list offers the active clients and suppliers, and the ones the document already
		/// names even when inactive now.
		/// </summary>
		private void carregaClientes()
		{
			// These are the ids of the parties the document names, whatever their current state,
			// so inactive ones stay selectable for them.
			var ids = new[] { cte.Remetente, cte.Expedidor, cte.Recebedor, cte.Destinatario, cte.Tomador }.Where(p => p != null).Select(p => p.Id).ToList();
			var clientes = Cache.ClienteFornecedorCache.ClientesFornecedores.Where(c => c.Ativo || ids.Contains(c.Id)).OrderBy(c => c.Nome).ToList();
			// The same filtered register fills all five lists, each with its own wrappers.
			foreach (var lista in new[] { Remetentes, Expedidores, Recebedores, Destinatarios, Tomadores })
				lista.Replace(clientes.Select(c => new ClienteFornecedorVM(c)));
		}

		private static CTeDTO.ParteDTO parte(int? id)
		{
			var cliente = Cache.ClienteFornecedorCache.Consulta(id);
			if (cliente == null) return null;
			// Only the digits are kept: 14 of them make a CNPJ and 11 a CPF. Any other count, or
			// no document at all, leaves both empty.
			var digitos = cliente.CnpjCpf.DesformataCnpjCpf();
			return new CTeDTO.ParteDTO
			{
				Id = cliente.Id,
				Nome = cliente.Nome,
				Cnpj = digitos?.Length == 14 ? digitos : null,
				Cpf = digitos?.Length == 11 ? digitos : null,
				InscricaoEstadual = cliente.InscricaoEstadual
			};
		}
		#endregion

		#region Percurso
		/// <summary>
		/// Shown as "Name - UF"; null until a town is chosen.
		/// </summary>
		public string NomeDoMunicipioInicio => cte.MunicipioInicio == null ? null : $"{cte.MunicipioInicio.Nome} - {cte.MunicipioInicio.UnidadeDaFederacao?.Sigla}";

		public string NomeDoMunicipioFim => cte.MunicipioFim == null ? null : $"{cte.MunicipioFim.Nome} - {cte.MunicipioFim.UnidadeDaFederacao?.Sigla}";

		public void SelecionaMunicipioInicio()
		{
			try
			{
				// A cancelled picker returns null and leaves the town as it was.
				var municipio = view.SelecionaMunicipio();
				if (municipio == null) return;
				cte.MunicipioInicio = municipioDoCTe(municipio);
				Notify(nameof(NomeDoMunicipioInicio));
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
		}

		public void SelecionaMunicipioFim()
		{
			try
			{
				var municipio = view.SelecionaMunicipio();
				if (municipio == null) return;
				cte.MunicipioFim = municipioDoCTe(municipio);
				Notify(nameof(NomeDoMunicipioFim));
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
		}

		/// <summary>
		/// The state's IBGE code is the first two digits of the town's.
		/// </summary>
		private static CTeDTO.MunicipioDTO municipioDoCTe(MunicipioDTO municipio) => new CTeDTO.MunicipioDTO
		{
			Id = municipio.Id,
			Nome = municipio.Nome,
			CodigoIbge = municipio.CodigoIBGE,
			UnidadeDaFederacao = new CTeDTO.UnidadeDaFederacaoDTO
			{
				Sigla = CacheLocal.UnidadesDaFederacao.FirstOrDefault(u => u.Id == municipio.IdEstado)?.Sigla,
				CodigoIbge = municipio.CodigoIBGE?.Substring(0, Math.Min(2, municipio.CodigoIBGE.Length))
			}
		};
		#endregion

		#region Valores da prestação
		/// <summary>
		/// The components of the value; the last row is their total and is not edited.
		/// </summary>
		public ExtendedObservableCollection<ComponenteDeValorVM> ComponentesDoValor { get; } = new ExtendedObservableCollection<ComponenteDeValorVM>();

		/// <summary>
		/// Read-only here; the value is stored by totalizaComponentes.
		/// </summary>
		public decimal ValorTotalPrestacaoServico => cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico;

		public decimal ValorAReceber
		{
			get => cte.ValoresDaPrestacaoDeServico.ValorAReceber;
			set
			{
				if (ValorAReceber == value) return;
				cte.ValoresDaPrestacaoDeServico.ValorAReceber = value;
				Notify(nameof(ValorAReceber));
			}
		}

		public void AdicionaComponenteDoValor()
		{
			// The first component added while only the total row exists is named "Frete peso".
			// Later ones start unnamed, which valida rejects until they are named.
			var componente = new CTeDTO.ComponenteDTO { Nome = ComponentesDoValor.Count == 1 ? "Frete peso" : null };
			cte.ValoresDaPrestacaoDeServico.Componentes.Add(componente);
			// The new row is inserted before the total row, which must stay last. A new component
			// is worth zero, so the total does not change yet.
			ComponentesDoValor.InsertNewItem(ComponentesDoValor.Count - 1, new ComponenteDeValorVM(this, componente));
		}

		public void ExcluiComponenteDoValor(ComponenteDeValorVM componente)
		{
			// The total row carries no component, so it cannot be removed.
			if (componente?.Componente == null) return;
			cte.ValoresDaPrestacaoDeServico.Componentes.Remove(componente.Componente);
			ComponentesDoValor.RemoveItem(componente);
			// The total, the value to receive and the ICMS are worked out again without the
			// removed value.
			totalizaComponentes();
		}

		/// <summary>
		/// The service's total is the sum of its components; the value to receive follows it while
		/// the user has not set another.
		/// </summary>
		private void totalizaComponentes()
		{
			var anterior = cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico;
			var total = cte.ValoresDaPrestacaoDeServico.Componentes.Sum(c => c.Valor);
			// The total is stored before calculaIcms runs, because the tax base is read from it.
			cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico = total;
			// Example: with total and value to receive both at 1,000.00, raising a component by
			// 200.00 makes both 1,200.00. Had the user set 900.00 to receive, it stays 900.00.
			if (ValorAReceber == anterior)
				ValorAReceber = total;
			// The total row reads the total live, so it only needs notifying.
			ComponentesDoValor.Last().NotifyAll();
			Notify(nameof(ValorTotalPrestacaoServico));
			calculaIcms();
			Duplicatas.Last().NotifyAll();
		}
		#endregion

		#region Impostos
		/// <summary>
		/// The ICMS situations a CT-e takes.
		/// </summary>
		public List<CstIcmsVO> OpcoesDeCstIcms => CstIcmsVO.Situacoes().Where(s => new[] { "00", "20", "40", "41", "51", "60", "90" }.Contains(s.Codigo)).ToList();

		public string CstIcms
		{
			get => cte.Icms.Cst;
			set
			{
				if (string.Equals(CstIcms, value, StringComparison.Ordinal)) return;
				cte.Icms.Cst = value;
				// The base depends on the situation, so the ICMS is recomputed on every change.
				calculaIcms();
				Notify(nameof(CstIcms));
			}
		}

		public decimal AliquotaIcms
		{
			get => cte.Icms.Aliquota;
			set
			{
				if (AliquotaIcms == value) return;
				cte.Icms.Aliquota = value;
				RemoveErrors(nameof(AliquotaIcms));
				// A rate outside 0 to 50 is still stored and used in the calculation; it is only
				// marked as an error.
				if (value < 0 || value > 50)
					AddError(nameof(AliquotaIcms), "Entre 0 e 50%");
				calculaIcms();
				Notify(nameof(AliquotaIcms));
			}
		}

		public decimal BaseDeCalculoIcms => cte.Icms.BaseDeCalculo;

		public decimal ValorIcms => cte.Icms.Valor;

		/// <summary>
		/// Exempt, untaxed and deferred situations (40, 41, 51) have no base; the others are taxed
		/// on the service's total. For example, 3,500.00 at 12% gives 420.00.
		/// </summary>
		private void calculaIcms()
		{
			// An empty situation also counts as having no base.
			var isento = new[] { "40", "41", "51" }.Contains(cte.Icms.Cst) || string.IsNullOrEmpty(cte.Icms.Cst);
			cte.Icms.BaseDeCalculo = isento ? 0m : cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico;
			// Math.Round on decimal rounds half to even. A base of 1.25 at 10% gives 0.125, which
			// becomes 0.12, not 0.13.
			cte.Icms.Valor = Math.Round(cte.Icms.BaseDeCalculo * cte.Icms.Aliquota / 100m, 2);
			Notify(nameof(BaseDeCalculoIcms));
			Notify(nameof(ValorIcms));
		}

		/// <summary>
		/// IBS and CBS are worked out by the tax calculator on the service's total, at the town
		/// where the service starts.
		/// </summary>
		public void AlteraIbsCbs()
		{
			try
			{
				// A CT-e without IBS/CBS data gets an empty one, which the editor receives and the
				// document keeps.
				if (cte.IbsCbs == null)
					cte.IbsCbs = new IbsCbsDTO();
				// The whole service is described as one item of one unit, whose base is the
				// service's total. Without an emission date, today's date at midnight is sent,
				// with the offset taken from local time through zzz. A town code that is not a
				// whole number is sent as null.
				var parametros = new ParametrosCalculoDTO
				{
					id = cte.Id.ToString(),
					versao = "1.0.0",
					dataHoraEmissao = (cte.Identificacao.DataDeEmissao ?? DateTime.Today).ToString("yyyy-MM-ddTHH:mm:sszzz"),
					municipio = int.TryParse(cte.MunicipioInicio?.CodigoIbge, out var codigo) ? codigo : (int?)null,
					uf = cte.MunicipioInicio?.UnidadeDaFederacao?.Sigla,
					itens = new List<ParametrosCalculoDTO.ItemDTO>
					{
						new ParametrosCalculoDTO.ItemDTO { numero = 1, quantidade = 1, unidade = "UN", baseCalculo = cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico }
					}
				};
				// A read-only CT-e opens the editor with IsModoConsulta true.
				view.EditaIbsCbs(cte.IbsCbs, parametros, IsModoConsulta);
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
			finally { viewServices.ShowDefaultCursor(); }
		}
		#endregion

		#region Carga
		public decimal ValorTotalDaCarga
		{
			get => cte.InformacoesDaCarga.ValorTotalDaCarga;
			set
			{
				if (ValorTotalDaCarga == value) return;
				cte.InformacoesDaCarga.ValorTotalDaCarga = value;
				Notify(nameof(ValorTotalDaCarga));
			}
		}

		public string ProdutoPredominante
		{
			get => cte.InformacoesDaCarga.ProdutoPredominante;
			set
			{
				if (string.Equals(ProdutoPredominante, value, StringComparison.Ordinal)) return;
				cte.InformacoesDaCarga.ProdutoPredominante = value;
				Notify(nameof(ProdutoPredominante));
			}
		}

		public string OutrasCaracteristicas
		{
			get => cte.InformacoesDaCarga.OutrasCaracteristicas;
			set
			{
				if (string.Equals(OutrasCaracteristicas, value, StringComparison.Ordinal)) return;
				cte.InformacoesDaCarga.OutrasCaracteristicas = value;
				Notify(nameof(OutrasCaracteristicas));
			}
		}

		public ExtendedObservableCollection<QuantidadeDeCargaVM> QuantidadesDeCarga { get; } = new ExtendedObservableCollection<QuantidadeDeCargaVM>();

		public List<KeyValuePair<string, string>> UnidadesDeCarga => new List<KeyValuePair<string, string>>
		{
			new KeyValuePair<string, string>("00", "M3"),
			new KeyValuePair<string, string>("01", "KG"),
			new KeyValuePair<string, string>("02", "TON"),
			new KeyValuePair<string, string>("03", "UNIDADE"),
			new KeyValuePair<string, string>("04", "LITROS"),
			new KeyValuePair<string, string>("05", "MMBTU")
		};

		public void AdicionaQuantidadeDeCarga()
		{
			// A new quantity starts in KG ("01"), measured as gross weight.
			var quantidade = new CTeDTO.QuantidadeDTO { CodigoDaUnidade = "01", TipoDeMedida = "PESO BRUTO" };
			cte.InformacoesDaCarga.Quantidades.Add(quantidade);
			QuantidadesDeCarga.AddItem(new QuantidadeDeCargaVM(quantidade));
		}

		public void ExcluiQuantidadeDeCarga(QuantidadeDeCargaVM quantidade)
		{
			if (quantidade == null) return;
			cte.InformacoesDaCarga.Quantidades.Remove(quantidade.Quantidade);
			QuantidadesDeCarga.RemoveItem(quantidade);
		}

		/// <summary>
		/// The cargo's value is the sum of the documents carried.
		/// </summary>
		public void CopiaValorTotalDaCarga() => ValorTotalDaCarga = cte.NFes.Sum(n => n.ValorTotal) + cte.NFs.Sum(n => n.ValorTotal);
		#endregion

		#region Documentos transportados
		public ExtendedObservableCollection<NFeVM> NFes { get; } = new ExtendedObservableCollection<NFeVM>();

		public ExtendedObservableCollection<NFVM> NFs { get; } = new ExtendedObservableCollection<NFVM>();

		/// <summary>
		/// An NF-e is taken from its XML file: its key and total. Cancelling the file picker adds
		/// an empty row, for the key to be typed.
		/// </summary>
		public void AdicionaNFe()
		{
			try
			{
				var arquivo = view.SelecionaArquivoXml();
				// Without a file, the NF-e starts empty, and only the key typed later fills it.
				// That row skips the duplicate check.
				var nfe = new CTeDTO.NFeDTO();
				if (arquivo != null)
				{
					var xml = XDocument.Load(arquivo);
					// Elements are matched by local name, so the XML namespace does not matter.
					// The first infNFe found is used.
					var infNFe = xml.Descendants().FirstOrDefault(e => e.Name.LocalName == "infNFe") ?? throw new Exception("O arquivo não é de uma NF-e!");
					// The Id attribute holds the key after an "NFe" prefix, which is removed.
					nfe.ChaveDeAcesso = ((string)infNFe.Attribute("Id") ?? string.Empty).Replace("NFe", string.Empty);
					var total = infNFe.Descendants().FirstOrDefault(e => e.Name.LocalName == "vNF")?.Value;
					// vNF uses a dot for decimals, so it is parsed with the invariant culture
					// instead of the program's pt-BR, and "1234.56" gives 1,234.56. A missing vNF
					// gives zero.
					nfe.ValorTotal = total == null ? 0m : decimal.Parse(total, System.Globalization.CultureInfo.InvariantCulture);
					// A key already in the CT-e stops the add with a message, and nothing is
					// added.
					if (cte.NFes.Any(n => n.ChaveDeAcesso == nfe.ChaveDeAcesso))
						throw new Exception("NF-e já incluída neste CT-e!");
				}
				cte.NFes.Add(nfe);
				NFes.AddItem(new NFeVM(nfe));
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
		}

		public void ExcluiNFe(NFeVM nfe)
		{
			if (nfe == null) return;
			cte.NFes.Remove(nfe.NFe);
			NFes.RemoveItem(nfe);
		}

		public void AdicionaUnidadeDeTransporteDeNFe(NFeVM nfe)
		{
			if (nfe == null) return;
			// A new transport unit starts with type 1, and is added to the DTO and to the note's
			// grid together.
			var unidade = new CTeDTO.UnidadeDeTransporteDTO { Tipo = 1 };
			nfe.NFe.UnidadesDeTransporte.Add(unidade);
			nfe.UnidadesDeTransporte.AddItem(new UnidadeDeTransporteDeNFeVM(nfe, unidade));
		}

		public void ExcluiUnidadeDeTransporteDeNFe(UnidadeDeTransporteDeNFeVM unidade)
		{
			if (unidade == null) return;
			unidade.NFe.NFe.UnidadesDeTransporte.Remove(unidade.Unidade);
			unidade.NFe.UnidadesDeTransporte.RemoveItem(unidade);
		}

		public void AdicionaNF()
		{
			// A paper note starts as model "01", dated like the CT-e.
			var nf = new CTeDTO.NFDTO { Modelo = "01", DataDeEmissao = cte.Identificacao.DataDeEmissao };
			cte.NFs.Add(nf);
			NFs.AddItem(new NFVM(nf));
		}

		public void ExcluiNF(NFVM nf)
		{
			if (nf == null) return;
			cte.NFs.Remove(nf.NF);
			NFs.RemoveItem(nf);
		}

		public void AdicionaUnidadeDeTransporteDeNF(NFVM nf)
		{
			if (nf == null) return;
			var unidade = new CTeDTO.UnidadeDeTransporteDTO { Tipo = 1 };
			nf.NF.UnidadesDeTransporte.Add(unidade);
			nf.UnidadesDeTransporte.AddItem(new UnidadeDeTransporteDeNFVM(nf, unidade));
		}

		public void ExcluiUnidadeDeTransporteDeNF(UnidadeDeTransporteDeNFVM unidade)
		{
			if (unidade == null) return;
			unidade.NF.NF.UnidadesDeTransporte.Remove(unidade.Unidade);
			unidade.NF.UnidadesDeTransporte.RemoveItem(unidade);
		}
		#endregion

		#region Duplicatas
		/// <summary>
		/// The instalments; the last row is their total and is not edited.
		/// </summary>
		public ExtendedObservableCollection<DuplicataVM> Duplicatas { get; } = new ExtendedObservableCollection<DuplicataVM>();

		/// <summary>
		/// A new instalment takes what is still to be received, due a month after the previous
		/// one (or after the emission).
		/// </summary>
		public void AdicionaDuplicata()
		{
			// The due date is based on the last instalment's due date, else the emission, else
			// today. AddMonths keeps the day where the month allows, so a 31st falls back to the
			// last day of a shorter month.
			var ultimo = cte.Duplicatas.LastOrDefault()?.DataDeVencimento ?? cte.Identificacao.DataDeEmissao ?? DateTime.Today;
			// Example: 3,000.00 to receive with instalments of 1,000.00 and 1,500.00 gives a new
			// one of 500.00. If the instalments already reach or exceed the value, the new one is
			// 0.00.
			var duplicata = new CTeDTO.DuplicataDTO
			{
				DataDeVencimento = ultimo.AddMonths(1),
				Valor = Math.Max(0m, ValorAReceber - cte.Duplicatas.Sum(d => d.Valor))
			};
			cte.Duplicatas.Add(duplicata);
			// The new row is inserted before the total row, which is then refreshed.
			Duplicatas.InsertNewItem(Duplicatas.Count - 1, new DuplicataVM(this, duplicata));
			Duplicatas.Last().NotifyAll();
		}

		public void ExcluiDuplicata(DuplicataVM duplicata)
		{
			// The total row has no instalment and is never removed.
			if (duplicata?.Duplicata == null) return;
			cte.Duplicatas.Remove(duplicata.Duplicata);
			Duplicatas.RemoveItem(duplicata);
			Duplicatas.Last().NotifyAll();
		}
		#endregion

		#region Observações e chave
		public string Observacoes
		{
			get => cte.Observacoes;
			set
			{
				if (string.Equals(Observacoes, value, StringComparison.Ordinal)) return;
				// The text is stored already converted by ToAsciiReceitaFederal, so the getter can
				// return something other than what was typed. The early return compares against
				// that converted text.
				cte.Observacoes = value?.ToAsciiReceitaFederal();
				Notify(nameof(Observacoes));
			}
		}

		public void CopiaChaveDeAcessoParaClipboard()
		{
			try
			{
				// With no key yet, nothing is copied.
				if (string.IsNullOrEmpty(cte.ChaveDeAcesso)) return;
				System.Windows.Forms.Clipboard.SetText(cte.ChaveDeAcesso);
			}
			catch (Exception ex) { viewServices.ShowError(ex); }
		}
		#endregion

		#region Salva
		/// <summary>
		/// Checks the document, numbers its instalments, sends it to the server and keeps the
		/// number the server gave, and the user's choices for the next CT-e.
		/// </summary>
		public bool Salva()
		{
			try
			{
				// A read-only CT-e is not saved, and no message is shown.
				if (IsModoConsulta) return false;
				// valida throws with the full list, which the catch shows and turns into false.
				valida();
				// Instalments are numbered "number/sequence", as in 123/1 and 123/2. While the
				// CT-e's number is still blank they stay unnumbered.
				if (cte.Duplicatas.Any() && !string.IsNullOrWhiteSpace(cte.Identificacao.NumeroDoCTe))
					for (var i = 0; i < cte.Duplicatas.Count; i++)
						cte.Duplicatas[i].Numero = $"{cte.Identificacao.NumeroDoCTe}/{i + 1}";
				viewServices.ShowWaitCursor();
				// The post returns only the id and timestamp, so the CT-e is read back to learn
				// the number and situation the server set.
				var identificador = RestClient.Post<IdentificadorDTO>("VendasAPI/CTes", cte);
				cte.Id = identificador.Id;
				cte.TimeStamp = identificador.TimeStamp;
				var salvo = RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id);
				cte.Identificacao.NumeroDoCTe = salvo.Identificacao.NumeroDoCTe;
				cte.SituacaoCTe = salvo.SituacaoCTe;
				// The nature, payer type, main product and ICMS situation are kept as JSON under
				// "PreferenciasCTes".
				Login.SetPreferencia("PreferenciasCTes", Newtonsoft.Json.JsonConvert.SerializeObject(new PreferenciasCTeDTO
				{
					IdNaturezaDeOperacao = cte.IdNaturezaDeOperacao,
					TipoDeTomador = cte.TipoDeTomador,
					ProdutoPredominante = cte.InformacoesDaCarga.ProdutoPredominante,
					CstIcms = cte.Icms.Cst
				}));
				return true;
			}
			catch (Exception ex)
			{
				viewServices.ShowError(ex);
				return false;
			}
			finally { viewServices.ShowDefaultCursor(); }
		}

		/// <summary>
		/// Every missing item is listed in one message.
		/// </summary>
		private void valida()
		{
			var sb = new StringBuilder();
			if (cte.Identificacao.DataDeEmissao == null) sb.AppendLine("Data de emissão não informada!");
			// The number is required only when the user can type it.
			if (IsNumeroEditavel && string.IsNullOrWhiteSpace(cte.Identificacao.NumeroDoCTe)) sb.AppendLine("Número do CT-e não informado!");
			if (cte.IdNaturezaDeOperacao == null) sb.AppendLine("Natureza de operação não informada!");
			if (cte.Remetente == null) sb.AppendLine("Remetente não informado!");
			if (cte.Destinatario == null) sb.AppendLine("Destinatário não informado!");
			// Payer types 0 and 3 need no extra check, since sender and recipient are always
			// required above.
			if (cte.TipoDeTomador == 1 && cte.Expedidor == null) sb.AppendLine("Expedidor (tomador) não informado!");
			if (cte.TipoDeTomador == 2 && cte.Recebedor == null) sb.AppendLine("Recebedor (tomador) não informado!");
			if (cte.TipoDeTomador == 4 && cte.Tomador == null) sb.AppendLine("Tomador não informado!");
			if (cte.MunicipioInicio == null) sb.AppendLine("Município de início da prestação não informado!");
			if (cte.MunicipioFim == null) sb.AppendLine("Município de fim da prestação não informado!");
			if (cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico <= 0) sb.AppendLine("Valor da prestação não informado!");
			if (cte.ValoresDaPrestacaoDeServico.Componentes.Any(c => string.IsNullOrWhiteSpace(c.Nome))) sb.AppendLine("Componente do valor sem nome!");
			if (cte.ValoresDaPrestacaoDeServico.ValorAReceber > cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico) sb.AppendLine("Valor a receber maior que o valor da prestação!");
			if (string.IsNullOrEmpty(cte.Icms.Cst)) sb.AppendLine("Situação tributária do ICMS não informada!");
			if (string.IsNullOrWhiteSpace(cte.InformacoesDaCarga.ProdutoPredominante)) sb.AppendLine("Produto predominante não informado!");
			if (!cte.NFes.Any() && !cte.NFs.Any()) sb.AppendLine("Nenhum documento transportado informado!");
			foreach (var nfe in cte.NFes.Where(n => !IsChaveDeNFeValida(n.ChaveDeAcesso)))
				sb.AppendLine($"Chave de NF-e inválida: {nfe.ChaveDeAcesso}!");
			if (cte.NFs.Any(n => string.IsNullOrWhiteSpace(n.Numero) || n.DataDeEmissao == null || n.ValorTotal <= 0)) sb.AppendLine("Nota fiscal sem número, data ou valor!");
			// The instalments must match the value to receive exactly, to the cent. Having no
			// instalments at all is accepted.
			if (cte.Duplicatas.Any() && cte.Duplicatas.Sum(d => d.Valor) != cte.ValoresDaPrestacaoDeServico.ValorAReceber)
				sb.AppendLine("A soma das duplicatas difere do valor a receber!");
			// With no emission date the nullable comparison is false, so only missing due dates
			// are flagged. The missing emission date is itself listed above.
			if (cte.Duplicatas.Any(d => d.DataDeVencimento == null || d.DataDeVencimento < cte.Identificacao.DataDeEmissao)) sb.AppendLine("Duplicata sem vencimento ou vencida antes da emissão!");
			if (sb.Length > 0)
				throw new Exception(sb.ToString());
		}

		/// <summary>
		/// 44 digits of an NF-e (model 55) whose last is the modulo-11 check digit of the others.
		/// </summary>
		public static bool IsChaveDeNFeValida(string chave)
			=> Infra.Service.ValidadorDeChaveDeAcesso.Valida(chave) && chave.Substring(20, 2) == "55";
		#endregion

		#region Classes auxiliares
		/// <summary>
		/// A client or supplier offered as a party; the search box reads these properties.
		/// </summary>
		public class ClienteFornecedorVM : VmBase
		{
			public ClienteFornecedorDTO Cliente { get; }
			public int Id => Cliente.Id;
			public string Nome => Cliente.Nome;
			public string NomeFantasia => Cliente.NomeFantasia;
			public string CpfCnpjFormatado => Cliente.CnpjCpf.FormataCnpjCpf();
			public string InscricaoEstadual => Cliente.InscricaoEstadual;
			/// <summary>
			/// Reads as the name, a dash and the formatted CPF or CNPJ.
			/// </summary>
			public string Descricao => $"{Nome} - {CpfCnpjFormatado}";

			public ClienteFornecedorVM(ClienteFornecedorDTO cliente) { Cliente = cliente; }
		}

		/// <summary>
		/// A component of the service's value; with no component it is the total row.
		/// </summary>
		public class ComponenteDeValorVM : VmBase
		{
			private readonly CTeViewModel viewModel;
			public CTeDTO.ComponenteDTO Componente { get; }
			/// <summary>
			/// The total row is the one built with a null component. Its name is TOTAL and its
			/// setters do nothing.
			/// </summary>
			public bool IsTotal => Componente == null;

			public string Nome
			{
				get => IsTotal ? "TOTAL" : Componente.Nome;
				set { if (IsTotal || string.Equals(Nome, value, StringComparison.Ordinal)) return; Componente.Nome = value; Notify(nameof(Nome)); }
			}

			public decimal Valor
			{
				get => IsTotal ? viewModel.ValorTotalPrestacaoServico : Componente.Valor;
				set
				{
					if (IsTotal || Valor == value) return;
					Componente.Valor = value;
					Notify(nameof(Valor));
					// Each value change reruns the owner's totals, so the total row, the value to
					// receive, the ICMS and the instalments' total follow at once.
					viewModel.totalizaComponentes();
				}
			}

			public ComponenteDeValorVM(CTeViewModel viewModel, CTeDTO.ComponenteDTO componente)
			{
				this.viewModel = viewModel;
				Componente = componente;
			}
		}

		public class QuantidadeDeCargaVM : VmBase
		{
			public CTeDTO.QuantidadeDTO Quantidade { get; }
			/// <summary>
			/// These setters write and notify on every assignment, even when the value is
			/// unchanged.
			/// </summary>
			public string CodigoDaUnidade { get => Quantidade.CodigoDaUnidade; set { Quantidade.CodigoDaUnidade = value; Notify(nameof(CodigoDaUnidade)); } }
			public string TipoDeMedida { get => Quantidade.TipoDeMedida; set { Quantidade.TipoDeMedida = value; Notify(nameof(TipoDeMedida)); } }
			public decimal Valor { get => Quantidade.Quantidade; set { Quantidade.Quantidade = value; Notify(nameof(Valor)); } }

			public QuantidadeDeCargaVM(CTeDTO.QuantidadeDTO quantidade) { Quantidade = quantidade; }
		}

		public class NFeVM : VmBase
		{
			public CTeDTO.NFeDTO NFe { get; }
			/// <summary>
			/// Only digits are kept, so a pasted key like "12 34.5" is stored as "12345".
			/// </summary>
			public string ChaveDeAcesso { get => NFe.ChaveDeAcesso; set { NFe.ChaveDeAcesso = value == null ? null : new string(value.Where(char.IsDigit).ToArray()); Notify(nameof(ChaveDeAcesso)); } }
			public decimal ValorTotal { get => NFe.ValorTotal; set { NFe.ValorTotal = value; Notify(nameof(ValorTotal)); } }
			public ExtendedObservableCollection<UnidadeDeTransporteDeNFeVM> UnidadesDeTransporte { get; } = new ExtendedObservableCollection<UnidadeDeTransporteDeNFeVM>();

			public NFeVM(CTeDTO.NFeDTO nfe)
			{
				NFe = nfe;
				// The unit wrappers are built from the DTO's units and point back to this NF-e,
				// which the remove action uses to reach both lists.
				UnidadesDeTransporte.Replace(nfe.UnidadesDeTransporte.Select(u => new UnidadeDeTransporteDeNFeVM(this, u)));
			}
		}

		public class UnidadeDeTransporteDeNFeVM : VmBase
		{
			public NFeVM NFe { get; }
			public CTeDTO.UnidadeDeTransporteDTO Unidade { get; }
			public int Tipo { get => Unidade.Tipo; set { Unidade.Tipo = value; Notify(nameof(Tipo)); } }
			public string Identificacao { get => Unidade.Identificacao; set { Unidade.Identificacao = value; Notify(nameof(Identificacao)); } }

			public UnidadeDeTransporteDeNFeVM(NFeVM nfe, CTeDTO.UnidadeDeTransporteDTO unidade) { NFe = nfe; Unidade = unidade; }
		}

		public class NFVM : VmBase
		{
			public CTeDTO.NFDTO NF { get; }
			public string Modelo { get => NF.Modelo; set { NF.Modelo = value; Notify(nameof(Modelo)); } }
			public string Serie { get => NF.Serie; set { NF.Serie = value; Notify(nameof(Serie)); } }
			public string Numero { get => NF.Numero; set { NF.Numero = value; Notify(nameof(Numero)); } }
			/// <summary>
			/// Shown as dd/MM/yyyy. Text that ParseNull turns into no date leaves the note undated,
			/// which valida reports.
			/// </summary>
			public string DataDeEmissao { get => NF.DataDeEmissao?.ToString("dd/MM/yyyy"); set { NF.DataDeEmissao = value.ParseNull(); Notify(nameof(DataDeEmissao)); } }
			public decimal ValorTotal { get => NF.ValorTotal; set { NF.ValorTotal = value; Notify(nameof(ValorTotal)); } }
			public ExtendedObservableCollection<UnidadeDeTransporteDeNFVM> UnidadesDeTransporte { get; } = new ExtendedObservableCollection<UnidadeDeTransporteDeNFVM>();

			public NFVM(CTeDTO.NFDTO nf)
			{
				NF = nf;
				UnidadesDeTransporte.Replace(nf.UnidadesDeTransporte.Select(u => new UnidadeDeTransporteDeNFVM(this, u)));
			}
		}

		public class UnidadeDeTransporteDeNFVM : VmBase
		{
			public NFVM NF { get; }
			public CTeDTO.UnidadeDeTransporteDTO Unidade { get; }
			public int Tipo { get => Unidade.Tipo; set { Unidade.Tipo = value; Notify(nameof(Tipo)); } }
			public string Identificacao { get => Unidade.Identificacao; set { Unidade.Identificacao = value; Notify(nameof(Identificacao)); } }

			public UnidadeDeTransporteDeNFVM(NFVM nf, CTeDTO.UnidadeDeTransporteDTO unidade) { NF = nf; Unidade = unidade; }
		}

		/// <summary>
		/// An instalment; with no instalment it is the total row.
		/// </summary>
		public class DuplicataVM : VmBase
		{
			private readonly CTeViewModel viewModel;
			public CTeDTO.DuplicataDTO Duplicata { get; }
			public bool IsTotal => Duplicata == null;
			/// <summary>
			/// Numbers are filled only by Salva; the total row shows TOTAL.
			/// </summary>
			public string Numero => IsTotal ? "TOTAL" : Duplicata.Numero;

			public string DataDeVencimento
			{
				// The total row has no due date, so it shows empty.
				get => Duplicata?.DataDeVencimento?.ToString("dd/MM/yyyy");
				set { if (IsTotal) return; Duplicata.DataDeVencimento = value.ParseNull(); Notify(nameof(DataDeVencimento)); }
			}

			public decimal Valor
			{
				// The total row sums the instalments live from the DTO.
				get => IsTotal ? viewModel.cte.Duplicatas.Sum(d => d.Valor) : Duplicata.Valor;
				set
				{
					if (IsTotal || Valor == value) return;
					Duplicata.Valor = value;
					Notify(nameof(Valor));
					// The total row is notified after each change, so the sum shown stays current.
					viewModel.Duplicatas.Last().NotifyAll();
				}
			}

			public DuplicataVM(CTeViewModel viewModel, CTeDTO.DuplicataDTO duplicata)
			{
				this.viewModel = viewModel;
				Duplicata = duplicata;
			}
		}
		#endregion
	}
}
