/*
 * Backs a screen listing outgoing invoices: it exposes read-only flags derived from the system
 * vertical, system parameters and login permissions, lazily loads user preferences and the saved
 * query filter from JSON, and turns the filter's selected ids into short summary labels. The
 * constructor stores the view and calls Atualiza, which refreshes a fixed set of shared caches and
 * then calls recuperaNotas followed by carregaNotas. Filter toggles write directly into the cached
 * Filtro object and raise change notifications, while each real change of TextoParaBusca reruns
 * pesquisaNotas. Most flags are recomputed on every read, but Preferencias, Filtro, ModelosDeEmail
 * and ContasDeEmail are built once per instance and then kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using static Facilities.Caches.Cache;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using Newtonsoft.Json;

namespace GarraNo.ViewModels
{
    public partial class NotasFiscaisDeSaidaViewModel : VmBase
    {
        /// <summary>
        /// Assigned once in the constructor and never replaced.
        /// </summary>
        private readonly INotasFiscaisDeSaidaView view;
        private Facilities.classes.FilterManager<NotaVM> filterManager;
        private NotasFiscaisDeSaidaDTO notas;
        private bool isTransmitindoNFe;

        #region Info presentes nos parametros de sistema e nas preferências

        /// <summary>
        /// Funcionalidades de vendas variam de acordo com a vertical do sistema.
        /// </summary>
        public string Vertical => ParametroDeSistemaCache.ValorDeParametro("VERTICAL");

        /// <summary>
        /// Vertical is fetched from the parameter cache on every read, so these are exact string
        /// comparisons; any other value, null included, makes both flags false.
        /// </summary>
        public bool IsVerticalAgricola => Vertical == "Agrícola";
        public bool IsVerticalServicos => Vertical == "Serviços";
        /// <summary>
        /// Plain inclusion shows only for Serviços and the options variant only for Agrícola, so at
        /// most one of the two is visible at a time.
        /// </summary>
        public bool IsInclusaoVisivel => IsVerticalServicos;
        public bool IsInclusaoComOpcoesVisivel => IsVerticalAgricola;

        #endregion
        #region Permissões de acesso

        /// <summary>
        /// Each flag calls Login.PodeAcessar with a fixed id on every read; nothing is cached here.
        /// </summary>
        public bool IsImportacaoHabilitada => Login.PodeAcessar(466);
        public bool IsInclusaoHabilitada => Login.PodeAcessar(517);
        /// <summary>
        /// Uses the same access id as IsInclusaoHabilitada, so the two inclusion variants differ
        /// only through their visibility flags.
        /// </summary>
        public bool IsInclusaoComOpcoesHabilitada => Login.PodeAcessar(517);
        public bool IsCopiaHabilitada => Login.PodeAcessar(1290);
        public bool IsAlteracaoHabilitada => Login.PodeAcessar(464);
        public bool IsExclusaoHabilitada => Login.PodeAcessar(465);
        /// <summary>
        /// Visibility depends on the vertical, while enablement is checked separately against the
        /// access id below.
        /// </summary>
        public bool IsFaturamentoVisivel => IsVerticalAgricola;
        public bool IsFaturamentoHabilitado => Login.PodeAcessar(207);
        public bool IsConfirmacaoDeEntregaHabilitada => Login.PodeAcessar(535);
        public bool IsConsultaDeLancamentosContabeisHabilitada => Login.PodeAcessar(60);
        /// <summary>
        /// Requires both the accounting-consultation permission and the Agrícola vertical.
        /// </summary>
        public bool IsConsultaDeLancamentoContabilDoEmbarqueDiretoHabilitada => IsConsultaDeLancamentosContabeisHabilitada && IsVerticalAgricola;
        public bool IsEdicaoDeMovimentoDeRebanhoVisivel => Login.PodeAcessar(719);
        public bool IsEmissaoDeNFeHabilitada => Login.PodeAcessar(901);
        public bool IsCancelamentoDeNFeHabilitado => Login.PodeAcessar(902);
        public bool IsEnvioPorEmailHabilitado => Login.PodeAcessar(977);
        public bool IsAlteracaoDeParametrosDeEmailHabilitada => Login.PodeAcessar(978);
        public bool IsLancamentoDeConhecimentosDeTransporteHabilitado => Login.PodeAcessar(979);
        public bool IsExclusaoDeConhecimentosDeTransporteHabilitado => Login.PodeAcessar(980);
        public bool IsAnexacaoDeArquivosHabilitada => Login.PodeAcessar(1005);
        public bool IsConsultaDeAnexosHabilitada => Login.PodeAcessar(1006);

        #endregion
        #region Parâmetros de Sistema e Preferências

        /// <summary>
        /// Each of these parameter flags is read from the parameter cache on every access.
        /// </summary>
        public bool IsClassificarPeloCfop => Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("CLASSIFICAR_NFS_SAIDA_USANDO_CFOP");

        public bool IsIrpfAtivado => Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("IRPF_ATIVADO");

        public bool IsEnvioAutomaticoNFe => Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("ENVIO_AUTOMATICO_NFE");

        /// <summary>
        /// Deve considerar pedidos de vendas na consulta?
        /// </summary>
        public bool IsPedidosVisiveis => CacheLocal.ElementosDeInterface.FirstOrDefault(e => e.Id == 1071)?.Disponivel == true;

        public bool IsRequerAprovacaoParaVendasAInadimplentes => Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("APROVACAO_VENDAS_A_INADIMPLENTES");
        public bool IsPossuiPermissaoParaVendaAInadimplente => Login.PodeAcessar(1196);
        /// <summary>
        /// The preference is read only when the default freight account exists and requires cost
        /// centers; if the account is null or does not require them, the result is null.
        /// </summary>
        public int? IdCentroDeCustoPadraoFrete => ContaContabilPadraoFrete?.ExigeCentroDeCustos == true ? Login.GetPreferenciaAsInt("ID_CENTRO_DE_CUSTOS_FRETES_DE_VENDAS") : null;

        public int IdItemDeEstoquePadrao => ParametroDeSistemaCache.ValorDeParametroAsInt("ID_ITEM_DE_ESTOQUE_NFS_SAIDA");

        /// <summary>
        /// Informar ou não a data de carregamento na nota fiscal?
        /// </summary>
        public bool IsDataDeCarregamentoVisivel => ParametroDeSistemaCache.ValorDeParametroAsBool("DATA_DE_CARREGAMENTO_NA_NOTA_FISCAL_DE_SAIDA");

        /// <summary>
        /// Agrícola defaults to NotaFiscal; every other vertical, unknown ones included, gets
        /// NotaFiscalFatura.
        /// </summary>
        public TipoDeNotaFiscalDeSaidaVO TipoPadrao => IsVerticalAgricola ? TipoDeNotaFiscalDeSaidaVO.NotaFiscal : TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura;

        /// <summary>
        /// Remains null until Preferencias is first read.
        /// </summary>
        private PreferenciasNotaFiscalDeSaidaDTO preferencias;

        public PreferenciasNotaFiscalDeSaidaDTO Preferencias
        {
            get
            {
                if (preferencias != null)
                    return preferencias;

                var preferenciaString = Login.GetPreferencia("PreferenciasNotaFiscalDeSaida");
                // With no stored preference a default DTO is used; otherwise the JSON is
                // deserialized, and the result is kept, so later changes to the stored preference
                // are not seen by this instance.
                preferencias = preferenciaString == null ? new PreferenciasNotaFiscalDeSaidaDTO() : JsonConvert.DeserializeObject<PreferenciasNotaFiscalDeSaidaDTO>(preferenciaString);
                return preferencias;
            }
        }

        #endregion
        #region RecursosDeTela

        public List<EmpresaDTO> Empresas => Facilities.Caches.Cache.EmpresaCache.Empresas;
        /// <summary>
        /// Recomputed on every read and always limited to active registrations; when company
        /// filtering is on, only those whose company id is in IdsEmpresas remain, so an empty
        /// selection yields an empty list.
        /// </summary>
        public List<InscricaoEstadualDTO> InscricoesEstaduais => Filtro.IsFiltrarEmpresas
            ? CacheLocal.InscricoesEstaduais.Where(i => Filtro.IdsEmpresas.Contains(i.IdEmpresa) && i.Ativa).ToList()
            : CacheLocal.InscricoesEstaduais.Where(i => i.Ativa).ToList();

        public List<ClienteFornecedorDTO> Clientes => Facilities.Caches.Cache.ClienteFornecedorCache.Clientes;

        private Dictionary<int, ModeloDeEmailDTO> modelosDeEmail;
        /// <summary>
        /// Built on first access from templates of the outgoing-invoice type, keyed by company;
        /// ToDictionary throws if two such templates share an IdEmpresa.
        /// </summary>
        public Dictionary<int, ModeloDeEmailDTO> ModelosDeEmail => modelosDeEmail ?? (modelosDeEmail = CacheLocal.ModelosDeEmails.Where(m => m.Tipo == "Nota fiscal de saída").ToDictionary(n => n.IdEmpresa));

        private Dictionary<int, ContaDeEmailDTO> contasDeEmail;
        /// <summary>
        /// Keyed by account Id and built once; a duplicate Id would make ToDictionary throw.
        /// </summary>
        public Dictionary<int, ContaDeEmailDTO> ContasDeEmail => contasDeEmail ?? (contasDeEmail = CacheLocal.ContasDeEmail.ToDictionary(c => c.Id));

        private string textoParaBusca;

        public string TextoParaBusca
        {
            get => textoParaBusca;
            set
            {
                // Setting the same text again returns early, so no notification is raised and the
                // search is not repeated.
                if (textoParaBusca == value)
                    return;

                textoParaBusca = value;
                notify(nameof(TextoParaBusca));
                // Every real change reruns the search immediately, with no debounce.
                pesquisaNotas();
            }
        }

        #endregion
        #region Filtro

        private FiltroDeNotasFiscaisDeSaidaDTO filtro;
        /// <summary>
        /// Snapshot taken with Clona right after filtro is first built, before any toggle below
        /// edits filtro.
        /// </summary>
        private FiltroDeNotasFiscaisDeSaidaDTO cloneDoFiltro;

        private FiltroDeNotasFiscaisDeSaidaDTO Filtro
        {
            get
            {
                if (filtro != null)
                    return filtro;

                // The stored filter is read only once; if it is absent, the default has empty id
                // lists and a period from 30 days before today through today.
                var filtroString = Login.GetPreferencia("FiltroDeNotasFiscaisDeSaida");
                if (filtroString == null)
                {
                    filtro = new FiltroDeNotasFiscaisDeSaidaDTO
                    {
                        IdsEmpresas = new List<int>(),
                        IdsInscricoesEstaduais = new List<int>(),
                        IdsClientes = new List<int>(),
                        Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today)
                    };
                }
                else
                {
                    filtro = JsonConvert.DeserializeObject<FiltroDeNotasFiscaisDeSaidaDTO>(filtroString);
                    // Stored JSON may lack the lists or the period, so these lines establish the
                    // rule the labels rely on: after loading, the id lists and Periodo are never
                    // null.
                    filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
                    filtro.IdsInscricoesEstaduais = filtro.IdsInscricoesEstaduais ?? new List<int>();
                    filtro.IdsClientes = filtro.IdsClientes ?? new List<int>();
                    filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today);
                }

                // The clone is taken after normalization, so it carries the same non-null lists
                // and period.
                cloneDoFiltro = filtro.Clona();
                return filtro;
            }
        }

        /// <summary>
        /// Starts false and becomes true on any filter toggle; the setter is private and the code
        /// here never sets it back to false.
        /// </summary>
        private bool isBotoesDoFiltroVisiveis;

        public bool IsBotoesDoFiltroVisiveis
        {
            get => isBotoesDoFiltroVisiveis;
            private set
            {
                if (isBotoesDoFiltroVisiveis == value) return;
                isBotoesDoFiltroVisiveis = value;
                notify(nameof(IsBotoesDoFiltroVisiveis));
            }
        }

        public bool IsFiltrarEmpresas
        {
            get => Filtro.IsFiltrarEmpresas;
            set
            {
                // Reading through Filtro may trigger the first load. A change shows the filter
                // buttons but does not rerun the query.
                if (IsFiltrarEmpresas == value) return;
                Filtro.IsFiltrarEmpresas = value;
                IsBotoesDoFiltroVisiveis = true;
                notify(nameof(IsFiltrarEmpresas));
            }
        }

        public bool IsFiltrarInscricoesEstaduais
        {
            get => Filtro.IsFiltrarInscricoesEstaduais;
            set
            {
                if (IsFiltrarInscricoesEstaduais == value) return;
                Filtro.IsFiltrarInscricoesEstaduais = value;
                IsBotoesDoFiltroVisiveis = true;
                notify(nameof(IsFiltrarInscricoesEstaduais));
            }
        }

        public bool IsFiltrarClientes
        {
            get => Filtro.IsFiltrarClientes;
            set
            {
                if (IsFiltrarClientes == value) return;
                Filtro.IsFiltrarClientes = value;
                IsBotoesDoFiltroVisiveis = true;
                notify(nameof(IsFiltrarClientes));
            }
        }

        public string NomesDasEmpresas
        {
            get
            {
                // Label rules: empty when not filtering; the placeholder when no ids are selected
                // or none match a known company; a single name; otherwise the first name plus the
                // count of the rest, so three matches give "Name + 2". Name order follows the
                // Empresas list, not the selection order.
                if (!Filtro.IsFiltrarEmpresas)
                    return string.Empty;

                if (!Filtro.IdsEmpresas.Any())
                    return "Empresas";

                var empresasSelecionadas = Empresas.Where(c => Filtro.IdsEmpresas.Contains(c.Id)).Select(c => c.Nome).ToList();
                if (!empresasSelecionadas.Any())
                    return "Empresas";

                return empresasSelecionadas.Count != 1
                    ? $"{empresasSelecionadas.First()} + {empresasSelecionadas.Count - 1}"
                    : empresasSelecionadas.First();
            }
        }

        public string NomesDasInscricoesEstaduais
        {
            get
            {
                if (!Filtro.IsFiltrarInscricoesEstaduais)
                    return string.Empty;

                if (!Filtro.IdsInscricoesEstaduais.Any())
                    return "Inscrições Estaduais";

                // Each registration is rendered as its number and series; the source is
                // InscricoesEstaduais, which already drops inactive registrations and, under
                // company filtering, those of unselected companies, so such selected ids are left
                // out of the label.
                var descricoesDasInscricoesEstaduais = InscricoesEstaduais.Where(c => Filtro.IdsInscricoesEstaduais.Contains(c.Id)).Select(c => $"{c.Numero} - Série {c.SerieNF}").ToList();
                return !descricoesDasInscricoesEstaduais.Any()
                    ? "Inscrições Estaduais"
                    : descricoesDasInscricoesEstaduais.Count != 1
                        ? $"{descricoesDasInscricoesEstaduais.First()} + {descricoesDasInscricoesEstaduais.Count - 1}"
                        : descricoesDasInscricoesEstaduais.First();
            }
        }

        public string NomesDosClientes
        {
            get
            {
                if (!Filtro.IsFiltrarClientes)
                    return string.Empty;

                if (!Filtro.IdsClientes.Any())
                    return "Clientes";

                // Same rules as the company label, matching ids against the client cache.
                var clientesSelecionados = Clientes.Where(c => Filtro.IdsClientes.Contains(c.Id)).Select(c => c.Nome).ToList();
                if (!clientesSelecionados.Any())
                    return "Clientes";

                return clientesSelecionados.Count != 1
                    ? $"{clientesSelecionados.First()} + {clientesSelecionados.Count - 1}"
                    : clientesSelecionados.First();
            }
        }

        /// <summary>
        /// The Filtro getter always sets Periodo, so Descricao is read without a null check.
        /// </summary>
        public string DescricaoDoPeriodo => Filtro.Periodo.Descricao;

        #endregion

        /// <summary>
        /// Get-only, so bindings keep the same list instance for the lifetime of the view model.
        /// </summary>
        public ExtendedBindingList<NotaVM> Notas { get; } = new ExtendedBindingList<NotaVM>();

        #region Gerenciar notas

        private int[] indicesDasNotasSelecionadas;

        public int[] IndicesDasNotasSelecionadas
        {
            get => indicesDasNotasSelecionadas;
            set {
                // Equals on arrays compares references, so assigning a new array with identical
                // indices still counts as a change and notifies.
                if (Equals(indicesDasNotasSelecionadas, value))
                    return;

                indicesDasNotasSelecionadas = value;
                notify(nameof(IndicesDasNotasSelecionadas));
            }
        }

        /// <summary>
        /// Read from the parameter cache on every access.
        /// </summary>
        public decimal PercentagemDeToleranciaDescontoFrete => Facilities.Caches.Cache.ParametroDeSistemaCache.ValorDeParametroAsDecimal("TOLERANCIA_DIFERENCA_PESO_ROMANEIOS");

        /// <summary>
        /// May be null when no account is found; IdCentroDeCustoPadraoFrete covers that case with
        /// the null-conditional operator.
        /// </summary>
        public ContaContabilDTO ContaContabilPadraoFrete => Facilities.Caches.Cache.ContaContabilCache.ConsultaContaParametrizada("CONTA_CONTABIL_DEBITO_FRETES_ENTREGA");

        #endregion
        #region Construtor

        public NotasFiscaisDeSaidaViewModel(INotasFiscaisDeSaidaView view)
        {
            // Assigned before Atualiza runs, so the view is already set during the first load.
            this.view = view;
            Atualiza();
        }

        #endregion
        #region Métodos

        public void Atualiza()
        {
            // Six caches are refreshed in a single call before recuperaNotas and carregaNotas run;
            // because Atualiza is public, the whole sequence can be repeated after construction.
            Facilities.Caches.Cache.Atualiza(new List<CacheBase>
            {
                Facilities.Caches.Cache.EmpresaCache,
                Facilities.Caches.Cache.UnidadeDeMedidaCache,
                Facilities.Caches.Cache.ItemDeEstoqueCache,
                Facilities.Caches.Cache.AnoAgricolaCache,
                Facilities.Caches.Cache.UnidadeDeNegocioCache,
                Facilities.Caches.Cache.LocalDeArmazenagemCache
            });

            recuperaNotas();
            carregaNotas();
        }

        #endregion
    }
}
