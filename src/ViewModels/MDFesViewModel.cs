/*
 * Drives a screen that lists MDF-e manifests, filters them and runs their lifecycle operations. A
 * filter object bound to the view is posted to the server to fetch a summary list, and each entry
 * is wrapped in an MDFeVM row. The inclusion and deletion paths update both the summary list and
 * the row collection. Inclusion flows walk the user through company, inscription and document
 * dialogs, build a manifest and append a row. The other operations act on exactly one selected
 * row: they fetch the full manifest, check its state flags, call MDFeConector, post the outcome to
 * the server and refresh that row.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using Presentation.Infra.Collections;
using GRBase.viewModel;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GRMDFe;
using GRMDFe.Services;
using GRMDFe.Types.retConsReciMDFe;
using GRMDFe.Types.RetMDFe;
using GRMDFe.Types.retEventoMDFe;
using Infra.TypeExtension;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// Serves both as the list screen's state and, through TextToSearch, as its ISearchable source.
    /// Only the constructor that takes a view calls inicializaFiltro, and every filter property,
    /// InscricoesEstaduais and recuperaMDFes read the filtro field that call sets up.
    /// </summary>
    public class MDFesViewModel : VmBase, GRBase.Interfaces.ISearchable
    {
        /// <summary>
        /// One grid row over a summary DTO. Every display property is computed on each read from
        /// the wrapped DTO, so nothing is cached here. When code changes the DTO's fields in place,
        /// it must call Notify for each affected property, as AlteraMDFe and the transmission
        /// methods do, or the grid keeps showing the old values.
        /// </summary>
        public class MDFeVM : VmBase
        {
            /// <summary>
            /// Set only by the constructor that takes a DTO and shared by reference with the
            /// summary list. The projections below dereference it, so a row built with the
            /// parameterless constructor cannot be displayed.
            /// </summary>
            public DataTransfer.DTO.MDFesDTO.MDFe MDFe { get; }
            public int? IdMDFe => MDFe.IdMDFe;
            public DateTime? DataDeEmissao => MDFe.DataDeEmissao;
            public string SituacaoMDFe => MDFe.SituacaoMDFe;
            /// <summary>
            /// The manifest number is converted with the ToInt extension so that it matches this
            /// property's nullable int type.
            /// </summary>
            public int? NumeroDoManifesto => MDFe.NumeroDoManifesto.ToInt();
            public string SerieDoManifesto => MDFe.SerieDoManifesto;
            /// <summary>
            /// Reads through InfoEmpresa, which adapta always fills for rows created on this
            /// screen; for rows loaded from the server it comes from the list DTO as received.
            /// </summary>
            public string NomeDaEmpresa => MDFe.InfoEmpresa.Nome;
            public string SiglaDaUFInicio => MDFe.SiglaDaUFInicio;
            public string SiglaDaUFFim => MDFe.SiglaDaUFFim;
            public string NomeDoPrimeiroCondutor => MDFe.NomeDoPrimeiroCondutor;
            public string PlacaDoVeiculoDeTracao => MDFe.PlacaDoVeiculoDeTracao;
            /// <summary>
            /// Adds up Quantidade over every note, so a manifest with no notes shows 0.
            /// </summary>
            public decimal QuantidadeTotal => MDFe.NotasFiscais.Sum(n => n.Quantidade);

            /// <summary>
            /// Each note becomes "Numero/Serie", and FromList joins them with "\n", one per line.
            /// Notes 123 and 456, both of series 1, display as "123/1" over "456/1".
            /// </summary>
            public string NumerosDasNotasFiscais => MDFe.NotasFiscais.Select(n => $"{n.Numero}/{n.Serie}").ToList().FromList("\n");
            public string DescricoesDosProdutosPredominantes => MDFe.NotasFiscais.Select(n => n.DescricaoDoProdutoPredominante).ToList().FromList("\n");
            /// <summary>
            /// Uses the same order as NumerosDasNotasFiscais, so line n of both columns describes
            /// the same note. The "###,##0.00" pattern turns 1234.5 into 1,234.50 under a culture
            /// with comma grouping and point decimals. The current culture chooses the actual
            /// symbols.
            /// </summary>
            public string Quantidades => MDFe.NotasFiscais.Select(n => $"{n.Quantidade:###,##0.00}").ToList().FromList("\n");

            /// <summary>
            /// Distinct drops repeated municipality names before joining, so three notes unloading
            /// in two cities show two lines. This column therefore need not line up with the
            /// per-note columns above.
            /// </summary>
            public string NomesDosMunicipiosDestinatarios => MDFe.NotasFiscais.Select(n => n.NomeDoMunicipioDeDescarga).Distinct().ToList().ToSeparatedString("\n");

            public MDFeVM() { }

            public MDFeVM(DataTransfer.DTO.MDFesDTO.MDFe mdfe) => MDFe = mdfe;
        }

        /// <summary>
        /// Opens the selection and editing dialogs used by the inclusion, editing, cancellation,
        /// closing, driver and PDF flows.
        /// </summary>
        private readonly Interfaces.IMDFesView view;
        /// <summary>
        /// The live filter that the bindings below edit directly. recuperaMDFes posts it as it
        /// stands, and AplicaFiltro saves it as the user preference.
        /// </summary>
        private FiltroDeMDFesDTO filtro;
        /// <summary>
        /// Snapshot taken at initialization and on each successful AplicaFiltro. CancelaFiltro
        /// copies it back into filtro.
        /// </summary>
        private FiltroDeMDFesDTO cloneDoFiltro;

        private readonly GRBase.Interfaces.IViewServices viewServices = new GRBase.ViewServices();
        /// <summary>
        /// Summary list from the last successful fetch. Its MDFe entries are the same objects the
        /// rows in MDFes wrap, which is why the inclusion and deletion paths change this list as
        /// well as the collection.
        /// </summary>
        private MDFesDTO mdfes;

        /// <summary>
        /// Holds a visibility keyword for the filter's apply and cancel buttons. Edits to dates,
        /// companies or inscriptions set it to "Visible", and AplicaFiltro and CancelaFiltro set it
        /// back to "Collapsed".
        /// </summary>
        private string visibilidadeBotoesDoFiltro = "Collapsed";
        public string VisibilidadeBotoesDoFiltro
        {
            get { return visibilidadeBotoesDoFiltro; }
            set
            {
                if (visibilidadeBotoesDoFiltro.Equals(value)) return;

                visibilidadeBotoesDoFiltro = value;
                notify(nameof(VisibilidadeBotoesDoFiltro));
            }
        }

        /// <summary>
        /// Each permission is rechecked through Login on every read. The methods below test these
        /// same flags again before acting, so a command reached from the UI is still refused
        /// without the permission.
        /// </summary>
        public bool IsInclusaoPermitida => Login.PodeAcessar(Constants.PermissoesDeAcesso.IncluiMDFe);
        public bool IsAlteracaoPermitida => Login.PodeAcessar(Constants.PermissoesDeAcesso.AlteraMDFe);
        public bool IsExclusaoPermitida => Login.PodeAcessar(Constants.PermissoesDeAcesso.ExcluiMDFe);
        public bool IsTransmissaoPermitida => Login.PodeAcessar(Constants.PermissoesDeAcesso.TransmiteMDFe);
        public bool IsCancelamentoPermitido => Login.PodeAcessar(Constants.PermissoesDeAcesso.CancelaMDFe);
        public bool IsEncerramentoPermitido => Login.PodeAcessar(Constants.PermissoesDeAcesso.EncerraMDFe);

        /// <summary>
        /// Text binding over a DateTime in the filter period. DateTime.MinValue stands for "not
        /// informed" and displays as an empty string; other values show as dd/MM/yyyy.
        /// </summary>
        public string DataInicial
        {
            get
            {
                return filtro.Periodo.DataInicial != DateTime.MinValue ? filtro.Periodo.DataInicial.ToString("dd/MM/yyyy") : string.Empty;
            }

            set
            {
                // The comparison is on the formatted text, so entering the date already shown does
                // not mark the filter as changed.
                if (DataInicial.Equals(value)) return;

                // Whatever FormatAndParse returns is stored. validaDataInicial then reports a
                // result at or below DateTime.MinValue as not informed.
                filtro.Periodo.DataInicial = value.FormatAndParse();
                VisibilidadeBotoesDoFiltro = "Visible";

                // Clears only this property's errors before revalidating it. DataFinal is not
                // rechecked here, so an "anterior à inicial" error on DataFinal stays until
                // DataFinal changes or validaFiltro runs.
                RemoveErrors(nameof(DataInicial));
                validaDataInicial();

                notify(nameof(DataInicial));
            }
        }

        public string DataFinal
        {
            get
            {
                return filtro.Periodo.DataFinal != DateTime.MinValue ? filtro.Periodo.DataFinal.ToString("dd/MM/yyyy") : string.Empty;
            }

            set
            {
                if (DataFinal.Equals(value)) return;

                // Same text-to-date path as DataInicial. Here the validation also compares against
                // the stored initial date.
                filtro.Periodo.DataFinal = value.FormatAndParse();
                VisibilidadeBotoesDoFiltro = "Visible";

                RemoveErrors(nameof(DataFinal));
                validaDataFinal();

                notify(nameof(DataFinal));
            }
        }

        /// <summary>
        /// The comparison is by reference, so each new sequence the view assigns counts as a change
        /// and shows the filter buttons.
        /// </summary>
        public IEnumerable<int> IdsEmpresasSelecionadas
        {
            get { return filtro.IdsEmpresas; }
            set
            {
                if (IdsEmpresasSelecionadas == value) return;

                filtro.IdsEmpresas = value;
                // The flag is true when nothing or everything is selected. With 3 companies in the
                // cache, choosing 0 or 3 sets it to true and choosing 2 sets it to false. Empresas
                // counts every cached company, not only the active ones.
                filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
                VisibilidadeBotoesDoFiltro = "Visible";
                notify(nameof(IdsEmpresasSelecionadas));
            }
        }

        public IEnumerable<int> IdsInscricoesSelecionadas
        {
            get { return filtro.IdsInscricoes; }
            set
            {
                if (IdsInscricoesSelecionadas == value) return;

                filtro.IdsInscricoes = value;
                // Compared against InscricoesEstaduais, which already narrows to the selected
                // companies. Selecting all 4 inscriptions of the one chosen company therefore
                // counts as "any inscription".
                filtro.IsIncluirQualquerInscricao = !filtro.IdsInscricoes.Any() || filtro.IdsInscricoes.Count() == InscricoesEstaduais.Count;
                VisibilidadeBotoesDoFiltro = "Visible";
                notify(nameof(IdsInscricoesSelecionadas));
            }
        }

        /// <summary>
        /// Display text kept inside the filter, so it is saved with the preference. Changing it
        /// does not show the filter buttons.
        /// </summary>
        public string NomesDasEmpresasSelecionadas
        {
            get { return filtro.NomesDasEmpresas; }
            set
            {
                if (NomesDasEmpresasSelecionadas.Equals(value)) return;

                filtro.NomesDasEmpresas = value;
                notify(nameof(NomesDasEmpresasSelecionadas));
            }
        }

        /// <summary>
        /// Like NomesDasEmpresasSelecionadas, this is stored in the filter and does not mark it as
        /// changed.
        /// </summary>
        public string SeriesSelecionadas
        {
            get { return filtro.Series; }
            set
            {
                if (SeriesSelecionadas.Equals(value)) return;

                filtro.Series = value;
                notify(nameof(SeriesSelecionadas));
            }
        }

        /// <summary>
        /// Rows shown in the grid. Sorting, searching, adding and removing all go through
        /// ExtendedObservableCollection methods on this instance.
        /// </summary>
        private ExtendedObservableCollection<MDFeVM> itensMDFes = new ExtendedObservableCollection<MDFeVM>();
        public ExtendedObservableCollection<MDFeVM> MDFes
        {
            get { return itensMDFes; }
            set
            {
                if (Equals(itensMDFes, value)) return;

                itensMDFes = value;
                notify(nameof(MDFes));
            }
        }

        /// <summary>
        /// Set by the view from the grid selection. The operations treat null and empty alike as
        /// "nothing selected", and most of them refuse more than one row.
        /// </summary>
        List<MDFeVM> mdfesSelecionados;
        public List<MDFeVM> MDFesSelecionados
        {
            get { return mdfesSelecionados; }
            set
            {
                if (Equals(mdfesSelecionados, value)) return;

                mdfesSelecionados = value;
                notify(nameof(MDFesSelecionados));
            }
        }

        /// <summary>
        /// Rebuilt and sorted by name from the company cache on every read.
        /// </summary>
        public List<EmpresaDTO> Empresas => Cache.EmpresaCache.Empresas.OrderBy(e => e.Nome).ToList();

        /// <summary>
        /// Lists only active inscriptions with a non-blank MDF-e series that belong to a selected
        /// company, unless the any-company flag is set. Results are sorted by company name, then
        /// SerieNF. The list is recomputed from filtro on each read, so it follows company
        /// selection changes immediately.
        /// </summary>
        public List<InscricaoEstadualDTO> InscricoesEstaduais => CacheLocal.InscricoesEstaduais.Where(i => i.Ativa
                                                                                                           && !string.IsNullOrWhiteSpace(i.SerieMDFe)
                                                                                                           && (filtro.IsIncluirQualquerEmpresa || filtro.IdsEmpresas.Contains(i.IdEmpresa)))
                                                                                               .OrderBy(i => i.NomeDaEmpresa)
                                                                                               .ThenBy(i => i.SerieNF)
                                                                                               .ToList();

        public MDFesViewModel() { }

        /// <summary>
        /// inicializaFiltro must run here, before the view binds to any filter property.
        /// </summary>
        public MDFesViewModel(Interfaces.IMDFesView view)
        {
            this.view = view;

            inicializaFiltro();
        }

        /// <summary>
        /// Reloads with the current filtro in three steps: fetch, denormalization, row rebuild. The
        /// fetch and rebuild steps catch and show their own errors, so the cursor reset at the end
        /// is still reached.
        /// </summary>
        public void Atualiza()
        {
            viewServices.ShowWaitCursor();

            recuperaMDFes();
            denormalizaMDFes();
            carregaMDFes();

            viewServices.ShowDefaultCursor();
        }

        /// <summary>
        /// Validates both dates first and leaves the filter buttons visible while errors remain.
        /// Otherwise it snapshots and saves the filter before reloading, so a later CancelaFiltro
        /// returns to exactly what was applied.
        /// </summary>
        public void AplicaFiltro()
        {
            try
            {
                validaFiltro();
                if (HasErrors) return;

                VisibilidadeBotoesDoFiltro = "Collapsed";
                cloneDoFiltro = filtro.Clona();
                // The JSON saved under "FiltroDeMDFes" is what inicializaFiltro reads back the
                // next time the screen is built.
                Login.SetPreferencia("FiltroDeMDFes", JsonConvert.SerializeObject(filtro));

                Atualiza();
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// Restores the last snapshot into filtro without reloading the list. The notify calls must
        /// name every filter property the view binds; a new filter property needs its own notify
        /// here.
        /// </summary>
        public void CancelaFiltro()
        {
            try
            {
                VisibilidadeBotoesDoFiltro = "Collapsed";
                // Copying restores the values, and every filter binding is notified here.
                FiltroDeMDFesDTO.Copia(cloneDoFiltro, filtro);
                notify(nameof(DataInicial));
                notify(nameof(DataFinal));
                notify(nameof(IdsEmpresasSelecionadas));
                notify(nameof(IdsInscricoesSelecionadas));
                notify(nameof(NomesDasEmpresasSelecionadas));
                notify(nameof(SeriesSelecionadas));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }


        /// <summary>
        /// Hands the property name from the view to the collection's Sort. The rows are reordered
        /// in place and the summary list keeps its order.
        /// </summary>
        public void Ordena(string nomeDaPropriedade)
        {
            try
            {
                viewServices.ShowWaitCursor();
                MDFes.Sort(nomeDaPropriedade);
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
        /// Creates a manifest from outgoing invoices. The steps are: choose an active company,
        /// choose its active inscription enabled for NFe emission, pick from the last 30 days'
        /// unmanifested notes, fetch the full notes, build the manifest and edit it. Each dialog
        /// that returns null or false ends the flow quietly. The cursor is reset before each dialog
        /// and again in finally.
        /// </summary>
        public void IncluiMDFeDeSaida()
        {
            try
            {
                if (!IsInclusaoPermitida) throw new Exception("Sem permissão!");

                var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();

                var empresa = view.SelecionaEmpresa(empresas, 0);
                if (empresa == null) return;

                viewServices.ShowWaitCursor();
                // The filter and ordering are deferred and run when ToList materializes them for
                // the dialog. Inscriptions are ordered by number.
                var inscricoes = Vendas.ListaInscricoesEstaduais(Login.SessionId).Where(i => i.Ativa && i.IdEmpresa == empresa.Id && i.IsEmissaoDeNFeHabilitada).OrderBy(i => i.Numero);

                viewServices.ShowDefaultCursor();
                var inscricao = view.SelecionaInscricaoEstadual(inscricoes.ToList(), 0);
                if (inscricao == null) return;

                viewServices.ShowWaitCursor();
                // The period runs from 30 days before today through today. The list is queried by
                // inscription, unlike the entry flow, which queries by company.
                var notasDeSaida = Vendas.ListaNotasFiscaisDaInscricaoEPeriodo(Login.SessionId, inscricao.Id, new PeriodoDTO(DateTime.Today.AddDays(-30), DateTime.Today));
                // Notes that already have an IdMDFe are dropped on the client before the user sees
                // the list.
                notasDeSaida.Notas = notasDeSaida.Notas.Where(n => n.IdMDFe == null).ToList();
                notasDeSaida.Denormaliza();

                viewServices.ShowDefaultCursor();
                var notasSelecionadas = view.SelecionaNotasFiscaisDeSaida(notasDeSaida);
                if (notasSelecionadas == null) return;

                // Only the ids of the chosen notes go to the server, which returns the full
                // identified notes that MDFeBuilder needs.
                var idsDasNotas = notasSelecionadas.Select(n => n.Id).ToArray();

                viewServices.ShowWaitCursor();
                var nfsIdentificadas = Vendas.ListaNotasFiscaisDeSaidaIdentificadas(Login.SessionId, idsDasNotas);

                viewServices.ShowDefaultCursor();
                var mdfe = new MDFeBuilder().BuildMDFe(empresa.Id, inscricao, nfsIdentificadas);

                // The row is built from the manifest as the editor left it, including its Id,
                // which later operations send back to the server.
                if (!view.EditaMDFe(mdfe)) return;

                // The new summary entry is added to the list before adapta fills it. The row then
                // wraps that same object, so later in-place updates show through Notify.
                var item = new MDFesDTO.MDFe();
                mdfes.MDFes.Add(item);
                adapta(mdfe, item);
                MDFes.AddItem(new MDFeVM(item));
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
        /// Follows the same steps as IncluiMDFeDeSaida, except that the notes are purchase
        /// invoices.
        /// </summary>
        public void IncluiMDFeDeEntrada()
        {
            try
            {
                if (!IsInclusaoPermitida) throw new Exception("Sem permissão!");

                var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();

                var empresa = view.SelecionaEmpresa(empresas, 0);
                if (empresa == null) return;

                viewServices.ShowWaitCursor();
                var inscricoes = Vendas.ListaInscricoesEstaduais(Login.SessionId).Where(i => i.Ativa && i.IdEmpresa == empresa.Id && i.IsEmissaoDeNFeHabilitada).OrderBy(i => i.Numero);

                viewServices.ShowDefaultCursor();
                var inscricao = view.SelecionaInscricaoEstadual(inscricoes.ToList(), 0);
                if (inscricao == null) return;

                viewServices.ShowWaitCursor();
                // Entry notes are listed by company rather than by inscription, over the last 60
                // days.
                var notasDeEntrada = Compras.ListaNotasFiscaisDeEntradaDaEmpresaEPeriodo(Login.SessionId, empresa.Id, new PeriodoDTO(DateTime.Today.AddDays(-60), DateTime.Today));
                notasDeEntrada.Notas = notasDeEntrada.Notas.Where(n => n.IdMDFe == null).ToList();
                notasDeEntrada.Denormaliza();

                viewServices.ShowDefaultCursor();
                var notasSelecionadas = view.SelecionaNotasFiscaisDeEntrada(notasDeEntrada);
                if (notasSelecionadas == null) return;

                var idsDasNotas = notasSelecionadas.Select(n => n.Id).ToArray();

                viewServices.ShowWaitCursor();
                // Full purchase notes are fetched through Compras, then passed to the same
                // MDFeBuilder overload as the outgoing notes.
                var nfsIdentificadas = Compras.ListaNotasFiscaisDeCompraIdentificadas(Login.SessionId, idsDasNotas);

                viewServices.ShowDefaultCursor();
                var mdfe = new MDFeBuilder().BuildMDFe(empresa.Id, inscricao, nfsIdentificadas);

                if (!view.EditaMDFe(mdfe)) return;

                var item = new MDFesDTO.MDFe();
                mdfes.MDFes.Add(item);
                adapta(mdfe, item);
                MDFes.AddItem(new MDFeVM(item));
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
        /// Creates a manifest from CTes. Inscriptions qualify by having a non-blank MDF-e series
        /// instead of the NFe emission flag. The candidate CTes come from a REST endpoint that
        /// lists only CTes without a manifest.
        /// </summary>
        public void IncluiMDFeDeCTe()
        {
            try
            {
                if (!IsInclusaoPermitida) throw new Exception("Sem permissão!");

                var empresas = Cache.EmpresaCache.EmpresasAtivas.OrderBy(e => e.Nome).ToList();

                var empresa = view.SelecionaEmpresa(empresas, 0);
                if (empresa == null) return;

                viewServices.ShowWaitCursor();
                var inscricoes = Vendas.ListaInscricoesEstaduais(Login.SessionId).Where(i => i.Ativa && i.IdEmpresa == empresa.Id && !string.IsNullOrWhiteSpace(i.SerieMDFe)).OrderBy(i => i.Numero);

                viewServices.ShowDefaultCursor();
                var inscricao = view.SelecionaInscricaoEstadual(inscricoes.ToList(), 0);
                if (inscricao == null) return;


                viewServices.ShowWaitCursor();
                // This local filtro is a CTe filter and hides the screen's filter field, which
                // this flow leaves untouched. It covers the chosen company, the last 15 days and
                // the inscription's CTe series.
                var filtro = new FiltroDeCTesDTO
                {
                    IdsEmpresas = new List<int> { empresa.Id },

                    IsIncluirQualquerEmpresa = false,
                    NomesDasEmpresas = empresa.Nome,

                    Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-15), DateTime.Today),

                    Series = inscricao.SerieCTe

                };

                var ctes = RestClient.Post<CTesDTO>("VendasAPI/CTes/ListaCTesSemMDFe", filtro);
                ctes.Denormaliza();

                viewServices.ShowDefaultCursor();
                var ctesSelecionados = view.SelecionaCTes(ctes);
                if (ctesSelecionados == null) return;

                // Selected CTes are sent by IdCTe to fetch full CTeDTOs for the CTe overload of
                // BuildMDFe.
                var idsDosCtes = ctesSelecionados.Select(c => c.IdCTe).ToArray();

                viewServices.ShowWaitCursor();
                var ctesIdentificados = RestClient.Post<List<CTeDTO>>("VendasAPI/CTes/ListaCTesIdentificados", idsDosCtes);

                viewServices.ShowDefaultCursor();
                var mdfe = new MDFeBuilder().BuildMDFe(empresa.Id, inscricao, ctesIdentificados);

                if (!view.EditaMDFe(mdfe)) return;

                var item = new MDFesDTO.MDFe();
                mdfes.MDFes.Add(item);
                adapta(mdfe, item);
                MDFes.AddItem(new MDFeVM(item));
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
        /// Edits exactly one selected manifest. The full manifest is fetched by id and passed to
        /// the editor. If the editor confirms, the summary fields are copied back into the row's
        /// own DTO and each changed projection is notified.
        /// </summary>
        public void AlteraMDFe()
        {
            try
            {
                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();

                viewServices.ShowWaitCursor();
                // IdMDFe.Value assumes the row has an id, which adapta copies from the manifest
                // for rows created here.
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                viewServices.ShowDefaultCursor();
                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                if (!view.EditaMDFe(mdfe)) return;

                // adapta writes into the object the row already wraps. The Notify list below has
                // to mirror MDFeVM's projections; a new projection needs a matching Notify call
                // here or it goes stale.
                adapta(mdfe, itemSelecionado.MDFe);
                itemSelecionado.Notify(nameof(itemSelecionado.DataDeEmissao));
                itemSelecionado.Notify(nameof(itemSelecionado.SituacaoMDFe));
                itemSelecionado.Notify(nameof(itemSelecionado.NumeroDoManifesto));
                itemSelecionado.Notify(nameof(itemSelecionado.SerieDoManifesto));
                itemSelecionado.Notify(nameof(itemSelecionado.SiglaDaUFInicio));
                itemSelecionado.Notify(nameof(itemSelecionado.SiglaDaUFFim));
                itemSelecionado.Notify(nameof(itemSelecionado.NomeDoPrimeiroCondutor));
                itemSelecionado.Notify(nameof(itemSelecionado.PlacaDoVeiculoDeTracao));
                itemSelecionado.Notify(nameof(itemSelecionado.QuantidadeTotal));
                itemSelecionado.Notify(nameof(itemSelecionado.NumerosDasNotasFiscais));
                itemSelecionado.Notify(nameof(itemSelecionado.DescricoesDosProdutosPredominantes));
                itemSelecionado.Notify(nameof(itemSelecionado.Quantidades));
                itemSelecionado.Notify(nameof(itemSelecionado.NomesDosMunicipiosDestinatarios));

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
        /// Sends one selected manifest. It refuses a manifest that is already transmitted,
        /// cancelled, authorized or closed. It refreshes cargo figures from any linked CTes and
        /// requires a certificate name. Then it transmits through MDFeConector and reads two status
        /// levels: the submission's own cStat, then the protocol's cStat. Each outcome is posted to
        /// the server and copied into the row.
        /// </summary>
        public void TransmiteMDFe()
        {
            try
            {
                if (!IsTransmissaoPermitida) throw new Exception("Sem permissão!");

                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var item = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", item.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                // This check comes first, so a transmitted manifest still pending is sent to
                // ConsultaSituacaoDeMDFe instead of being refused for another reason.
                if (mdfe.IsTransmitido) throw new Exception("MDFe já transmitido. Utilize a função 'Consultar situação'!");

                if (mdfe.IsCancelado) throw new Exception("O MDFe está cancelado!");

                if (mdfe.IsAutorizado) throw new Exception("O MDFe já foi autorizado!");

                if (mdfe.IsEncerrado) throw new Exception("O MDFe já foi encerrado!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

                var empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa);
                if (empresa == null) throw new Exception("Emitente não cadastrado!");

                #region Carrega valores dos CTes, se existirem

                // Refreshes each linked CTe's quantity and value from the server before
                // CarregaMDFe reads the manifest. A returned CTe is matched by IdCTe equal to its
                // Id and skipped if no match exists. Cargo quantities 10 and 5.5 give 15.5. These
                // values change only the in-memory manifest being transmitted.
                if (mdfe.CTes.Any())
                {
                    viewServices.ShowWaitCursor();
                    var idsCtesNoMDFe = mdfe.CTes.Select(c => c.IdCTe).ToList();
                    var ctes = RestClient.Post<List<CTeDTO>>("VendasAPI/CTes/ListaCTesIdentificados/", idsCtesNoMDFe);

                    foreach (var cte in ctes)
                    {
                        var cteNoMdfe = mdfe.CTes.FirstOrDefault(c => c.IdCTe == cte.Id);

                        if (cteNoMdfe == null) continue;

                        cteNoMdfe.QuantidadeDeCarga = cte.Carga.Quantidades.Sum(q => q.Quantidade);
                        cteNoMdfe.ValorDaCarga = cte.Carga.ValorTotal;
                    }

                    viewServices.ShowDefaultCursor();
                }

                #endregion
                #region Carrega certificado digital

                // Only the presence of a certificate name is checked here, before the connector is
                // created.
                if (empresa.NomeCertificadoNFe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");
                var conector = new MDFeConector();
                // InicializaComponente runs before CarregaMDFe, the order the connector calls
                // follow in every method. CarregaMDFe receives the manifest with the refreshed CTe
                // values.
                conector.InicializaComponente(empresa, inscricao);
                conector.CarregaMDFe(mdfe, empresa, inscricao);

                #endregion
                #region Transmite o MDFe

                var resposta = conector.TransmiteMDFe();

                // Any submission status other than "100" is recorded as a rejection with the
                // message "cStat - xMotivo". The row is marked Rejeitado and the method returns
                // before the protocol section of the response is read.
                if (resposta.cStat != "100")
                {
                    var motivoDaRejeicao = $"{resposta.cStat} - {resposta.xMotivo}";

                    var aviso = new AvisoDeRejeicaoDeMDFeDTO
                    {
                        IdMDFe = mdfe.Id,
                        Motivo = motivoDaRejeicao
                    };

                    RestClient.Post("VendasAPI/MDFes/RegistraRejeicao", aviso);

                    mdfe.SituacaoMDFe = "Rejeitado";

                    // Only the situation is copied on this path; the row keeps its emission date.
                    item.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                    item.Notify(nameof(item.SituacaoMDFe));

                    viewServices.ShowError(motivoDaRejeicao);
                    return;
                }

                // Se chegou aqui, enviou o MDFe com sucesso
                switch (resposta.protMDFe.infProt.cStat)
                {
                    // On protocol status "100" the manifest takes the receipt time as its emission
                    // date, along with the key and protocol. It then fetches the transmitted XML
                    // by that key. The key must be set before RecuperaArquivoXmlTransmitido is
                    // called.
                    case "100":
                        viewServices.ShowInfo("Autorizado o uso do MDFe!");
                        mdfe.SituacaoMDFe = "Autorizado";
                        // The receipt time is parsed with the pattern "yyyy-MM-ddTHH:mm:ss". If
                        // the extension yields null, .Value throws and the outer catch shows the
                        // error before anything is registered.
                        mdfe.DataDeEmissao = resposta.protMDFe.infProt.dhRecbto.ToDateTime("yyyy-MM-ddTHH:mm:ss").Value;
                        mdfe.ChaveDeAcesso = resposta.protMDFe.infProt.chMDFe;
                        mdfe.NumeroProtocoloAutorizacao = resposta.protMDFe.infProt.nProt;
                        mdfe.ArquivoXml = conector.RecuperaArquivoXmlTransmitido(mdfe.ChaveDeAcesso);

                        // Only these fields go to the server; the manifest object itself is not
                        // posted.
                        var autorizacaoParaRegistrar = new AvisoDeAutorizacaoDeUsoDeMDFeDTO
                        {
                            IdMDFe = mdfe.Id,
                            DataDeEmissao = mdfe.DataDeEmissao,
                            NumeroProtocoloAutorizacao = mdfe.NumeroProtocoloAutorizacao,
                            ChaveDeAcesso = mdfe.ChaveDeAcesso,
                            ArquivoXml = mdfe.ArquivoXml
                        };

                        RestClient.Post("VendasAPI/MDFes/RegistraAutorizacaoDeUso", autorizacaoParaRegistrar);
                        break;
                    // Any other protocol status is registered as a rejection in the same "cStat -
                    // xMotivo" form, and the situation becomes Rejeitado.
                    default:
                        var motivoDaRejeicao = $"{resposta.protMDFe.infProt.cStat} - {resposta.protMDFe.infProt.xMotivo}";

                        var avisoDeRejeicao = new AvisoDeRejeicaoDeMDFeDTO
                        {
                            IdMDFe = mdfe.Id,
                            Motivo = motivoDaRejeicao
                        };

                        RestClient.Post("VendasAPI/MDFes/RegistraRejeicao", avisoDeRejeicao);

                        mdfe.SituacaoMDFe = "Rejeitado";

                        viewServices.ShowError(motivoDaRejeicao);
                        break;
                }

                // Runs after both switch branches. On the rejection branch the date written is the
                // one the manifest already had on the server.
                item.MDFe.DataDeEmissao = mdfe.DataDeEmissao;
                item.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                item.Notify(nameof(item.DataDeEmissao));
                item.Notify(nameof(item.SituacaoMDFe));

                #endregion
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
        /// Checks the outcome of a manifest transmitted earlier, under the transmission permission.
        /// The manifest must be transmitted and not already cancelled, authorized, closed or
        /// rejected. The receipt query is then handled like TransmiteMDFe's protocol switch, plus a
        /// "still processing" case.
        /// </summary>
        public void ConsultaSituacaoDeMDFe()
        {
            try
            {
                if (!IsTransmissaoPermitida) throw new Exception("Sem permissão!");

                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                if (mdfe.IsCancelado) throw new Exception("O MDFe está cancelado!");

                if (mdfe.IsAutorizado) throw new Exception("O MDFe já foi autorizado!");

                if (mdfe.IsEncerrado) throw new Exception("O MDFe já foi encerrado!");

                if (mdfe.IsRejeitado) throw new Exception("O MDFe foi rejeitado!");

                if (!mdfe.IsTransmitido) throw new Exception("MDFe ainda não transmitido!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

                var empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa);
                if (empresa == null) throw new Exception("Emitente não cadastrado!");

                if (empresa.NomeCertificadoNFe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");
                var conector = new MDFeConector();
                conector.InicializaComponente(empresa, inscricao);
                conector.CarregaMDFe(mdfe, empresa, inscricao);

                // Queries by the stored receipt number and reads the protocol status directly.
                // Unlike TransmiteMDFe, this method checks no outer submission status.
                var resposta = conector.ConsultaRecibo(mdfe.NumeroReciboSefaz);

                switch (resposta.protMDFe.infProt.cStat)
                {
                    // Status "105" only informs the user. The row's date and situation are
                    // rewritten below with the values just loaded, so they stay as they were.
                    case "105":
                        viewServices.ShowInfo("MDFe em processamento pela Sefaz. Aguarde alguns minutos e realize nova consulta!");
                        break;
                    case "100":
                        viewServices.ShowInfo("Autorizado o uso do MDFe!");
                        mdfe.SituacaoMDFe = "Autorizado";
                        mdfe.DataDeEmissao = resposta.protMDFe.infProt.dhRecbto.ToDateTime("yyyy-MM-ddTHH:mm:ss").Value;
                        mdfe.ChaveDeAcesso = resposta.protMDFe.infProt.chMDFe;
                        mdfe.NumeroProtocoloAutorizacao = resposta.protMDFe.infProt.nProt;
                        mdfe.ArquivoXml = conector.RecuperaArquivoXmlTransmitido(mdfe.ChaveDeAcesso);

                        var autorizacaoParaRegistrar = new AvisoDeAutorizacaoDeUsoDeMDFeDTO
                        {
                            IdMDFe = mdfe.Id,
                            DataDeEmissao = mdfe.DataDeEmissao,
                            NumeroProtocoloAutorizacao = mdfe.NumeroProtocoloAutorizacao,
                            ChaveDeAcesso = mdfe.ChaveDeAcesso,
                            ArquivoXml = mdfe.ArquivoXml
                        };

                        RestClient.Post("VendasAPI/MDFes/RegistraAutorizacaoDeUso", autorizacaoParaRegistrar);
                        break;
                    default:
                        var motivoDaRejeicao = $"{resposta.protMDFe.infProt.cStat} - {resposta.protMDFe.infProt.xMotivo}";

                        var avisoDeRejeicao = new AvisoDeRejeicaoDeMDFeDTO
                        {
                            IdMDFe = mdfe.Id,
                            Motivo = motivoDaRejeicao
                        };

                        RestClient.Post("VendasAPI/MDFes/RegistraRejeicao", avisoDeRejeicao);

                        mdfe.SituacaoMDFe = "Rejeitado";

                        viewServices.ShowError(motivoDaRejeicao);
                        break;
                }

                itemSelecionado.MDFe.DataDeEmissao = mdfe.DataDeEmissao;
                itemSelecionado.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                itemSelecionado.Notify(nameof(itemSelecionado.DataDeEmissao));
                itemSelecionado.Notify(nameof(itemSelecionado.SituacaoMDFe));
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
        /// Shows the manifest's PDF. This method tests no permission flag and no certificate name.
        /// The manifest must be authorized or closed, because the PDF is generated from its stored
        /// ArquivoXml together with the company logo.
        /// </summary>
        public void ConsultaMDFeEmPdf()
        {
            try
            {
                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                if (!(mdfe.IsAutorizado || mdfe.IsEncerrado)) throw new Exception("MDFe não autorizado!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual não encontrada!");

                // The company is looked up through the inscription's IdEmpresa, while the other
                // operations use the manifest's IdEmpresa.
                var empresa = Cache.EmpresaCache.Consulta(inscricao.IdEmpresa);
                if (empresa == null) throw new Exception("Empresa não encontrada!");

                var conector = new MDFeConector();
                conector.InicializaComponente(empresa, inscricao);
                var caminho = conector.GeraArquivoPdf(mdfe.ArquivoXml, empresa.Logotipo);

                // The cursor is reset before the view shows the file, and again in finally.
                viewServices.ShowDefaultCursor();
                view.ApresentaPdf(caminho);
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
        /// Cancels one authorized or closed manifest that is not yet cancelled, after the user
        /// gives a justification. Event status "135" marks it Cancelado and posts the id to the
        /// server. Any other status is recorded as a rejected "CANCELAMENTO" event, and the row
        /// keeps the situation loaded from the server.
        /// </summary>
        public void CancelaMDFe()
        {
            try
            {
                if (!IsCancelamentoPermitido) throw new Exception("Sem permissão!");

                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                if (mdfe.IsCancelado) throw new Exception("O MDFe já foi cancelado!");

                if (!(mdfe.IsAutorizado || mdfe.IsEncerrado)) throw new Exception("Para esta operação, selecione apenas MDFes autorizados ou encerrados!");

                // These limits go to the view's justification editor: between 15 and 2000
                // characters, text required and checked for Receita Federal ASCII. Texto is read
                // back after the editor closes.
                var justificativa = new JustificativaDTO
                {
                    ComprimentoMaximo = 2000,
                    ComprimentoMinimo = 15,
                    IsTextoObrigatorio = true,
                    IsValidarAsciiReceitaFederal = true,
                    Titulo = "Informe a justificativa do cancelamento"
                };

                // The dialog runs before the inscription and company lookups, so a cancelled
                // dialog returns without making those calls.
                if (!view.EditaJustificativa(justificativa)) return;

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

                var empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa);
                if (empresa == null) throw new Exception("Emitente não cadastrado!");

                if (empresa.NomeCertificadoNFe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");
                var conector = new MDFeConector();
                conector.InicializaComponente(empresa, inscricao);
                // The cancellation is sent with the access key and authorization protocol stored
                // on the manifest.
                var retorno = conector.CancelaMDFe(mdfe.ChaveDeAcesso, mdfe.NumeroProtocoloAutorizacao, justificativa.Texto);

                if (retorno.infEvento.cStat == "135")
                {
                    viewServices.ShowInfo("Cancelamento registrado!");

                    mdfe.SituacaoMDFe = "Cancelado";

                    RestClient.Post("VendasAPI/MDFes/RegistraCancelamento", mdfe.Id);
                }
                else
                {
                    var motivoDeRejeicao = $"{retorno.infEvento.cStat} - {retorno.infEvento.xMotivo}";

                    var evento = new AvisoDeRejeicaoDeEventoDeMDFeDTO
                    {
                        IdMDFe = mdfe.Id,
                        Evento = "CANCELAMENTO",
                        Motivo = motivoDeRejeicao
                    };

                    RestClient.Post("VendasAPI/MDFes/RegistraRejeicaoDeEvento", evento);
                    viewServices.ShowError(motivoDeRejeicao);
                }

                itemSelecionado.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                itemSelecionado.Notify(nameof(itemSelecionado.SituacaoMDFe));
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
        /// Deletes one selected manifest after confirmation. The item is removed from both the
        /// summary list and the grid only if the delete post returns without an exception. The
        /// client checks no manifest state before deleting.
        /// </summary>
        public void ExcluiMDFe()
        {
            try
            {
                if (!IsExclusaoPermitida) throw new Exception("Sem permissão!");

                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                if (!viewServices.Confirm("Confirma a exclusão?")) return;

                var itemSelecionado = MDFesSelecionados.First();

                viewServices.ShowWaitCursor();
                RestClient.Post("VendasAPI/MDFes/Exclui", itemSelecionado.IdMDFe.Value);
                mdfes.MDFes.Remove(itemSelecionado.MDFe);
                MDFes.RemoveItem(itemSelecionado);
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
        /// Closes one authorized manifest on a date the user picks, defaulting to today; a null
        /// date means the dialog was cancelled. The unloading place comes from the first note or,
        /// failing that, the first CTe. Event status "135" marks it Encerrado and posts the id. Any
        /// other status is recorded as a rejected "ENCERRAMENTO" event.
        /// </summary>
        public void EncerraMDFe()
        {
            try
            {
                if (!IsEncerramentoPermitido) throw new Exception("Sem permissão!");

                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                var dataDoEncerramento = view.EditaData(DateTime.Today);
                if (!dataDoEncerramento.HasValue) return;

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                if (mdfe.IsCancelado) throw new Exception("Operação não permitida para MDFe cancelado!");

                if (mdfe.IsEncerrado) throw new Exception("O MDFe já foi encerrado!");

                if (!mdfe.IsAutorizado) throw new Exception("Operação não permitida para MDFe não autorizado!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

                var empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa);
                if (empresa == null) throw new Exception("Emitente não cadastrado!");

                if (empresa.NomeCertificadoNFe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");
                var conector = new MDFeConector();
                conector.InicializaComponente(empresa, inscricao);
                // With notes present, the first note's municipality is used even if CTes exist.
                // The first CTe's municipality is used only when there are no notes.
                var municipioDeDescarga = mdfe.NotasFiscais.FirstOrDefault()?.MunicipioDeDescarga ?? mdfe.CTes.FirstOrDefault()?.MunicipioDeDescarga;

                var codigoDoMunicipio = municipioDeDescarga?.CodigoIbge;
                
                // No note or CTe, a missing municipality or a missing state code all end here. The
                // municipality code itself may be null and is passed on as is.
                if(municipioDeDescarga?.UnidadeDaFederacao?.CodigoIbge == null) throw new Exception("UF de destino não encontrada!");
                var unidadeDaFederacao = municipioDeDescarga.UnidadeDaFederacao?.CodigoIbge;
               
                var retorno = conector.EncerraMDFe(mdfe.ChaveDeAcesso, mdfe.NumeroProtocoloAutorizacao, unidadeDaFederacao, codigoDoMunicipio, dataDoEncerramento.Value);

                if (retorno.infEvento.cStat == "135")
                {
                    viewServices.ShowInfo("Encerramento registrado!");

                    mdfe.SituacaoMDFe = "Encerrado";

                    RestClient.Post("VendasAPI/MDFes/RegistraEncerramento", itemSelecionado.IdMDFe.Value);
                }
                else
                {
                    var motivoDeRejeicao = $"{retorno.infEvento.cStat} - {retorno.infEvento.xMotivo}";

                    var evento = new AvisoDeRejeicaoDeEventoDeMDFeDTO
                    {
                        IdMDFe = mdfe.Id,
                        Evento = "ENCERRAMENTO",
                        Motivo = motivoDeRejeicao
                    };

                    RestClient.Post("VendasAPI/MDFes/RegistraRejeicaoDeEvento", evento);
                    viewServices.ShowError(motivoDeRejeicao);
                }

                itemSelecionado.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                itemSelecionado.Notify(nameof(itemSelecionado.SituacaoMDFe));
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
        /// Adds a driver to one authorized, not cancelled, not closed manifest. This method tests
        /// no permission flag. The connector returns raw XML, which is deserialized to read the
        /// event status. On "135" that XML is stored with the driver id; otherwise a rejected
        /// "ADIÇÃO DE CONDUTOR" event is recorded.
        /// </summary>
        public void AdicionaCondutor()
        {
            try
            {
                if (MDFesSelecionados == null || !MDFesSelecionados.Any()) throw new Exception("Nenhum MDFe selecionado!");

                if (MDFesSelecionados.Count > 1) throw new Exception("Para esta operação selecione apenas um MDFe!");

                viewServices.ShowWaitCursor();
                var itemSelecionado = MDFesSelecionados.First();
                var mdfe = RestClient.Get<MDFeDTO>("VendasAPI/MDFes", itemSelecionado.IdMDFe.Value);

                if (mdfe == null) throw new Exception("MDFe não encontrado!");

                // The cursor is reset here, so the later lookups and the driver dialog run with
                // the normal cursor.
                viewServices.ShowDefaultCursor();
                if (mdfe.IsCancelado) throw new Exception("Operação não permitida para MDFe cancelado!");

                if (mdfe.IsEncerrado) throw new Exception("O MDFe já foi encerrado!");

                if (!mdfe.IsAutorizado) throw new Exception("Operação não permitida para MDFe não autorizado!");

                var inscricao = Vendas.ConsultaInscricaoEstadual(Login.SessionId, mdfe.IdInscricaoEstadual);
                if (inscricao == null) throw new Exception("Inscrição estadual do emitente não encontrada!");

                var empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa);
                if (empresa == null) throw new Exception("Emitente não cadastrado!");

                if (empresa.NomeCertificadoNFe == null) throw new Exception("Emitente não possui um certificado digital vinculado!");
                var conector = new MDFeConector();
                conector.InicializaComponente(empresa, inscricao);

                var condutor = view.SelecionaCondutor();
                if (condutor == null) return;

                var respostaSEFAZ = conector.AdicionaCondutor(mdfe.ChaveDeAcesso, mdfe.NumeroProtocoloAutorizacao, condutor.Nome, condutor.Cpf);
                var retorno = RetEventoDeserializer.Deserialize(respostaSEFAZ);

                if (retorno.infEvento.cStat == "135")
                {
                    viewServices.ShowInfo("Adição de condutor realizada com sucesso!");

                    // The raw response from the connector, not the deserialized object, is what
                    // the server stores as the authorization XML.
                    var adicaoParaRegistrar = new AdicaoDeCondutorEmMDFeDTO
                    {
                        IdMDFe = mdfe.Id,
                        IdCondutor = condutor.Id,
                        XmlDaAutorizacao = respostaSEFAZ
                    };

                    RestClient.Post("VendasAPI/MDFes/RegistraAdicaoDeCondutor", adicaoParaRegistrar);
                }
                else
                {
                    var motivoDeRejeicao = $"{retorno.infEvento.cStat} - {retorno.infEvento.xMotivo}";

                    var evento = new AvisoDeRejeicaoDeEventoDeMDFeDTO
                    {
                        IdMDFe = mdfe.Id,
                        Evento = "ADIÇÃO DE CONDUTOR",
                        Motivo = motivoDeRejeicao
                    };

                    RestClient.Post("VendasAPI/MDFes/RegistraRejeicaoDeEvento", evento);
                    viewServices.ShowError(motivoDeRejeicao);
                }

                // The event does not change the manifest's situation. This line rewrites the row
                // with the situation just loaded from the server.
                itemSelecionado.MDFe.SituacaoMDFe = mdfe.SituacaoMDFe;
                itemSelecionado.Notify(nameof(itemSelecionado.SituacaoMDFe));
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
        /// Builds filtro from the saved JSON preference, or from defaults covering the last 7 days
        /// with any company and series. Null lists, texts and period in a saved filter are replaced
        /// with the same defaults. A saved period is reused as is, not moved to today.
        /// </summary>
        private void inicializaFiltro()
        {
            var preferenciaFiltro = Login.GetPreferencia("FiltroDeMDFes");

            if (preferenciaFiltro == null)
            {
                filtro = new FiltroDeMDFesDTO
                {
                    IdsEmpresas = new List<int>(),
                    IdsInscricoes = new List<int>(),

                    IsIncluirQualquerEmpresa = true,
                    IsIncluirQualquerInscricao = true,
                    NomesDasEmpresas = "(QUALQUER EMPRESA)",
                    Series = "(QUALQUER SÉRIE)",
                    Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today),
                };
            }
            else
            {
                filtro = JsonConvert.DeserializeObject<FiltroDeMDFesDTO>(preferenciaFiltro);

                filtro.IdsEmpresas = filtro.IdsEmpresas ?? new List<int>();
                filtro.IdsInscricoes = filtro.IdsInscricoes ?? new List<int>();

                // The company flag is set first because InscricoesEstaduais reads
                // IsIncluirQualquerEmpresa and IdsEmpresas. Both flags are recomputed against the
                // current cache, so a saved selection that now covers every company or inscription
                // counts as "any".
                filtro.IsIncluirQualquerEmpresa = !filtro.IdsEmpresas.Any() || filtro.IdsEmpresas.Count() == Empresas.Count;
                filtro.IsIncluirQualquerInscricao = !filtro.IdsInscricoes.Any() || filtro.IdsInscricoes.Count() == InscricoesEstaduais.Count;

                filtro.NomesDasEmpresas = filtro.NomesDasEmpresas ?? "(QUALQUER EMPRESA)";
                filtro.Series = filtro.Series ?? "(QUALQUER SÉRIE)";
                filtro.Periodo = filtro.Periodo ?? new BasicPeriodoDTO(DateTime.Today.AddDays(-7), DateTime.Today);
            }

            // This snapshot lets a CancelaFiltro before the first AplicaFiltro return to the
            // loaded state.
            cloneDoFiltro = filtro.Clona();
        }      

        /// <summary>
        /// Posts the live filter and denormalizes the result. Errors are shown, not rethrown. If
        /// the post fails, mdfes keeps the previous list; if Denormaliza fails, mdfes already holds
        /// the new one.
        /// </summary>
        private void recuperaMDFes()
        {
            try
            {
                mdfes = RestClient.Post<MDFesDTO>("VendasAPI/MDFes/Lista", filtro);
                mdfes.Denormaliza();
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        private void denormalizaMDFes() { }

        /// <summary>
        /// Rebuilds the grid from scratch, one row per summary entry. Each row shares its entry
        /// object with mdfes.
        /// </summary>
        private void carregaMDFes()
        {
            try
            {
                MDFes.ClearAll();

                foreach (var item in mdfes.MDFes)
                    MDFes.AddItem(new MDFeVM(item));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// Clears every error before checking both dates. This is needed because each date setter
        /// only rechecks its own property.
        /// </summary>
        private void validaFiltro()
        {
            errors.Clear();

            validaDataInicial();
            validaDataFinal();
        }

        /// <summary>
        /// A date at or below DateTime.MinValue reports "Data não informada" and stops there.
        /// Otherwise any date earlier than today minus 40 years is refused, and the message shows
        /// that limit as dd/MM/yyyy. No upper bound is checked.
        /// </summary>
        private void validaDataInicial()
        {
            var isDataInicialInformada = filtro.Periodo.DataInicial > DateTime.MinValue;
            var dataMinimaPermitida = DateTime.Today.AddYears(-40);

            if (!isDataInicialInformada)
            {
                AddError(nameof(DataInicial), "Data não informada");
                RaiseErrorsChanged(nameof(DataInicial));
                return;
            }

            if (filtro.Periodo.DataInicial < dataMinimaPermitida)
            {
                AddError(nameof(DataInicial), $"Data anterior a {dataMinimaPermitida:dd/MM/yyyy}");
                RaiseErrorsChanged(nameof(DataInicial));
            }
        }

        /// <summary>
        /// Applies the same two checks as validaDataInicial, then requires the final date not to
        /// fall before the initial one. When the initial date is not informed it is
        /// DateTime.MinValue, so this last comparison cannot fail.
        /// </summary>
        private void validaDataFinal()
        {
            var isDataFinalInformada = filtro.Periodo.DataFinal > DateTime.MinValue;
            var dataMinimaPermitida = DateTime.Today.AddYears(-40);

            if (!isDataFinalInformada)
            {
                AddError(nameof(DataFinal), "Data não informada");
                RaiseErrorsChanged(nameof(DataFinal));
                return;
            }

            if (filtro.Periodo.DataFinal < dataMinimaPermitida)
            {
                AddError(nameof(DataFinal), $"Data anterior a {dataMinimaPermitida:dd/MM/yyyy}");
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
        /// Copies summary fields from a full manifest onto a list entry. The company name comes
        /// from the cache and is null if the company is missing. The driver is the first condutor,
        /// and the plate is the first vehicle flagged as traction. The state abbreviations need
        /// origin and destination municipalities with their states.
        /// </summary>
        private void adapta(MDFeDTO mdfe, MDFesDTO.MDFe item)
        {
            item.DataDeEmissao = mdfe.DataDeEmissao;
            item.IdMDFe = mdfe.Id;
            item.IdEmpresa = mdfe.IdEmpresa;
            item.InfoEmpresa = new MDFesDTO.Empresa
            {
                Id = mdfe.IdEmpresa,
                Nome = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa)?.Nome
            };
            item.NomeDoPrimeiroCondutor = mdfe.Condutores.FirstOrDefault()?.Nome;
            item.NumeroDoManifesto = mdfe.NumeroDoManifesto;
            item.PlacaDoVeiculoDeTracao = mdfe.Veiculos.FirstOrDefault(v => v.IsVeiculoDeTracao)?.Placa;
            item.SerieDoManifesto = mdfe.SerieDoManifesto;
            item.SiglaDaUFFim = mdfe.MunicipioDeDestino.UnidadeDaFederacao.Sigla;
            item.SiglaDaUFInicio = mdfe.MunicipioDeOrigem.UnidadeDaFederacao.Sigla;
            item.SituacaoMDFe = mdfe.SituacaoMDFe;

            // The notes list is replaced rather than appended to, so repeated calls for the same
            // entry do not duplicate notes. CTes are not copied, so a CTe-only manifest shows
            // empty note columns and a total of 0.
            item.NotasFiscais = new List<MDFesDTO.NotaFiscal>();

            foreach (var nota in mdfe.NotasFiscais)
            {
                var notaFiscal = new MDFesDTO.NotaFiscal
                {
                    DescricaoDoProdutoPredominante = nota.DescricaoProdutoPredominante,
                    IdMDFe = nota.IdMDFe,
                    NomeDoMunicipioDeDescarga = nota.MunicipioDeDescarga.Nome,
                    Numero = nota.NumeroNotaFiscal,
                    Serie = nota.SerieNotaFiscal,
                    Quantidade = nota.Quantidade
                };

                item.NotasFiscais.Add(notaFiscal);
            }

        }

        /// <summary>
        /// The search text from the ISearchable contract. A changed value runs the collection's
        /// Search over the rows; an unchanged value returns before searching. The static
        /// string.Equals lets either value be null.
        /// </summary>
        public string TextToSearch
        {
            get { return textToSearch; }
            set
            {
                if (string.Equals(textToSearch, value)) return;

                textToSearch = value;
                notify(nameof(TextToSearch));

                try
                {
                    viewServices.ShowWaitCursor();
                    MDFes.Search(textToSearch);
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
        }


        /// <summary>
        /// Backing field for TextToSearch. It starts as null, so the first non-null text always
        /// triggers a search.
        /// </summary>
        private string textToSearch;

    }
}
