/*
 * Backs an editing screen for one operation nature: the view model wraps a NaturezaDeOperacaoDTO
 * and exposes its fields as change-notifying properties. Every setter writes straight into that
 * DTO, so the DTO is the single shared state, and Salva posts it as it stands. The rule, retention
 * and IBS/CBS tables are each mirrored by an observable collection of nested row view models that
 * point at the same child DTOs, so add and delete must touch both lists. Field rules are
 * re-checked on each edit and again in validaFormulario before saving. Account, group and product
 * choices are delegated to the view's pickers.
 */
using Constants.VO;
using DataTransfer.DTO;
using Facilities;
using Facilities.Caches;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WebserviceClients.Rest;

namespace GarraNo.ViewModels
{
	/// <summary>
	/// Reads and writes go to the wrapped DTO, and most setters return early when the value is
	/// unchanged, so bindings that set the same value raise no notifications.
	/// </summary>
	public class NaturezaDeOperacaoViewModel : VmBase
	{
		#region Atributos
		/// <summary>
		/// Supplies the account, stock group and product pickers; each picker returns null when
		/// nothing is chosen.
		/// </summary>
		private readonly INaturezaDeOperacaoView view;
		/// <summary>
		/// The DTO being edited; every property, row view model and the save call share this one
		/// instance.
		/// </summary>
		private readonly NaturezaDeOperacaoDTO natureza;
		/// <summary>
		/// Shows errors and switches between the wait and default cursors; the nested IbsCbsVM rows
		/// reach it through their parent reference.
		/// </summary>
		private readonly IViewServices viewServices = new ViewServices();
		/// <summary>
		/// Starts false, so passing false to the constructor leaves the field unchanged and
		/// notifies nothing.
		/// </summary>
		private bool isModoConsulta;
		#endregion

		#region Propriedades
		/// <summary>
		/// Query mode hides the save button and relabels cancel, so both derived properties are
		/// notified along with this one.
		/// </summary>
		public bool IsModoConsulta
		{
			get
			{
				return isModoConsulta;
			}
			set
			{
				if (isModoConsulta == value)
				{
					return;
				}

				isModoConsulta = value;

				Notify(nameof(IsBotaoSalvarVisivel));
				Notify(nameof(RotuloDoBotaoCancelar));
				Notify(nameof(IsModoConsulta));
			}
		}

		/// <summary>
		/// Read from the cached system parameters on each get, not stored per nature.
		/// </summary>
		public bool IsContratoDeVendaVisivel => Cache.ParametroDeSistemaCache.IsVerticalAgricola;

		public bool IsBotaoSalvarVisivel => !IsModoConsulta;

		/// <summary>
		/// The rules table is shown when either the accounting flag or the stock-movement flag is
		/// on.
		/// </summary>
		public bool IsRegrasDeContabilizacaoVisiveis => natureza.IsContabilizavel || natureza.IsMovimentacaoDeEstoque;

		public bool IsContaDebitoDoValorDaOperacaoVisivel => natureza.IsContabilizavel;

		public bool IsContaCreditoDoValorDaOperacaoVisivel => natureza.IsContabilizavel;

		/// <summary>
		/// The stock-movement debit column needs stock movement plus the DTO's IsSaida, and the
		/// credit column below needs IsEntrada; when these are false,
		/// atualizaRegrasDeContabilizacao clears the matching accounts.
		/// </summary>
		public bool IsContaDebitoMovEstoqueVisivel => natureza.IsMovimentacaoDeEstoque && natureza.IsSaida;

		public bool IsContaCreditoMovEstoqueVisivel => natureza.IsMovimentacaoDeEstoque && natureza.IsEntrada;

		/// <summary>
		/// Returns "FECHAR" in query mode and "CANCELAR" otherwise.
		/// </summary>
		public string RotuloDoBotaoCancelar => IsModoConsulta ? "FECHAR" : "CANCELAR";

		/// <summary>
		/// These option lists are built by a new call to the value-object factory on each get.
		/// </summary>
		public List<CstIcmsVO> OpcoesDeCstIcms => CstIcmsVO.Situacoes();

		public List<CstPisVO> OpcoesDeCstPis => CstPisVO.Situacoes();

		public List<CstCofinsVO> OpcoesDeCstCofins => CstCofinsVO.Situacoes();

		public List<CstIpiVO> OpcoesDeCstIpi => CstIpiVO.Situacoes();

		public List<ModalidadeBcIcmsVO> OpcoesDeBcIcms => ModalidadeBcIcmsVO.Modalidades();

		public List<ModalidadeBcIcmsStVO> OpcoesDeBcIcmsSt => ModalidadeBcIcmsStVO.Modalidades();

		public List<CsosnVO> OpcoesDeCsosn => CsosnVO.Itens();

		public List<TipoDeNaturezaDeOperacaoVO> Tipos => TipoDeNaturezaDeOperacaoVO.Tipos;

		/// <summary>
		/// Filled once from the local CFOP cache in the constructor.
		/// </summary>
		public ExtendedObservableCollection<CfopVM> Cfops { get; } = new ExtendedObservableCollection<CfopVM>();

		/// <summary>
		/// Rows wrap the same objects held in natureza.RegrasDeContabilizacao, so edits made
		/// through a row reach the DTO directly.
		/// </summary>
		public ExtendedObservableCollection<RegraDeContabilizacaoVM> RegrasDeContabilizacao { get; } = new ExtendedObservableCollection<RegraDeContabilizacaoVM>();

		/// <summary>
		/// Each row keeps a reference back to this view model so it can use viewServices.
		/// </summary>
		public ExtendedObservableCollection<IbsCbsVM> QuadroDeIbsCbs { get; } = new ExtendedObservableCollection<IbsCbsVM>();

		public ExtendedObservableCollection<RetencaoVM> Retencoes { get; } = new ExtendedObservableCollection<RetencaoVM>();

		public bool IsAtiva
		{
			get
			{
				return natureza.IsAtiva;
			}
			set
			{
				if (IsAtiva == value)
				{
					return;
				}

				natureza.IsAtiva = value;

				Notify(nameof(IsAtiva));
			}
		}

		/// <summary>
		/// Changing the type may change which rule accounts apply, so stale accounts are cleared
		/// before the visibility properties are notified.
		/// </summary>
		public int IdTipo
		{
			get
			{
				return natureza.IdTipo;
			}
			set
			{
				if (IdTipo == value)
				{
					return;
				}

				// The DTO is written first so that atualizaRegrasDeContabilizacao and the
				// visibility checks read the new value.
				natureza.IdTipo = value;

				atualizaRegrasDeContabilizacao();

				notify(nameof(IsContaDebitoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaCreditoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaDebitoMovEstoqueVisivel));
				notify(nameof(IsContaCreditoMovEstoqueVisivel));

				Notify(nameof(IdTipo));
			}
		}

		/// <summary>
		/// Validation runs on every change, so a blank name is flagged at once rather than only
		/// when saving.
		/// </summary>
		public string Nome
		{
			get
			{
				return natureza.Nome;
			}
			set
			{
				// The comparison is ordinal, so a change in letter case alone still counts as a
				// change.
				if (string.Equals(Nome, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.Nome = value;

				validaNome();

				Notify(nameof(Nome));
			}
		}

		public string Descricao
		{
			get
			{
				return natureza.Descricao;
			}
			set
			{
				if (string.Equals(Descricao, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.Descricao = value;

				validaDescricao();

				Notify(nameof(Descricao));
			}
		}

		public int? Cfop
		{
			get
			{
				return natureza.Cfop;
			}
			set
			{
				if (Nullable.Equals(Cfop, value))
				{
					return;
				}

				natureza.Cfop = value;

				Notify(nameof(Cfop));
			}
		}

		public string CstIcms
		{
			get
			{
				return natureza.CstIcms;
			}
			set
			{
				if (string.Equals(CstIcms, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CstIcms = value;

				Notify(nameof(CstIcms));
			}
		}

		public string Csosn
		{
			get
			{
				return natureza.Csosn;
			}
			set
			{
				if (string.Equals(Csosn, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.Csosn = value;

				Notify(nameof(Csosn));
			}
		}

		public string ModalidadeBcIcms
		{
			get
			{
				return natureza.ModalidadeBcIcms;
			}
			set
			{
				if (string.Equals(ModalidadeBcIcms, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.ModalidadeBcIcms = value;

				Notify(nameof(ModalidadeBcIcms));
			}
		}

		/// <summary>
		/// Each rate setter validates right after writing, so the error for the field is refreshed
		/// as the user types.
		/// </summary>
		public decimal? AliquotaIcms
		{
			get
			{
				return natureza.AliquotaIcms;
			}
			set
			{
				if (Nullable.Equals(AliquotaIcms, value))
				{
					return;
				}

				natureza.AliquotaIcms = value;

				validaAliquotaIcms();

				Notify(nameof(AliquotaIcms));
			}
		}

		public string ModalidadeBcIcmsSt
		{
			get
			{
				return natureza.ModalidadeBcIcmsSt;
			}
			set
			{
				if (string.Equals(ModalidadeBcIcmsSt, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.ModalidadeBcIcmsSt = value;

				Notify(nameof(ModalidadeBcIcmsSt));
			}
		}

		public decimal? PercReducaoBcIcms
		{
			get
			{
				return natureza.PercReducaoBcIcms;
			}
			set
			{
				if (Nullable.Equals(PercReducaoBcIcms, value))
				{
					return;
				}

				natureza.PercReducaoBcIcms = value;

				validaPercReducaoBcIcms();

				Notify(nameof(PercReducaoBcIcms));
			}
		}

		public decimal? AliquotaIcmsSt
		{
			get
			{
				return natureza.AliquotaIcmsSt;
			}
			set
			{
				if (Nullable.Equals(AliquotaIcmsSt, value))
				{
					return;
				}

				natureza.AliquotaIcmsSt = value;

				validaAliquotaIcmsSt();

				Notify(nameof(AliquotaIcmsSt));
			}
		}

		public string CstPis
		{
			get
			{
				return natureza.CstPis;
			}
			set
			{
				if (string.Equals(CstPis, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CstPis = value;

				Notify(nameof(CstPis));
			}
		}

		public decimal? AliquotaPis
		{
			get
			{
				return natureza.AliquotaPis;
			}
			set
			{
				if (Nullable.Equals(AliquotaPis, value))
				{
					return;
				}

				natureza.AliquotaPis = value;

				validaAliquotaPis();

				Notify(nameof(AliquotaPis));
			}
		}

		public decimal? AliquotaPisSt
		{
			get
			{
				return natureza.AliquotaPisSt;
			}
			set
			{
				if (Nullable.Equals(AliquotaPisSt, value))
				{
					return;
				}

				natureza.AliquotaPisSt = value;

				validaAliquotaPisSt();

				Notify(nameof(AliquotaPisSt));
			}
		}

		public string CstCofins
		{
			get
			{
				return natureza.CstCofins;
			}
			set
			{
				if (string.Equals(CstCofins, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CstCofins = value;

				Notify(nameof(CstCofins));
			}
		}

		public decimal? AliquotaCofins
		{
			get
			{
				return natureza.AliquotaCofins;
			}
			set
			{
				if (Nullable.Equals(AliquotaCofins, value))
				{
					return;
				}

				natureza.AliquotaCofins = value;

				validaAliquotaCofins();

				Notify(nameof(AliquotaCofins));
			}
		}

		public decimal? AliquotaCofinsSt
		{
			get
			{
				return natureza.AliquotaCofinsSt;
			}
			set
			{
				if (Nullable.Equals(AliquotaCofinsSt, value))
				{
					return;
				}

				natureza.AliquotaCofinsSt = value;

				validaAliquotaCofinsSt();

				Notify(nameof(AliquotaCofinsSt));
			}
		}

		public string CstIpi
		{
			get
			{
				return natureza.CstIpi;
			}
			set
			{
				if (string.Equals(CstIpi, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CstIpi = value;

				Notify(nameof(CstIpi));
			}
		}

		public decimal? AliquotaIpi
		{
			get
			{
				return natureza.AliquotaIpi;
			}
			set
			{
				if (Nullable.Equals(AliquotaIpi, value))
				{
					return;
				}

				natureza.AliquotaIpi = value;

				validaAliquotaIpi();

				Notify(nameof(AliquotaIpi));
			}
		}

		public string CEnqIpi
		{
			get
			{
				return natureza.CEnqIpi;
			}
			set
			{
				if (string.Equals(CEnqIpi, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CEnqIpi = value;

				Notify(nameof(CEnqIpi));
			}
		}

		public string CodigoBeneficioFiscalUF
		{
			get
			{
				return natureza.CodigoBeneficioFiscalUF;
			}
			set
			{
				if (string.Equals(CodigoBeneficioFiscalUF, value, StringComparison.Ordinal))
				{
					return;
				}

				natureza.CodigoBeneficioFiscalUF = value;

				Notify(nameof(CodigoBeneficioFiscalUF));
			}
		}

		public string InformacoesAdicionaisFisco
		{
			get
			{
				return natureza.InformacoesAdicionaisFisco;
			}
			set
			{
				if (string.Equals(InformacoesAdicionaisFisco, value, StringComparison.Ordinal))
				{
					return;
				}

				// The text is converted with ToAsciiReceitaFederal before it is stored, so the DTO
				// holds the converted text, not the typed text.
				natureza.InformacoesAdicionaisFisco = value.ToAsciiReceitaFederal();

				notify(nameof(InformacoesAdicionaisFisco));

				Notify(nameof(InformacoesAdicionaisFisco));
			}
		}

		public bool IsHabilitadoParaNFe
		{
			get
			{
				return natureza.IsHabilitadoParaNFe;
			}
			set
			{
				if (IsHabilitadoParaNFe == value)
				{
					return;
				}

				natureza.IsHabilitadoParaNFe = value;

				Notify(nameof(IsHabilitadoParaNFe));
			}
		}

		public bool IsMovimentacaoDeMercadorias
		{
			get
			{
				return natureza.IsMovimentacaoDeMercadorias;
			}
			set
			{
				if (IsMovimentacaoDeMercadorias == value)
				{
					return;
				}

				natureza.IsMovimentacaoDeMercadorias = value;

				Notify(nameof(IsMovimentacaoDeMercadorias));
			}
		}

		public bool IsGerarContasAReceber
		{
			get
			{
				return natureza.IsGerarContasAReceber;
			}
			set
			{
				if (IsGerarContasAReceber == value)
				{
					return;
				}

				natureza.IsGerarContasAReceber = value;

				Notify(nameof(IsGerarContasAReceber));
			}
		}

		/// <summary>
		/// Turning stock movement off hides both stock-movement account columns, and the loop in
		/// atualizaRegrasDeContabilizacao nulls those accounts on every rule.
		/// </summary>
		public bool IsMovimentacaoDeEstoque
		{
			get
			{
				return natureza.IsMovimentacaoDeEstoque;
			}
			set
			{
				if (IsMovimentacaoDeEstoque == value)
				{
					return;
				}

				natureza.IsMovimentacaoDeEstoque = value;

				atualizaRegrasDeContabilizacao();

				notify(nameof(IsRegrasDeContabilizacaoVisiveis));
				notify(nameof(IsContaDebitoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaCreditoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaDebitoMovEstoqueVisivel));
				notify(nameof(IsContaCreditoMovEstoqueVisivel));

				Notify(nameof(IsMovimentacaoDeEstoque));
			}
		}

		/// <summary>
		/// Unlike the other flags, turning accounting off does not just clear columns: it empties
		/// the rule list in both the view collection and the DTO.
		/// </summary>
		public bool IsContabilizavel
		{
			get
			{
				return natureza.IsContabilizavel;
			}
			set
			{
				if (IsContabilizavel == value)
				{
					return;
				}

				natureza.IsContabilizavel = value;

				// Both lists are cleared so the screen and the saved DTO stay in step; clearing
				// only one would save rules the user no longer sees, or the reverse.
				if(!natureza.IsContabilizavel)
				{
					RegrasDeContabilizacao.ClearAll();
					natureza.RegrasDeContabilizacao.Clear();
				}

				notify(nameof(IsRegrasDeContabilizacaoVisiveis));
				notify(nameof(IsContaDebitoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaCreditoDoValorDaOperacaoVisivel));

				Notify(nameof(IsContabilizavel));
			}
		}

		/// <summary>
		/// Listed here with atualizaRegrasDeContabilizacao and the value-account notifications.
		/// </summary>
		public bool IsDevolucao
		{
			get
			{
				return natureza.IsDevolucao;
			}
			set
			{
				if (IsDevolucao == value)
				{
					return;
				}

				natureza.IsDevolucao = value;

				atualizaRegrasDeContabilizacao();

				notify(nameof(IsContaDebitoDoValorDaOperacaoVisivel));
				notify(nameof(IsContaCreditoDoValorDaOperacaoVisivel));

				Notify(nameof(IsDevolucao));
			}
		}

		public bool IsContratoDeVendaObrigatorio
		{
			get
			{
				return natureza.IsContratoDeVendaObrigatorio;
			}
			set
			{
				if (IsContratoDeVendaObrigatorio == value)
				{
					return;
				}

				natureza.IsContratoDeVendaObrigatorio = value;

				Notify(nameof(IsContratoDeVendaObrigatorio));
			}
		}
		#endregion

		#region Construtores
		/// <summary>
		/// The DTO is used by reference and is changed in place.
		/// </summary>
		public NaturezaDeOperacaoViewModel(INaturezaDeOperacaoView view, NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
		{
			this.view = view;
			this.natureza = natureza;

			// Goes through the setter so the save button and cancel label are notified when the
			// value is true.
			IsModoConsulta = isModoConsulta;

			// The loaders fill the observable collections from the cache and from the DTO's own
			// child lists, and each catches its own errors so one failure does not stop the rest.
			carregaCfops();
			carregaRegrasDeContabilizacao();
			carregaRetencoes();
			// This loader also replaces a null ParametrosIbsCbs with an empty list, so
			// AdicionaIbsCbs can add to it later.
			carregaQuadroDeIbsCbs();

			// Each loader already resets the cursor in its finally block; this final call covers
			// the constructor as a whole.
			viewServices.ShowDefaultCursor();
		}
		#endregion

		#region Metodos Publicos

		/// <summary>
		/// Clearing goes through the property setter, so the DTO is updated and the change is
		/// notified the same way as a user edit; the other Remove methods follow the same pattern.
		/// </summary>
		public void RemoveCfop()
		{
			try
			{
				Cfop = null;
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

		public void RemoveCstIcms()
		{
			try
			{
				CstIcms = null;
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

		public void RemoveModalidadeBcIcms()
		{
			try
			{
				ModalidadeBcIcms = null;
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

		public void RemoveModalidadeBcIcmsSt()
		{
			try
			{
				ModalidadeBcIcmsSt = null;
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

		public void RemoveCstPis()
		{
			try
			{
				CstPis = null;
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

		public void RemoveCstCofins()
		{
			try
			{
				CstCofins = null;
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

		public void RemoveCstIpi()
		{
			try
			{
				CstIpi = null;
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

		public void RemoveCsosn()
		{
			try
			{
				Csosn = null;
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

		/// <summary>
		/// Creates an empty retention, which validaRetencoes will reject on save until it has a
		/// name and a debit account.
		/// </summary>
		public void AdicionaRetencao()
		{
			try
			{
				var retencao = new NaturezaDeOperacaoDTO.RetencaoDTO();

				// The DTO is added to first and then wrapped, so the row and the DTO entry are the
				// same object.
				natureza.Retencoes.Add(retencao);
				Retencoes.AddItem(new RetencaoVM(retencao));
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

		/// <summary>
		/// Removes the row and then its DTO by reference, so the two lists stay the same length.
		/// </summary>
		public void ExcluiRetencao(RetencaoVM retencaoVM)
		{
			try
			{
				Retencoes.Remove(retencaoVM);
				natureza.Retencoes.Remove(retencaoVM.Retencao);
			}
			catch (Exception ex)
			{
				viewServices.ShowError(ex);
			}
		}

		public void AdicionaRegraDeContabilizacao()
		{
			try
			{
				var regra = new NaturezaDeOperacaoDTO.RegraDeContabilizacaoDTO();

				natureza.RegrasDeContabilizacao.Add(regra);
				RegrasDeContabilizacao.AddItem(new RegraDeContabilizacaoVM(regra));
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

		public void ExcluiRegraDeContabilizacao(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				RegrasDeContabilizacao.Remove(regraDeContabilizacaoVM);
				natureza.RegrasDeContabilizacao.Remove(regraDeContabilizacaoVM.Regra);
			}
			catch (Exception ex)
			{
				viewServices.ShowError(ex);
			}
		}

		/// <summary>
		/// Cancelling the picker (null) leaves the current account as it is.
		/// </summary>
		public void SelecionaContaDebitoRetencao(RetencaoVM retencaoVM)
		{
			try
			{
				var conta = view.SelecionaContaContabil();

				if (conta == null)
				{
					return;
				}

				// Only the four displayed fields are copied into a new DTO owned by the retention.
				retencaoVM.Retencao.ContaDebito = new NaturezaDeOperacaoDTO.ContaContabilDTO
				{
					Classificacao = conta.Classificacao,
					CodigoReduzido = conta.CodigoReduzido,
					Id = conta.Id,
					Nome = conta.Nome,
				};
				// The property name is passed as text; the row's ContaDebito getter formats the
				// new account.
				retencaoVM.Notify("ContaDebito");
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

		/// <summary>
		/// Offers only the active groups from the cache.
		/// </summary>
		public void SelecionaGrupoDeEstoque(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				var grupo = view.SelecionaGrupoDeEstoque(Cache.GrupoDeEstoqueCache.GruposAtivos);

				if (grupo == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.GrupoDeEstoque = new NaturezaDeOperacaoDTO.GrupoDeEstoqueDTO
				{
					Id = grupo.Id,
					Nome = grupo.Nome,
				};
				regraDeContabilizacaoVM.Notify("NomeDoGrupoDeEstoque");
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

		public void SelecionaProduto(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				// The product picker gets both the active groups and the active items, and the
				// chosen product's Id and Nome are copied into a new DTO on the rule.
				var produto = view.SelecionaProduto(Cache.GrupoDeEstoqueCache.GruposAtivos, Cache.ItemDeEstoqueCache.ItensAtivos);

				if (produto == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.Produto = new NaturezaDeOperacaoDTO.ItemDeEstoqueDTO
				{
					Id = produto.Id,
					Nome = produto.Nome,
				};
				regraDeContabilizacaoVM.Notify("NomeDoProduto");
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

		/// <summary>
		/// Same flow as the other account pickers; the notified name matches the row property that
		/// formats the account.
		/// </summary>
		public void SelecionaContaDebitoDoValorDaOperacao(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				var conta = view.SelecionaContaContabil();

				if (conta == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.ContaDebitoDoValorDaOperacao = new NaturezaDeOperacaoDTO.ContaContabilDTO
				{
					Classificacao = conta.Classificacao,
					CodigoReduzido = conta.CodigoReduzido,
					Id = conta.Id,
					Nome = conta.Nome,
				};
				regraDeContabilizacaoVM.Notify(nameof(RegraDeContabilizacaoVM.ContaDebitoDoValorDaOperacao));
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

		public void SelecionaContaCreditoDoValorDaOperacao(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				var conta = view.SelecionaContaContabil();

				if (conta == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.ContaCreditoDoValorDaOperacao = new NaturezaDeOperacaoDTO.ContaContabilDTO
				{
					Classificacao = conta.Classificacao,
					CodigoReduzido = conta.CodigoReduzido,
					Id = conta.Id,
					Nome = conta.Nome,
				};
				regraDeContabilizacaoVM.Notify(nameof(RegraDeContabilizacaoVM.ContaCreditoDoValorDaOperacao));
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

		public void SelecionaContaDebitoMovEstoque(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				var conta = view.SelecionaContaContabil();

				if (conta == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.ContaDebitoMovEstoque = new NaturezaDeOperacaoDTO.ContaContabilDTO
				{
					Classificacao = conta.Classificacao,
					CodigoReduzido = conta.CodigoReduzido,
					Id = conta.Id,
					Nome = conta.Nome,
				};
				regraDeContabilizacaoVM.Notify(nameof(RegraDeContabilizacaoVM.ContaDebitoMovEstoque));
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

		public void SelecionaContaCreditoMovEstoque(RegraDeContabilizacaoVM regraDeContabilizacaoVM)
		{
			try
			{
				var conta = view.SelecionaContaContabil();

				if (conta == null)
				{
					return;
				}

				regraDeContabilizacaoVM.Regra.ContaCreditoMovEstoque = new NaturezaDeOperacaoDTO.ContaContabilDTO
				{
					Classificacao = conta.Classificacao,
					CodigoReduzido = conta.CodigoReduzido,
					Id = conta.Id,
					Nome = conta.Nome,
				};
				regraDeContabilizacaoVM.Notify(nameof(RegraDeContabilizacaoVM.ContaCreditoMovEstoque));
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

		/// <summary>
		/// Adds a blank IBS/CBS row; the IbsCbsVM constructor fills its option lists at once.
		/// </summary>
		public void AdicionaIbsCbs()
		{
			try
			{
				var ibsCbs = new NaturezaDeOperacaoDTO.ParametroIbsCbsDTO();

				natureza.ParametrosIbsCbs.Add(ibsCbs);
				QuadroDeIbsCbs.AddItem(new IbsCbsVM(this, ibsCbs));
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

		/// <summary>
		/// Row and DTO are removed by reference, in the same order as the other table deletions.
		/// </summary>
		public void ExcluiIbsCbs(IbsCbsVM ibsCbsVM)
		{
			try
			{
				QuadroDeIbsCbs.Remove(ibsCbsVM);
				natureza.ParametrosIbsCbs.Remove(ibsCbsVM.IbsCbs);
			}
			catch (Exception ex)
			{
				viewServices.ShowError(ex);
			}
		}

		public void SelecionaGrupoDeEstoque(IbsCbsVM ibsCbsVM)
		{
			try
			{
				var grupo = view.SelecionaGrupoDeEstoque(Cache.GrupoDeEstoqueCache.GruposAtivos);

				if (grupo == null)
				{
					return;
				}

				ibsCbsVM.IbsCbs.GrupoDeEstoque = new NaturezaDeOperacaoDTO.GrupoDeEstoqueDTO
				{
					Id = grupo.Id,
					Nome = grupo.Nome,
				};
				ibsCbsVM.Notify("NomeDoGrupoDeEstoque");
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

		public void SelecionaProduto(IbsCbsVM ibsCbsVM)
		{
			try
			{
				var produto = view.SelecionaProduto(Cache.GrupoDeEstoqueCache.GruposAtivos, Cache.ItemDeEstoqueCache.ItensAtivos);

				if (produto == null)
				{
					return;
				}

				ibsCbsVM.IbsCbs.Produto = new NaturezaDeOperacaoDTO.ItemDeEstoqueDTO
				{
					Id = produto.Id,
					Nome = produto.Nome,
				};
				ibsCbsVM.Notify("NomeDoProduto");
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

		/// <summary>
		/// Returns true only after a successful post, and false on field errors or on any
		/// exception.
		/// </summary>
		public bool Salva()
		{
			try
			{
				// Field validators record errors for HasErrors, while the rule and retention
				// validators throw; those exceptions land in the catch below and are shown as one
				// message.
				validaFormulario();

				// Nothing is sent when any field error remains, for example AliquotaIpi = 60.
				if (HasErrors)
				{
					return false;
				}

				// The wait cursor is turned on only after validation passes; the finally block
				// restores it on every path.
				viewServices.ShowWaitCursor();

				// The whole DTO, with its child lists, is posted as the request body.
				var identificador = RestClient.Post<IdentificadorDTO>("VendasAPI/SalvaNaturezaDeOperacao", natureza);

				// Storing the returned Id and TimeStamp on the DTO keeps the caller's object in
				// step with the server.
				natureza.Id = identificador.Id;
				natureza.TimeStamp = identificador.TimeStamp;

				return true;
			}
			catch (Exception ex)
			{
				// Both the validation messages that were thrown and failures from the post are
				// shown here.
				viewServices.ShowError(ex);

				return false;
			}
			finally
			{
				viewServices.ShowDefaultCursor();
			}
		}
		#endregion

		#region Metodos Privados
		/// <summary>
		/// Wraps every CFOP from the local cache in a CfopVM for the selection list.
		/// </summary>
		private void carregaCfops()
		{
			try
			{
				viewServices.ShowWaitCursor();

				foreach (var item in CacheLocal.Cfops)
				{
					Cfops.AddItem(new CfopVM(item));
				}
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

		/// <summary>
		/// Builds one row per rule already in the DTO, keeping the DTO objects as they are.
		/// </summary>
		private void carregaRegrasDeContabilizacao()
		{
			try
			{
				foreach (var item in natureza.RegrasDeContabilizacao)
				{
					RegrasDeContabilizacao.AddItem(new RegraDeContabilizacaoVM(item));
				}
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

		private void carregaRetencoes()
		{
			try
			{
				foreach (var item in natureza.Retencoes)
				{
					Retencoes.AddItem(new RetencaoVM(item));
				}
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

		/// <summary>
		/// Clears every account whose column is now hidden, so the saved DTO cannot keep an account
		/// the user can no longer see.
		/// </summary>
		private void atualizaRegrasDeContabilizacao()
		{
			foreach (var regra in RegrasDeContabilizacao)
			{
				// With IsContabilizavel false, both value-of-operation accounts are set to null on
				// every rule.
				if (!IsContaDebitoDoValorDaOperacaoVisivel)
				{
					regra.Regra.ContaDebitoDoValorDaOperacao = null;
				}

				if (!IsContaCreditoDoValorDaOperacaoVisivel)
				{
					regra.Regra.ContaCreditoDoValorDaOperacao = null;
				}

				if (!IsContaDebitoMovEstoqueVisivel)
				{
					regra.Regra.ContaDebitoMovEstoque = null;
				}

				if (!IsContaCreditoMovEstoqueVisivel)
				{
					regra.Regra.ContaCreditoMovEstoque = null;
				}

				// Each rule's account text is derived from its DTO, so every rule is refreshed
				// after the possible changes.
				regra.NotifyAll();
			}
		}

		/// <summary>
		/// The stored errors are cleared first so errors for fields that are no longer checked do
		/// not stay behind.
		/// </summary>
		private void validaFormulario()
		{
			errors.Clear();

			validaNome();
			validaDescricao();
			validaAliquotaIcms();
			validaPercReducaoBcIcms();
			validaAliquotaIcmsSt();
			validaAliquotaPis();
			validaAliquotaPisSt();
			validaAliquotaCofins();
			validaAliquotaCofinsSt();
			validaAliquotaIpi();
			validaInformacoesAdicionaisFisco();
			validaRegrasDeContabilizacao();
			validaRetencoes();
		}

		/// <summary>
		/// Null, empty and whitespace-only names all fail, for example "   ".
		/// </summary>
		private void validaNome()
		{
			RemoveErrors(nameof(Nome));

			if (string.IsNullOrEmpty(natureza.Nome) || natureza.Nome.Trim().Length == 0)
			{
				AddError(nameof(Nome), "Informação obrigatória");
				RaiseErrorsChanged(nameof(Nome));
			}
		}

		private void validaDescricao()
		{
			RemoveErrors(nameof(Descricao));

			if (string.IsNullOrEmpty(natureza.Descricao) || natureza.Descricao.Trim().Length == 0)
			{
				AddError(nameof(Descricao), "Informação obrigatória");
				RaiseErrorsChanged(nameof(Descricao));
			}
		}

		/// <summary>
		/// Null means no rate and passes; 50 passes, and 50.01 adds "Máximo 50%".
		/// </summary>
		private void validaAliquotaIcms()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaIcms));

			if (natureza.AliquotaIcms == null)
			{
				return;
			}

			if (natureza.AliquotaIcms > maximo)
			{
				AddError(nameof(AliquotaIcms), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaIcms));
			}
		}

		/// <summary>
		/// A percentage limited to the range 0 to 100, with a separate message for each bound: −1
		/// gives "Mínimo 0%" and 101 gives "Máximo 100%".
		/// </summary>
		private void validaPercReducaoBcIcms()
		{
			var maximo = 100;

			RemoveErrors(nameof(PercReducaoBcIcms));

			if (natureza.PercReducaoBcIcms == null)
			{
				return;
			}

			// The else-if means a value can fail on only one bound at a time, so at most one error
			// is added.
			if (natureza.PercReducaoBcIcms < 0)
			{
				AddError(nameof(PercReducaoBcIcms), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(PercReducaoBcIcms));
			}
			else if (natureza.PercReducaoBcIcms > maximo)
			{
				AddError(nameof(PercReducaoBcIcms), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(PercReducaoBcIcms));
			}
		}

		/// <summary>
		/// The ST, PIS, COFINS and IPI rates below share the same pattern: null passes, and
		/// otherwise the value must be between 0 and 50.
		/// </summary>
		private void validaAliquotaIcmsSt()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaIcmsSt));

			if (natureza.AliquotaIcmsSt == null)
			{
				return;
			}

			if (natureza.AliquotaIcmsSt < 0)
			{
				AddError(nameof(AliquotaIcmsSt), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaIcmsSt));
			}
			else if (natureza.AliquotaIcmsSt > maximo)
			{
				AddError(nameof(AliquotaIcmsSt), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaIcmsSt));
			}
		}

		private void validaAliquotaPis()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaPis));

			if (natureza.AliquotaPis == null)
			{
				return;
			}

			if (natureza.AliquotaPis < 0)
			{
				AddError(nameof(AliquotaPis), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaPis));
			}
			else if (natureza.AliquotaPis > maximo)
			{
				AddError(nameof(AliquotaPis), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaPis));
			}
		}

		private void validaAliquotaPisSt()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaPisSt));

			if (natureza.AliquotaPisSt == null)
			{
				return;
			}

			if (natureza.AliquotaPisSt < 0)
			{
				AddError(nameof(AliquotaPisSt), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaPisSt));
			}
			else if (natureza.AliquotaPisSt > maximo)
			{
				AddError(nameof(AliquotaPisSt), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaPisSt));
			}
		}

		private void validaAliquotaCofins()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaCofins));

			if (natureza.AliquotaCofins == null)
			{
				return;
			}

			if (natureza.AliquotaCofins < 0)
			{
				AddError(nameof(AliquotaCofins), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaCofins));
			}
			else if (natureza.AliquotaCofins > maximo)
			{
				AddError(nameof(AliquotaCofins), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaCofins));
			}
		}

		private void validaAliquotaCofinsSt()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaCofinsSt));

			if (natureza.AliquotaCofinsSt == null)
			{
				return;
			}

			if (natureza.AliquotaCofinsSt < 0)
			{
				AddError(nameof(AliquotaCofinsSt), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaCofinsSt));
			}
			else if (natureza.AliquotaCofinsSt > maximo)
			{
				AddError(nameof(AliquotaCofinsSt), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaCofinsSt));
			}
		}

		private void validaAliquotaIpi()
		{
			var maximo = 50;

			RemoveErrors(nameof(AliquotaIpi));

			if (natureza.AliquotaIpi == null)
			{
				return;
			}

			if (natureza.AliquotaIpi < 0)
			{
				AddError(nameof(AliquotaIpi), $"Mínimo 0%");
				RaiseErrorsChanged(nameof(AliquotaIpi));
			}
			else if (natureza.AliquotaIpi > maximo)
			{
				AddError(nameof(AliquotaIpi), $"Máximo {maximo}%");
				RaiseErrorsChanged(nameof(AliquotaIpi));
			}
		}

		/// <summary>
		/// Empty or whitespace text passes; otherwise every character must pass
		/// IsAsciiReceitaFederal.
		/// </summary>
		private void validaInformacoesAdicionaisFisco()
		{
			RemoveErrors(nameof(InformacoesAdicionaisFisco));

			if (string.IsNullOrWhiteSpace(natureza.InformacoesAdicionaisFisco))
			{
				return;
			}

			// The setter already converts the text with ToAsciiReceitaFederal; this check runs
			// again on the stored text at save time.
			if (!natureza.InformacoesAdicionaisFisco.IsAsciiReceitaFederal())
			{
				AddError(nameof(InformacoesAdicionaisFisco), "Contém caracteres inválidos");
				RaiseErrorsChanged(nameof(InformacoesAdicionaisFisco));
			}
		}

		/// <summary>
		/// Collects messages in a StringBuilder and throws one Exception, which Salva catches and
		/// shows, instead of adding per-field errors.
		/// </summary>
		private void validaRegrasDeContabilizacao()
		{
			var sb = new StringBuilder();

			// Groups by the displayed product name, so two rules that both lack a product share a
			// null key and count as a repeat.
			var produtosRepetidos = RegrasDeContabilizacao
				.GroupBy(r => r.NomeDoProduto)
				.Select(grupo => new
				{
					grupo.Key,
					Contagem = grupo.Count()
				})
				.Where(p => p.Contagem > 1)
				.Select(p => p.Key)
				.ToList();

			if (produtosRepetidos.Any())
			{
				sb.AppendLine($"É permitida apenas uma regra de contabilização para cada produto!");
			}

			int contFalhas = 0;

			// Each required account is checked only when its column is visible, using the same
			// visibility flags that drive the grid.
			foreach (var regra in RegrasDeContabilizacao)
			{
				if (IsContaDebitoDoValorDaOperacaoVisivel && regra.ContaDebitoDoValorDaOperacao == null)
				{
					contFalhas++;
					sb.AppendLine($"Conta de débito do valor da operação não informada!");
				}

				if (IsContaCreditoDoValorDaOperacaoVisivel && regra.ContaCreditoDoValorDaOperacao == null)
				{
					contFalhas++;
					sb.AppendLine($"Conta de crédito do valor da operação não informada!");
				}

				if (IsContaDebitoMovEstoqueVisivel && regra.ContaDebitoMovEstoque == null)
				{
					contFalhas++;
					sb.AppendLine($"Conta de débito do movimento de estoque não informada!");
				}

				if (IsContaCreditoMovEstoqueVisivel && regra.ContaCreditoMovEstoque == null)
				{
					contFalhas++;
					sb.AppendLine($"Conta de crédito do movimento de estoque não informada!");
				}

				// The count is never reset, so the loop stops after the first rule with any
				// missing account; the messages describe that rule only.
				if (contFalhas > 0)
				{
					break;
				}
			}

			// One message is produced even when both a duplicate and a missing account are found,
			// with one line per problem.
			if (sb.Length > 0)
			{
				throw new Exception(sb.ToString());
			}
		}

		/// <summary>
		/// A null or empty list passes, because retentions are optional.
		/// </summary>
		private void validaRetencoes()
		{
			if (natureza.Retencoes == null || !natureza.Retencoes.Any())
			{
				return;
			}

			var sb = new StringBuilder();

			for (int i = 0; i < natureza.Retencoes.Count; i++)
			{
				var retencao = natureza.Retencoes[i];

				// Rows are reported from 1, so the first retention is "linha 1"; all rows are
				// checked and every problem is listed.
				if (string.IsNullOrWhiteSpace(retencao.Nome))
				{
					sb.AppendLine($"Nome da retenção não informado na linha {i + 1}!");
				}

				if (retencao.ContaDebito == null)
				{
					sb.AppendLine($"Conta débito da retenção não informada na linha {i + 1}!");
				}
			}

			if (sb.Length > 0)
			{
				throw new Exception(sb.ToString());
			}
		}

		/// <summary>
		/// Guarantees a non-null ParametrosIbsCbs before use, so later adds and removes on the DTO
		/// list cannot hit null.
		/// </summary>
		private void carregaQuadroDeIbsCbs()
		{
			try
			{
				// The new list is assigned to the DTO itself, so a save sends an empty list rather
				// than null.
				if (natureza.ParametrosIbsCbs == null)
				{
					natureza.ParametrosIbsCbs = new List<NaturezaDeOperacaoDTO.ParametroIbsCbsDTO>();
				}

				foreach (var ibsCbs in natureza.ParametrosIbsCbs)
				{
					QuadroDeIbsCbs.AddItem(new IbsCbsVM(this, ibsCbs));
				}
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
		#endregion

		#region Classes Auxiliares
		/// <summary>
		/// A read-only wrapper used for CFOP selection lists.
		/// </summary>
		public class CfopVM : VmBase
		{
			#region Propriedades
			public CfopDTO Cfop { get; }

			public int Id
			{
				get
				{
					return Cfop.Id;
				}
			}

			public string Nome
			{
				get
				{
					return Cfop.Nome;
				}
			}

			public string Descricao
			{
				get
				{
					// Shows the code and the name, for example Id 10 and Nome "X" give "10 - X".
					return $"{Cfop.Id} - {Cfop.Nome}";
				}
			}
			#endregion

			#region Construtores
			public CfopVM(CfopDTO cfop)
			{
				Cfop = cfop;
			}
			#endregion
		}

		/// <summary>
		/// The Nome and Percentagem setters write through to the shared retention DTO; ContaDebito
		/// is read-only and is changed only by the parent's picker.
		/// </summary>
		public class RetencaoVM : VmBase
		{
			#region Propriedades
			public NaturezaDeOperacaoDTO.RetencaoDTO Retencao { get; }

			public string Nome
			{
				get
				{
					return Retencao.Nome;
				}
				set
				{
					if (string.Equals(Nome, value, StringComparison.Ordinal))
					{
						return;
					}

					Retencao.Nome = value;

					Notify(nameof(Nome));
				}
			}

			/// <summary>
			/// Null when no account is set, which keeps the cell empty; otherwise, for example,
			/// "1.1 - Caixa (7)".
			/// </summary>
			public string ContaDebito
			{
				get
				{
					if (Retencao.ContaDebito == null)
					{
						return null;
					}

					return $"{Retencao.ContaDebito.Classificacao} - {Retencao.ContaDebito.Nome} ({Retencao.ContaDebito.CodigoReduzido})";
				}
			}

			public decimal Percentagem
			{
				get
				{
					return Retencao.Percentagem;
				}
				set
				{
					if (decimal.Equals(Percentagem, value))
					{
						return;
					}

					Retencao.Percentagem = value;

					Notify(nameof(Percentagem));
				}
			}
			#endregion

			#region Construtores
			public RetencaoVM(NaturezaDeOperacaoDTO.RetencaoDTO retencao)
			{
				Retencao = retencao;
			}
			#endregion
		}

		/// <summary>
		/// All display properties are derived from Regra, so the parent notifies by name, or with
		/// NotifyAll, after changing the DTO.
		/// </summary>
		public class RegraDeContabilizacaoVM : VmBase
		{
			#region Propriedades
			public NaturezaDeOperacaoDTO.RegraDeContabilizacaoDTO Regra { get; }

			public string NomeDoGrupoDeEstoque
			{
				get
				{
					return Regra.GrupoDeEstoque?.Nome;
				}
			}

			public string NomeDoProduto
			{
				get
				{
					return Regra.Produto?.Nome;
				}
			}

			/// <summary>
			/// Returns null when the account is missing, and validaRegrasDeContabilizacao checks
			/// for that null to report a missing account.
			/// </summary>
			public string ContaDebitoDoValorDaOperacao
			{
				get
				{
					if (Regra.ContaDebitoDoValorDaOperacao == null)
					{
						return null;
					}

					return $"{Regra.ContaDebitoDoValorDaOperacao.Classificacao} - {Regra.ContaDebitoDoValorDaOperacao.Nome} ({Regra.ContaDebitoDoValorDaOperacao.CodigoReduzido})";
				}
			}

			public string ContaCreditoDoValorDaOperacao
			{
				get
				{
					if (Regra.ContaCreditoDoValorDaOperacao == null)
					{
						return null;
					}

					return $"{Regra.ContaCreditoDoValorDaOperacao.Classificacao} - {Regra.ContaCreditoDoValorDaOperacao.Nome} ({Regra.ContaCreditoDoValorDaOperacao.CodigoReduzido})";
				}
			}

			public string ContaDebitoMovEstoque
			{
				get
				{
					if (Regra.ContaDebitoMovEstoque == null)
					{
						return null;
					}

					return $"{Regra.ContaDebitoMovEstoque.Classificacao} - {Regra.ContaDebitoMovEstoque.Nome} ({Regra.ContaDebitoMovEstoque.CodigoReduzido})";
				}
			}

			public string ContaCreditoMovEstoque
			{
				get
				{
					if (Regra.ContaCreditoMovEstoque == null)
					{
						return null;
					}

					return $"{Regra.ContaCreditoMovEstoque.Classificacao} - {Regra.ContaCreditoMovEstoque.Nome} ({Regra.ContaCreditoMovEstoque.CodigoReduzido})";
				}
			}
			#endregion

			#region Construtores
			public RegraDeContabilizacaoVM(NaturezaDeOperacaoDTO.RegraDeContabilizacaoDTO regra)
			{
				Regra = regra;
			}
			#endregion
		}

		/// <summary>
		/// Wraps a cached tax-situation entry for combo boxes; the display text is the Cst followed
		/// by the Descricao.
		/// </summary>
		public class SituacaoTributariaVM : VmBase
		{
			public SituacaoTributariaDTO Situacao { get; }

			public int Id => Situacao.Id;

			public string CodigoENome => $"{Situacao.Cst} - {Situacao.Descricao}";

			public SituacaoTributariaVM(SituacaoTributariaDTO situacao)
			{
				Situacao = situacao;
			}
		}

		/// <summary>
		/// Wraps a cached tax-class entry; the display text is the Codigo followed by the Nome.
		/// </summary>
		public class ClasseTributariaVM : VmBase
		{
			public ClasseTributariaDTO Classe { get; }

			public int Id => Classe.Id;

			public string CodigoENome => $"{Classe.Codigo} - {Classe.Nome}";

			public ClasseTributariaVM(ClasseTributariaDTO classe)
			{
				Classe = classe;
			}
		}

		/// <summary>
		/// One IBS/CBS parameter row: the selected situation limits which classes are offered, and
		/// the class flag IsgTribRegular decides whether the "regular" situation and class may be
		/// kept. The DTO stores Id and code copies, and the getters map stored values back to cache
		/// ids.
		/// </summary>
		public class IbsCbsVM : VmBase
		{
			private readonly NaturezaDeOperacaoViewModel viewModel;

			public NaturezaDeOperacaoDTO.ParametroIbsCbsDTO IbsCbs { get; }

			/// <summary>
			/// Looks up the selected class in the cache on each get; if no class is selected or
			/// none matches, the result is false.
			/// </summary>
			public bool IsSituacaoTributariaRegularHabilitada
			{
				get
				{
					var classe = CacheLocal.ClassesTributarias.FirstOrDefault(s => s.Id == IbsCbs.ClasseTributaria?.Id);

					return classe?.IsgTribRegular ?? false;
				}
			}

			public bool IsClasseTributariaRegularHabilitada
			{
				get
				{
					var classe = CacheLocal.ClassesTributarias.FirstOrDefault(s => s.Id == IbsCbs.ClasseTributaria?.Id);

					return classe?.IsgTribRegular ?? false;
				}
			}

			public string NomeDoGrupoDeEstoque
			{
				get
				{
					return IbsCbs.GrupoDeEstoque?.Nome;
				}
			}

			public string NomeDoProduto
			{
				get
				{
					return IbsCbs.Produto?.Nome;
				}
			}

			/// <summary>
			/// Changing the situation resets the class and both regular values, because the classes
			/// allowed depend on the situation.
			/// </summary>
			public int? IdSituacaoTributaria
			{
				get
				{
					return IbsCbs.SituacaoTributaria?.Id;
				}
				set
				{
					if (IdSituacaoTributaria == value)
					{
						return;
					}

					// Clearing also empties the class list, leaving nothing to pick until a
					// situation is chosen.
					if (value == null)
					{
						IbsCbs.SituacaoTributaria = null;
						IbsCbs.ClasseTributaria = null;
						IbsCbs.SituacaoTributariaRegular = null;
						IbsCbs.ClasseTributariaRegular = null;

						ClassesTributarias.Clear();

						NotifyAll();
					}
					else
					{
						// An id not found in the cache leaves SituacaoTributaria null.
						var situacao = CacheLocal.SituacoesTributarias.FirstOrDefault(s => s.Id == value);

						IbsCbs.SituacaoTributaria = situacao == null ? null : new NaturezaDeOperacaoDTO.SituacaoTributariaDTO
						{
							Id = situacao.Id,
							Codigo = situacao.Cst,
						};

						// Dependent selections are reset before the class list is reloaded for the
						// new situation.
						IbsCbs.ClasseTributaria = null;
						IbsCbs.SituacaoTributariaRegular = null;
						IbsCbs.ClasseTributariaRegular = null;

						// Reloads the class list using the situation just stored in the DTO.
						carregaClassesTributarias();

						NotifyAll();
					}

					Notify(nameof(IdSituacaoTributaria));
				}
			}

			/// <summary>
			/// Choosing a class keeps the regular values only when the class has IsgTribRegular
			/// set; otherwise both are cleared.
			/// </summary>
			public int? IdClasseTributaria
			{
				get
				{
					return IbsCbs.ClasseTributaria?.Id;
				}
				set
				{
					if (IdClasseTributaria == value)
					{
						return;
					}

					if (value == null)
					{
						IbsCbs.ClasseTributaria = null;
						IbsCbs.SituacaoTributariaRegular = null;
						IbsCbs.ClasseTributariaRegular = null;

						NotifyAll();
					}
					else
					{
						// Only Id and Codigo are copied into the DTO; an id missing from the cache
						// leaves the class null and clears the regular values.
						var classe = CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Id == value);

						IbsCbs.ClasseTributaria = classe == null ? null : new NaturezaDeOperacaoDTO.ClasseTributariaDTO
						{
							Id = classe.Id,
							Codigo = classe.Codigo,
						};

						// Covers both an id missing from the cache and a class without regular
						// taxation.
						if (classe == null || !classe.IsgTribRegular)
						{
							IbsCbs.SituacaoTributariaRegular = null;
							IbsCbs.ClasseTributariaRegular = null;
						}

						NotifyAll();
					}

					Notify(nameof(IdClasseTributaria));
				}
			}

			/// <summary>
			/// The DTO holds the situation code, so the getter finds the cache entry whose Cst
			/// equals that code and returns its Id.
			/// </summary>
			public int? IdSituacaoTributariaRegular
			{
				get
				{
					if (IbsCbs.SituacaoTributariaRegular == null)
					{
						return null;
					}

					// If no cache entry matches the stored code, the getter returns null even
					// though the DTO still holds a value.
					var situacao = CacheLocal.SituacoesTributarias.FirstOrDefault(s => s.Cst == IbsCbs.SituacaoTributariaRegular.Codigo);

					return situacao?.Id;
				}
				set
				{
					if (IdSituacaoTributariaRegular == value)
					{
						return;
					}

					if (value == null)
					{
						IbsCbs.SituacaoTributariaRegular = null;
						IbsCbs.ClasseTributariaRegular = null;
					}
					else
					{
						// The existing DTO is reused and its Id and Codigo are overwritten in
						// place.
						if (IbsCbs.SituacaoTributariaRegular == null)
						{
							IbsCbs.SituacaoTributariaRegular = new NaturezaDeOperacaoDTO.SituacaoTributariaDTO();
						}

						var situacao = CacheLocal.SituacoesTributarias.FirstOrDefault(c => c.Id == value);

						IbsCbs.SituacaoTributariaRegular.Id = situacao.Id;
						IbsCbs.SituacaoTributariaRegular.Codigo = situacao.Cst;

						// The regular class list depends on this situation, so it is rebuilt after
						// the change.
						carregaClassesTributariasTributacaoRegular();
					}

					Notify(nameof(IdSituacaoTributariaRegular));
				}
			}

			/// <summary>
			/// Like the regular situation, stored by code and mapped back to an id by matching
			/// Codigo in the cache.
			/// </summary>
			public int? IdClasseTributariaRegular
			{
				get
				{
					if (IbsCbs.ClasseTributariaRegular == null)
					{
						return null;
					}

					// Matching is on Codigo, not Id, because only the code is reliably kept in the
					// DTO.
					var classe = CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Codigo == IbsCbs.ClasseTributariaRegular.Codigo);

					return classe?.Id;
				}
				set
				{
					if (IdClasseTributariaRegular == value)
					{
						return;
					}

					if (value == null)
					{
						IbsCbs.ClasseTributariaRegular = null;
					}
					else
					{
						if (IbsCbs.ClasseTributariaRegular == null)
						{
							IbsCbs.ClasseTributariaRegular = new NaturezaDeOperacaoDTO.ClasseTributariaDTO();
						}

						var classe = CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Id == value);

						IbsCbs.ClasseTributariaRegular.Id = classe.Id;
						IbsCbs.ClasseTributariaRegular.Codigo = classe.Codigo;
					}

					Notify(nameof(IdClasseTributariaRegular));
				}
			}

			/// <summary>
			/// The four option lists are rebuilt with Replace from the local cache by the loaders
			/// below.
			/// </summary>
			public ExtendedObservableCollection<SituacaoTributariaVM> SituacoesTributarias { get; } = new ExtendedObservableCollection<SituacaoTributariaVM>();

			public ExtendedObservableCollection<ClasseTributariaVM> ClassesTributarias { get; } = new ExtendedObservableCollection<ClasseTributariaVM>();

			public ExtendedObservableCollection<SituacaoTributariaVM> SituacoesTributariasTributacaoRegular { get; } = new ExtendedObservableCollection<SituacaoTributariaVM>();

			public ExtendedObservableCollection<ClasseTributariaVM> ClassesTributariasTributacaoRegular { get; } = new ExtendedObservableCollection<ClasseTributariaVM>();

			/// <summary>
			/// Loads all four option lists at once, so a row read from the DTO shows its current
			/// choices.
			/// </summary>
			public IbsCbsVM(NaturezaDeOperacaoViewModel viewModel, NaturezaDeOperacaoDTO.ParametroIbsCbsDTO ibsCbs)
			{
				this.viewModel = viewModel;
				IbsCbs = ibsCbs;

				// The order matters: the regular class list reads IdSituacaoTributariaRegular,
				// which must map to a situation already in the cache.
				carregaSituacoesTributarias();
				carregaClassesTributarias();
				carregaSituacoesTributariasTributacaoRegular();
				carregaClassesTributariasTributacaoRegular();
			}

			/// <summary>
			/// Lists only situations that have at least one NF-e class in the cache, sorted by Cst.
			/// </summary>
			private void carregaSituacoesTributarias()
			{
				try
				{
					viewModel.viewServices.ShowWaitCursor();

					// A lookup keyed by IdCST lets each situation be tested with Contains instead
					// of scanning the classes every time.
					var classesTributariasLookup = CacheLocal.ClassesTributarias
						.Where(c => c.IsNFe)
						.ToLookup(c => c.IdCST);

					// A situation whose classes are all non-NF-e is left out of the list.
					var situacoesTributarias = CacheLocal.SituacoesTributarias
						.Where(s => classesTributariasLookup.Contains(s.Id))
						.OrderBy(s => s.Cst)
						.Select(s => new SituacaoTributariaVM(s));

					SituacoesTributarias.Replace(situacoesTributarias.ToList());
				}
				catch (Exception ex)
				{
					viewModel.viewServices.ShowError(ex);
				}
				finally
				{
					viewModel.viewServices.ShowDefaultCursor();
				}
			}

			/// <summary>
			/// Lists NF-e or NFS-e classes whose IdCST matches the selected situation's Id; with no
			/// situation the comparison is against null and the list is empty.
			/// </summary>
			private void carregaClassesTributarias()
			{
				try
				{
					viewModel.viewServices.ShowWaitCursor();

					// SituacaoTributaria is read at call time, so this must be called again after
					// the situation changes.
					var classesTributarias = CacheLocal.ClassesTributarias
						.Where(c => (c.IsNFe || c.IsNFSe) && c.IdCST == IbsCbs.SituacaoTributaria?.Id)
						.OrderBy(c => c.Codigo)
						.Select(c => new ClasseTributariaVM(c));

					ClassesTributarias.Replace(classesTributarias.ToList());
				}
				catch (Exception ex)
				{
					viewModel.viewServices.ShowError(ex);
				}
				finally
				{
					viewModel.viewServices.ShowDefaultCursor();
				}
			}

			/// <summary>
			/// Unlike the main list, every cached situation is offered, sorted by Cst.
			/// </summary>
			private void carregaSituacoesTributariasTributacaoRegular()
			{
				try
				{
					viewModel.viewServices.ShowWaitCursor();

					var situacoesTributarias = CacheLocal.SituacoesTributarias
						.OrderBy(s => s.Cst)
						.Select(s => new SituacaoTributariaVM(s));

					SituacoesTributariasTributacaoRegular.Replace(situacoesTributarias.ToList());
				}
				catch (Exception ex)
				{
					viewModel.viewServices.ShowError(ex);
				}
				finally
				{
					viewModel.viewServices.ShowDefaultCursor();
				}
			}

			/// <summary>
			/// Filters classes by the regular situation's id, resolved through its stored code, so
			/// the list is empty when no regular situation is set.
			/// </summary>
			private void carregaClassesTributariasTributacaoRegular()
			{
				try
				{
					viewModel.viewServices.ShowWaitCursor();

					// IdSituacaoTributariaRegular runs a cache search for each class tested here,
					// because the getter is called inside the filter.
					var classesTributarias = CacheLocal.ClassesTributarias
						.Where(c => (c.IsNFe || c.IsNFSe) && c.IdCST == IdSituacaoTributariaRegular)
						.OrderBy(c => c.Codigo)
						.Select(c => new ClasseTributariaVM(c));

					ClassesTributariasTributacaoRegular.Replace(classesTributarias.ToList());
				}
				catch (Exception ex)
				{
					viewModel.viewServices.ShowError(ex);
				}
				finally
				{
					viewModel.viewServices.ShowDefaultCursor();
				}
			}
		}
		#endregion
	}
}
