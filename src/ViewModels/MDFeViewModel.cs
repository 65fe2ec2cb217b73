/*
 * Backs the manifest editing screen around one MDFeDTO: each bound property reads from or writes
 * straight into the DTO, validates the new value and raises change notifications. Nested wrappers
 * present the DTO's notes, transport units, CTes, drivers and vehicles over the same DTO objects.
 * The note and unit wrappers keep this view model so they can reach the view or add vehicles.
 * Adding notes or CTes asks the view for a choice, fetches full records, merges them through the
 * builder and rebuilds the wrapper lists from the DTO. Salva runs every check before posting the
 * DTO and copying back the server's identity.
 */
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Service;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using WebserviceClients.Rest;
using static Constants.Constants;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// Every setter mutates the one mdfe object in place, and the nested wrappers hold the same DTO
    /// objects. A change made through any of them is therefore exactly what Salva posts.
    /// </summary>
    public class MDFeViewModel : VmBase
    {
        /// <summary>
        /// Wraps one fiscal note of the manifest. It keeps the parent view model to reach the view
        /// for municipality selection and to hand it to each unit wrapper it creates.
        /// </summary>
        public class NotaFiscalVM : VmBase
        {
            private readonly MDFeViewModel viewModel;

            public MDFeDTO.NotaFiscal NotaFiscal { get; }
            /// <summary>
            /// Joins number and series with a slash, e.g. number 123 and series 1 give "123/1".
            /// </summary>
            public string NumeroESerieNotaFiscal => NotaFiscal.NumeroNotaFiscal + "/" + NotaFiscal.SerieNotaFiscal;
            public DateTime DataDeEmissao => NotaFiscal.DataDeEmissao;
            /// <summary>
            /// Reads the unloading municipality and its state without null checks, so both objects
            /// must already exist on the DTO.
            /// </summary>
            public string NomeDoMunicipioDescarga => NotaFiscal.MunicipioDeDescarga.Nome + " - " + NotaFiscal.MunicipioDeDescarga.UnidadeDaFederacao.Sigla;
            public decimal Quantidade
            {
                get => NotaFiscal.Quantidade;
                // Also writes the value to QuantidadeProdutoPredominante, which is the figure
                // atualizaProdutoPredominante sums per product. An unchanged value returns before
                // any write or notification.
                set
                {
                    if (decimal.Equals(Quantidade, value))
                        return;
                    NotaFiscal.Quantidade = value;
                    NotaFiscal.QuantidadeProdutoPredominante = value;
                    notify(nameof(Quantidade));
                }
            }

            public ExtendedObservableCollection<UnidadeDeTransporteVM> UnidadesDeTransporte { get; } = new ExtendedObservableCollection<UnidadeDeTransporteVM>();

            /// <summary>
            /// Builds one unit wrapper per DTO unit over the same DTO objects, so edits made
            /// through the wrappers land in the note itself.
            /// </summary>
            public NotaFiscalVM(MDFeViewModel viewModel, MDFeDTO.NotaFiscal notaFiscal)
            {
                this.viewModel = viewModel;
                NotaFiscal = notaFiscal;
                foreach (var unidade in notaFiscal.UnidadesDeTransporte)
                    UnidadesDeTransporte.AddItem(new UnidadeDeTransporteVM(viewModel, unidade));
            }

            /// <summary>
            /// Asks the view for a municipality and, when one is picked, overwrites the fields of
            /// the existing MunicipioDeDescarga object in place instead of replacing it. A
            /// cancelled selection (null) changes nothing. Any exception is discarded without a
            /// message, unlike the parent's origin selection, which shows errors.
            /// </summary>
            public void SelecionaMunicipioDeDescarga()
            {
                try
                {
                    var municipio = viewModel.view.SelecionaMunicipio();
                    if (municipio is null)
                        return;
                    NotaFiscal.MunicipioDeDescarga.Id = municipio.Id;
                    NotaFiscal.MunicipioDeDescarga.Nome = municipio.Nome;
                    NotaFiscal.MunicipioDeDescarga.CodigoIbge = municipio.CodigoIBGE;
                    NotaFiscal.MunicipioDeDescarga.UnidadeDaFederacao.CodigoIbge = municipio.CodigoIBGE;
                    NotaFiscal.MunicipioDeDescarga.UnidadeDaFederacao.Id = municipio.IdEstado;
                    NotaFiscal.MunicipioDeDescarga.UnidadeDaFederacao.Sigla = municipio.SiglaDoEstado;
                    // Besides the note's own display name, the parent's route visibility and
                    // destination state are raised too, since they are derived from the manifest's
                    // state data.
                    notify(nameof(NomeDoMunicipioDescarga));
                    viewModel.notify(nameof(viewModel.VisibilidadeSiglasDasUfsDoPercurso));
                    viewModel.notify(nameof(viewModel.SiglaDaUfDeDestino));
                    viewModel.notify(viewModel.VisibilidadeSiglasDasUfsDoPercurso);
                }
                catch {}
            }
        }
        /// <summary>
        /// Wraps one transport unit of a note. Its errors are kept per property through VmBase, and
        /// the parent reads each unit's HasErrors when validating the form.
        /// </summary>
        public class UnidadeDeTransporteVM : VmBase
        {
            private readonly MDFeViewModel viewModel;

            public MDFeDTO.UnidadeDeTransporte Unidade { get; }

            public string IdentificacaoDaUnidade
            {
                get => Unidade.IdentificacaoDaUnidade;
                set
                {
                    // The raw input is compared with the stored value, which holds the formatted
                    // plate. Input that matches the stored text is ignored, while a differently
                    // written version of the same plate goes through formatting and validation
                    // again.
                    if (string.Equals(IdentificacaoDaUnidade, value, StringComparison.Ordinal))
                        return;
                    // Formatting happens before validation, so the validator and the cache lookup
                    // both see the formatted plate.
                    Unidade.IdentificacaoDaUnidade = FormatadorDePlacaDeVeiculo.Format(value);
                    ValidaIdentificacao();
                    // Only a plate that passed validation is looked up among cached vehicles. On a
                    // match, the unit type follows the vehicle's traction flag and the vehicle is
                    // offered to the manifest through AdicionaVeiculo, which ignores plates
                    // already present. An unknown plate leaves the type and the vehicle list
                    // untouched.
                    if (!ContainErrors(nameof(IdentificacaoDaUnidade)))
                    {
                        var veiculo = CacheLocal.Veiculos.FirstOrDefault(v => v.Placa == Unidade.IdentificacaoDaUnidade);
                        if (veiculo != null)
                        {
                            Unidade.TipoDeUnidade = veiculo.IsVeiculoDeTracao ? TipoDeUnidadeDeTransporteVO.RodoviarioTracao.Codigo : TipoDeUnidadeDeTransporteVO.RodoviarioReboque.Codigo;
                            notify(nameof(TipoDeUnidade));
                            notify(nameof(DescricaoDoTipoDeUnidade));
                            viewModel.AdicionaVeiculo(veiculo);
                        }
                    }
                    notify(nameof(IdentificacaoDaUnidade));
                }
            }

            /// <summary>
            /// Validated on every change, so clearing the type back to 0 shows the required-field
            /// error at once.
            /// </summary>
            public int TipoDeUnidade
            {
                get => Unidade.TipoDeUnidade;
                set
                {
                    if (TipoDeUnidade == value)
                        return;
                    Unidade.TipoDeUnidade = value;
                    ValidaTipoDeUnidade();
                    notify(nameof(TipoDeUnidade));
                }
            }

            /// <summary>
            /// Null when the code matches no known type, e.g. a new unit whose type is still 0.
            /// </summary>
            public string DescricaoDoTipoDeUnidade => TipoDeUnidadeDeTransporteVO.Tipo(Unidade.TipoDeUnidade)?.Descricao;

            public UnidadeDeTransporteVM(MDFeViewModel viewModel, MDFeDTO.UnidadeDeTransporte unidade)
            {
                this.viewModel = viewModel;
                Unidade = unidade;
            }

            /// <summary>
            /// Errors for the property are removed first, so each call reflects only the current
            /// value. A type of 0 means none was chosen.
            /// </summary>
            public void ValidaTipoDeUnidade()
            {
                RemoveErrors(nameof(TipoDeUnidade));
                if (Unidade.TipoDeUnidade == 0)
                {
                    AddError(nameof(TipoDeUnidade), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(TipoDeUnidade));
                }
            }

            /// <summary>
            /// Relies on the plate validator throwing: its message becomes the property's error,
            /// and a normal return leaves the property without errors. The second argument is
            /// passed as true.
            /// </summary>
            public void ValidaIdentificacao()
            {
                RemoveErrors(nameof(IdentificacaoDaUnidade));
                try
                {
                    ValidadorDePlacaDeVeiculo.Valida(Unidade.IdentificacaoDaUnidade, true);
                }
                catch (Exception ex)
                {
                    AddError(nameof(IdentificacaoDaUnidade), ex.Message);
                    RaiseErrorsChanged(nameof(IdentificacaoDaUnidade));
                }
            }
        }

        /// <summary>
        /// Read-only wrapper for displaying a CTe of the manifest. ExcluiCTe removes the entry
        /// through the wrapped DTO object.
        /// </summary>
        public class CTeVM : VmBase
        {
            public MDFeDTO.CTe CTe { get; }

            public string Numero => CTe.Numero;
            public DateTime DataDeEmissao => CTe.DataDeEmissao;
            public string ChaveDeAcesso => CTe.ChaveDeAcesso;

            public CTeVM(MDFeDTO.CTe cte)
            {
                CTe = cte;
            }
        }

        /// <summary>
        /// Display wrapper over a registered driver. The CPF is formatted again on every read.
        /// </summary>
        public class CondutorVM : VmBase
        {
            public CondutorDTO Condutor;

            public int Id => Condutor.Id;
            public string Cpf => Condutor.Cpf.FormataCnpjCpf();
            public string Nome => Condutor.Nome;
            public CondutorVM(CondutorDTO condutor)
            {
                Condutor = condutor;
            }
        }

        /// <summary>
        /// Describes a registered vehicle as plate and state joined by a slash, followed by " - "
        /// and the owner's name.
        /// </summary>
        public class VeiculoVM : VmBase
        {
            public VeiculoDTO Veiculo;

            public int Id => Veiculo.Id;
            public string Descricao => $"{Veiculo.Placa}/{Veiculo.SiglaDaUF} - {Veiculo.NomeDoProprietario}";

            public VeiculoVM(VeiculoDTO veiculo)
            {
                Veiculo = veiculo;
            }
        }

        /// <summary>
        /// Wraps a vehicle entry of the manifest. The type text comes from the traction flag alone,
        /// so any vehicle not marked as traction shows as a trailer.
        /// </summary>
        public class VeiculoDoMDFeVM : VmBase
        {
            public MDFeDTO.Veiculo Veiculo { get; }

            public int IdVeiculo
            {
                get => Veiculo.IdVeiculo;
                set
                {
                    if (IdVeiculo == value)
                        return;
                    Veiculo.IdVeiculo = value;
                    notify(nameof(IdVeiculo));
                }
            }

            public string TipoDeVeiculo => Veiculo.IsVeiculoDeTracao ? "Tração" : "Reboque";
            public string Placa => Veiculo.Placa;
            public string SiglaDaUF => Veiculo.SiglaDaUF;
            public string NomeDoProprietario => Veiculo.NomeDoProprietario;

            public VeiculoDoMDFeVM(MDFeDTO.Veiculo veiculo)
            {
                Veiculo = veiculo;
            }
        }

        /// <summary>
        /// Wraps a driver entry of the manifest and formats the stored CPF for display on each
        /// read.
        /// </summary>
        public class CondutorDoMDFeVM : VmBase
        {
            public MDFeDTO.Condutor Condutor { get; }

            public int IdCondutor
            {
                get => Condutor.IdCondutor;
                set
                {
                    if (IdCondutor == value)
                        return;
                    Condutor.IdCondutor = value;
                    notify(nameof(IdCondutor));
                }
            }

            public string NomeDoCondutor => Condutor.Nome;
            public string CpfDoCondutor => Condutor.Cpf.FormataCnpjCpf();

            public CondutorDoMDFeVM(MDFeDTO.Condutor condutor)
            {
                Condutor = condutor;
            }
        }

        /// <summary>
        /// Supplies every selection dialog. The methods below treat a null answer as a cancelled
        /// choice.
        /// </summary>
        private readonly IMDFeView view;
        /// <summary>
        /// The single DTO edited by this screen. Setters, builder calls and Salva all act on this
        /// object.
        /// </summary>
        private readonly MDFeDTO mdfe;
        /// <summary>
        /// Shows and resets the wait cursor and displays exception messages for the command
        /// methods.
        /// </summary>
        private readonly IViewServices viewServices = new ViewServices();
        /// <summary>
        /// Backing fields for the lazily loaded Empresa and InscricaoEstadual properties.
        /// </summary>
        private EmpresaDTO empresa;
        private InscricaoEstadualDTO inscricaoEstadual;

        /// <summary>
        /// A positive Id means the manifest already exists on the server. New manifests carry 0 or
        /// less.
        /// </summary>
        public bool IsAlteracao => mdfe.Id > 0;
        public bool IsAlteracaoPermitida => Facilities.classes.Login.PodeAcessar(Constants.PermissoesDeAcesso.AlteraMDFe);
        /// <summary>
        /// Save is hidden when an existing manifest is opened without the change permission, and
        /// for any manifest already authorised, closed or cancelled; otherwise it is shown.
        /// Visibility is returned as the strings "Visible" and "Collapsed".
        /// </summary>
        public string VisibilidadeBotaoSalvar
        {
            get
            {
                if (IsAlteracao && !IsAlteracaoPermitida)
                    return "Collapsed";
                if (mdfe.IsAutorizado || mdfe.IsEncerrado || mdfe.IsCancelado)
                    return "Collapsed";
                return "Visible";
            }
        }
        /// <summary>
        /// Follows exactly the same rules as the save button.
        /// </summary>
        public string VisibilidadeBotaoCancelar
        {
            get
            {
                if (IsAlteracao && !IsAlteracaoPermitida)
                    return "Collapsed";
                if (mdfe.IsAutorizado || mdfe.IsEncerrado || mdfe.IsCancelado)
                    return "Collapsed";
                return "Visible";
            }
        }
        /// <summary>
        /// Close takes the place of save, so exactly one of the two is visible at any time.
        /// </summary>
        public string VisibilidadeBotaoFechar => VisibilidadeBotaoSalvar == "Visible" ? "Collapsed" : "Visible";
        public string VisibilidadeSituacao => mdfe.SituacaoMDFe is null ? "Collapsed" : "Visible";
        public string VisibilidadeDataDeEmissao => mdfe.IsAutorizado || mdfe.IsCancelado ? "Visible" : "Collapsed";
        public string VisibilidadeChaveDeAcesso => mdfe.ChaveDeAcesso is null ? "Collapsed" : "Visible";
        /// <summary>
        /// Hidden when either end is blank or when both ends are in the same state. For example,
        /// origin SP and destination SP stay hidden, while SP to MG shows the field.
        /// </summary>
        public string VisibilidadeSiglasDasUfsDoPercurso
        {
            get
            {
                if (string.IsNullOrWhiteSpace(mdfe.SiglaDaUfDeOrigem))
                    return "Collapsed";
                if (string.IsNullOrWhiteSpace(mdfe.SiglaDaUfDeDestino))
                    return "Collapsed";
                return mdfe.SiglaDaUfDeDestino == mdfe.SiglaDaUfDeOrigem ? "Collapsed" : "Visible";
            }
        }
        /// <summary>
        /// Shown for own trips with an outsourced carrier and for third-party cargo. These are the
        /// same two cases that make the carrier type required in validaTipoDoTransportador.
        /// </summary>
        public string VisibilidadeTipoDoTransportador => mdfe.IsCargaDeTerceiros || mdfe.IsTransportadorTerceirizado ? "Visible" : "Collapsed";
        public string VisibilidadeSeguro => mdfe.InfoSeguro is null ? "Collapsed" : "Visible";
        /// <summary>
        /// A null text counts as 0 characters, and the counter is then hidden by the visibility
        /// property below.
        /// </summary>
        public int NumeroDeCaracteresInfoAdicionaisFisco => mdfe.InfoAdicionaisFisco?.Length ?? 0;
        public int NumeroDeCaracteresInfoComplementaresContribuinte => mdfe.InfoComplementaresContribuinte?.Length ?? 0;
        public string VisibilidadeNumeroDeCaracteresInfoAdicionaisFisco => NumeroDeCaracteresInfoAdicionaisFisco == 0 ? "Collapsed" : "Visible";
        public string VisibilidadeNumeroDeCaracteresInfoComplementaresContribuinte => NumeroDeCaracteresInfoComplementaresContribuinte == 0 ? "Collapsed" : "Visible";

        /// <summary>
        /// Own-cargo manifests list fiscal notes, and every other emitter type lists CTes. This
        /// matches the presence checks run at save.
        /// </summary>
        public string VisibilidadeNotasFiscais => mdfe.TipoDoEmitente == TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo ? "Visible" : "Collapsed";
        public string VisibilidadeCTes => mdfe.TipoDoEmitente != TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo ? "Visible" : "Collapsed";
        /// <summary>
        /// When the state registration numbers manifests automatically, the number cannot be typed
        /// and is not validated. With no active registration the field stays editable.
        /// </summary>
        public bool IsNumeroDoManifestoReadOnly => InscricaoEstadual?.IsNumeracaoAutomaticaMDFe ?? false;
        public string BackgroudNumeroDoManifesto => IsNumeroDoManifestoReadOnly ? "WhiteSmoke" : "White";
        public List<string> OpcoesDeTransportadorTerceirizado => SimNao.Opcoes;
        public List<string> OpcoesDePossuiSeguro => SimNao.Opcoes;
        /// <summary>
        /// Returns a new list on every read, leaving out entries whose Id is 1 or lower and sorting
        /// the rest by abbreviation.
        /// </summary>
        public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao => CacheLocal.UnidadesDaFederacao
                                                                                .Where(u => u.Id > 1)
                                                                                .OrderBy(u => u.Sigla)
                                                                                .ToList();
        /// <summary>
        /// These option collections are rebuilt on each read, so a binding receives a new instance
        /// every time.
        /// </summary>
        public ExtendedObservableCollection<TipoDeTransportadorVO> TiposDeTransportadores => new ExtendedObservableCollection<TipoDeTransportadorVO>(TipoDeTransportadorVO.Tipos());
        public ExtendedObservableCollection<TipoDeUnidadeDeTransporteVO> TiposUnidadesDeTransporte => new ExtendedObservableCollection<TipoDeUnidadeDeTransporteVO>(TipoDeUnidadeDeTransporteVO.Tipos);
        /// <summary>
        /// Filled from the DTO by the carrega methods. Every add or remove must change both this
        /// collection and the matching DTO list so the two stay in step.
        /// </summary>
        public ExtendedObservableCollection<NotaFiscalVM> NotasFiscais { get; } = new ExtendedObservableCollection<NotaFiscalVM>();
        public ExtendedObservableCollection<TipoDeCargaVO> TiposDeCargas => new ExtendedObservableCollection<TipoDeCargaVO>(TipoDeCargaVO.Tipos);
        public ExtendedObservableCollection<CTeVM> CTes { get; } = new ExtendedObservableCollection<CTeVM>();
        public ExtendedObservableCollection<VeiculoDoMDFeVM> VeiculosDoMDFe { get; } = new ExtendedObservableCollection<VeiculoDoMDFeVM>();
        public ExtendedObservableCollection<CondutorDoMDFeVM> CondutoresDoMDFe { get; } = new ExtendedObservableCollection<CondutorDoMDFeVM>();
        public ExtendedObservableCollection<TipoDeResponsavelSeguroVO> TiposDeResponsaveisSeguro => new ExtendedObservableCollection<TipoDeResponsavelSeguroVO>(TipoDeResponsavelSeguroVO.Tipos());
        public int Id => mdfe.Id;
        public string Situacao => mdfe.SituacaoMDFe;
        /// <summary>
        /// The DTO keeps the number as text. The getter converts it to int, and the setter writes
        /// it back as a string, or null when cleared.
        /// </summary>
        public int? NumeroDoManifesto
        {
            get => mdfe.NumeroDoManifesto?.ToInt();
            set
            {
                if (NumeroDoManifesto == value)
                    return;
                mdfe.NumeroDoManifesto = value?.ToString();
                validaNumeroDoManifesto();
                notify(nameof(NumeroDoManifesto));
            }
        }
        public string SerieDoManifesto => mdfe.SerieDoManifesto;
        /// <summary>
        /// DateTime.MinValue marks a manifest with no emission date and shows as empty text.
        /// Otherwise the date is shown as day/month/year.
        /// </summary>
        public string DataDeEmissao => mdfe.DataDeEmissao != DateTime.MinValue ? mdfe.DataDeEmissao.ToString("dd/MM/yyyy") : string.Empty;
        public string Ambiente => mdfe.Ambiente;
        /// <summary>
        /// Both values read the lazily loaded Empresa, so the first read triggers the company cache
        /// lookup.
        /// </summary>
        public string CnpjCpfDoEmitente => Empresa.CnpjCpf;
        public string NomeDoEmitente => Empresa.Nome;
        public string NumeroDaInscricaoEstadualDoEmitente => InscricaoEstadual?.Numero;
        public string ChaveDeAcesso => mdfe.ChaveDeAcesso;
        /// <summary>
        /// The state is read null-safely, so a municipality without a state shows its name followed
        /// by " - ".
        /// </summary>
        public string NomeDoMunicipioDeOrigem => mdfe.MunicipioDeOrigem.Nome + " - " + mdfe.MunicipioDeOrigem.UnidadeDaFederacao?.Sigla;
        public string SiglaDaUfDeDestino => mdfe.SiglaDaUfDeDestino;
        public string SiglasDasUFsDoPercurso
        {
            get => mdfe.SiglasDasUFsDoPercurso;
            set
            {
                if (string.Equals(SiglasDasUFsDoPercurso, value, StringComparison.Ordinal))
                    return;
                mdfe.SiglasDasUFsDoPercurso = value;
                notify(nameof(SiglasDasUFsDoPercurso));
            }
        }
        /// <summary>
        /// Exposed as the "Sim"/"Não" option strings. Any value other than "Sim" counts as no.
        /// </summary>
        public string IsTransportadorTerceirizado
        {
            get => mdfe.IsTransportadorTerceirizado ? "Sim" : "Não";
            set
            {
                mdfe.IsTransportadorTerceirizado = value == "Sim";
                // Turning the option on preselects the Tac2 carrier type and copies the company's
                // document as the contractor's: into the CPF field for a natural person, or the
                // CNPJ field for a legal entity. Turning it off resets the type to 0 and clears
                // both documents.
                mdfe.TipoDoTransportador = mdfe.IsTransportadorTerceirizado ? TipoDeTransportadorVO.Tac2.Codigo : 0;
                mdfe.CpfContratante = mdfe.IsTransportadorTerceirizado && Empresa.IsFisica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                mdfe.CnpjContratante = mdfe.IsTransportadorTerceirizado && Empresa.IsJuridica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                notify(nameof(TipoDoTransportador));
                notify(nameof(VisibilidadeTipoDoTransportador));
                validaTipoDoTransportador();
                notify(nameof(IsTransportadorTerceirizado));
            }
        }
        public int TipoDoTransportador
        {
            get => mdfe.TipoDoTransportador;
            set
            {
                if (TipoDoTransportador == value)
                    return;
                mdfe.TipoDoTransportador = value;
                validaTipoDoTransportador();
                notify(nameof(TipoDoTransportador));
            }
        }
        /// <summary>
        /// Validates the new text, then ties the CIOT responsible to the company. A blank CIOT
        /// clears both responsible documents. A filled one copies the company's unformatted
        /// document into the CPF or CNPJ field, by person type.
        /// </summary>
        public string Ciot
        {
            get => mdfe.Ciot;
            set
            {
                if (string.Equals(Ciot, value, StringComparison.Ordinal))
                    return;
                mdfe.Ciot = value;
                validaCiot();
                if (string.IsNullOrWhiteSpace(mdfe.Ciot))
                {
                    mdfe.CpfResponsavelCiot = null;
                    mdfe.CnpjResponsavelCiot = null;
                }
                else
                {
                    mdfe.CpfResponsavelCiot = Empresa.IsFisica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                    mdfe.CnpjResponsavelCiot = Empresa.IsJuridica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                }
                notify(nameof(Ciot));
            }
        }
        public int TipoDeCarga
        {
            get => mdfe.InfoProdutoPredominante?.TipoDeCarga ?? 0;
            set
            {
                if (TipoDeCarga == value)
                    return;
                // The write sits inside try/finally. If InfoProdutoPredominante is null, the
                // NullReferenceException still reaches the caller, but only after validation and
                // notification in the finally block have run. The product setters below follow the
                // same pattern.
                try
                {
                    mdfe.InfoProdutoPredominante.TipoDeCarga = value;
                }
                finally
                {
                    validaTipoDeCarga();
                    notify(nameof(TipoDeCarga));
                }
            }
        }
        public string DescricaoDoProdutoPredominante
        {
            get => mdfe.InfoProdutoPredominante?.Descricao;
            set
            {
                if (string.Equals(DescricaoDoProdutoPredominante, value, StringComparison.Ordinal))
                    return;
                try
                {
                    // Blank input is stored as null and other text is trimmed, so leading or
                    // trailing spaces never reach the DTO.
                    mdfe.InfoProdutoPredominante.Descricao = string.IsNullOrEmpty(value) ? null : value.Trim();
                }
                finally
                {
                    validaDescricaoDoProdutoPredominante();
                    notify(nameof(DescricaoDoProdutoPredominante));
                }
            }
        }
        public string GtinDoProdutoPredominante
        {
            get => mdfe.InfoProdutoPredominante?.Gtin;
            set
            {
                if (string.Equals(GtinDoProdutoPredominante, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoProdutoPredominante.Gtin = value;
                }
                finally
                {
                    validaGtinDoProdutoPredominante();
                    notify(nameof(GtinDoProdutoPredominante));
                }
            }
        }
        public string NcmDoProdutoPredominante
        {
            get => mdfe.InfoProdutoPredominante?.Ncm;
            set
            {
                if (string.Equals(NcmDoProdutoPredominante, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoProdutoPredominante.Ncm = value;
                }
                finally
                {
                    validaNcmDoProdutoPredominante();
                    notify(nameof(NcmDoProdutoPredominante));
                }
            }
        }
        /// <summary>
        /// Shown formatted but stored unformatted. The setter compares the input with the formatted
        /// value, so retyping the same formatted CEP is ignored.
        /// </summary>
        public string CepCarregamento
        {
            get => FormatadorDeCep.Formata(mdfe.InfoProdutoPredominante?.CepCarregamento);
            set
            {
                if (string.Equals(CepCarregamento, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoProdutoPredominante.CepCarregamento = FormatadorDeCep.Desformata(value);
                }
                finally
                {
                    validaCepCarregamento();
                    notify(nameof(CepCarregamento));
                }
            }
        }
        public string CepDescarregamento
        {
            get => FormatadorDeCep.Formata(mdfe.InfoProdutoPredominante?.CepDescarregamento);
            set
            {
                if (string.Equals(CepDescarregamento, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoProdutoPredominante.CepDescarregamento = FormatadorDeCep.Desformata(value);
                }
                finally
                {
                    validaCepDescarregamento();
                    notify(nameof(CepDescarregamento));
                }
            }
        }
        public string IsPossuiSeguro
        {
            get => mdfe.InfoSeguro != null ? "Sim" : "Não";
            set
            {
                // Only the exact text "Não" removes the insurance. Any other value builds a new
                // block: the company is the responsible party, its document goes into CNPJ or CPF
                // by person type, and the insurer starts empty.
                MDFeDTO.Seguro criaInfoSeguro(string isPossuiSeguro)
                {
                    if (isPossuiSeguro == "Não")
                        return null;
                    return new MDFeDTO.Seguro
                    {
                        InfoResponsavel = new MDFeDTO.ResponsavelSeguro
                        {
                            TipoDeResponsavel = TipoDeResponsavelSeguroVO.Emitente1.Codigo,
                            Cnpj = Empresa.IsJuridica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null,
                            Cpf = Empresa.IsFisica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null
                        },
                        InfoSeguradora = new MDFeDTO.Seguradora()
                    };
                }

                if (string.Equals(IsPossuiSeguro, value, StringComparison.Ordinal))
                    return;
                // The whole insurance object is replaced, so every property that reads from it is
                // raised again, including the insurance section's visibility.
                mdfe.InfoSeguro = criaInfoSeguro(value);
                notify(nameof(VisibilidadeSeguro));
                notify(nameof(TipoDeResponsavelSeguro));
                notify(nameof(CnpjCpfResponsavelSeguro));
                notify(nameof(NomeDaSeguradora));
                notify(nameof(CnpjSeguradora));
                notify(nameof(NumeroDaApolice));
                notify(nameof(AverbacoesDoSeguro));
                notify(nameof(IsPossuiSeguro));
            }
        }
        public int? TipoDeResponsavelSeguro
        {
            get => mdfe.InfoSeguro?.InfoResponsavel?.TipoDeResponsavel;
            set
            {
                if (TipoDeResponsavelSeguro == value)
                    return;
                try
                {
                    // A null selection is stored as 0, which validaTipoDeResponsavelSeguro reports
                    // as an incorrect type. For the issuer, the documents come from the company.
                    // For the contracting party, they come from the contractor fields set when
                    // outsourcing was turned on. Any other code keeps the documents already there.
                    mdfe.InfoSeguro.InfoResponsavel.TipoDeResponsavel = value.GetValueOrDefault();
                    if (mdfe.InfoSeguro.InfoResponsavel.TipoDeResponsavel == TipoDeResponsavelSeguroVO.Emitente1.Codigo)
                    {
                        mdfe.InfoSeguro.InfoResponsavel.Cnpj = Empresa.IsJuridica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                        mdfe.InfoSeguro.InfoResponsavel.Cpf = Empresa.IsFisica ? Empresa.CnpjCpf.DesformataCnpjCpf() : null;
                    }
                    else if (mdfe.InfoSeguro.InfoResponsavel.TipoDeResponsavel == TipoDeResponsavelSeguroVO.Contratante2.Codigo)
                    {
                        mdfe.InfoSeguro.InfoResponsavel.Cnpj = mdfe.IsContratantePessoaJuridica ? mdfe.CnpjContratante : null;
                        mdfe.InfoSeguro.InfoResponsavel.Cpf = mdfe.IsContratantePessoaFisica ? mdfe.CpfContratante : null;
                    }
                    notify(nameof(CnpjCpfResponsavelSeguro));
                    validaTipoDeResponsavelSeguro();
                }
                catch {}
                // Exceptions above, such as a missing insurance block, are discarded, and the type
                // is still raised so the view rereads the stored value.
                notify(nameof(TipoDeResponsavelSeguro));
            }
        }
        public string CnpjCpfResponsavelSeguro
        {
            // CNPJ takes priority over CPF when both are filled. With neither, or with no
            // insurance, the result is null.
            get
            {
                if (mdfe.InfoSeguro?.InfoResponsavel?.Cnpj != null)
                    return mdfe.InfoSeguro.InfoResponsavel.Cnpj.FormataCnpjCpf();
                if (mdfe.InfoSeguro?.InfoResponsavel?.Cpf != null)
                    return mdfe.InfoSeguro.InfoResponsavel.Cpf.FormataCnpjCpf();
                return null;
            }
            set
            {
                if (string.Equals(CnpjCpfResponsavelSeguro, value, StringComparison.Ordinal))
                    return;
                try
                {
                    // The length of the unformatted number picks the field. Eleven characters or
                    // fewer are stored as CPF and clear the CNPJ, as with an 11-digit input.
                    // Twelve or more, such as a 14-digit input, are stored as CNPJ and clear the
                    // CPF.
                    var n = value.DesformataCnpjCpf();
                    if (n.Length <= 11)
                    {
                        mdfe.InfoSeguro.InfoResponsavel.Cpf = n;
                        mdfe.InfoSeguro.InfoResponsavel.Cnpj = null;
                    }
                    else
                    {
                        mdfe.InfoSeguro.InfoResponsavel.Cnpj = n;
                        mdfe.InfoSeguro.InfoResponsavel.Cpf = null;
                    }
                    validaCnpjCpfResponsavelSeguro();
                }
                catch {}
                notify(nameof(CnpjCpfResponsavelSeguro));
            }
        }
        public string NomeDaSeguradora
        {
            get => mdfe.InfoSeguro?.InfoSeguradora?.Nome;
            set
            {
                if (string.Equals(NomeDaSeguradora, value, StringComparison.Ordinal))
                    return;
                // When the insurance block is missing, the write throws and the exception is
                // discarded, so the value stays unchanged. The notification still reaches the
                // view. The other insurance setters behave the same way.
                try
                {
                    mdfe.InfoSeguro.InfoSeguradora.Nome = string.IsNullOrEmpty(value) ? null : value.Trim();
                    validaNomeDaSeguradora();
                }
                catch {}
                notify(nameof(NomeDaSeguradora));
            }
        }
        public string CnpjSeguradora
        {
            get => mdfe.InfoSeguro?.InfoSeguradora?.Cnpj?.FormataCnpjCpf();
            set
            {
                if (string.Equals(CnpjSeguradora, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoSeguro.InfoSeguradora.Cnpj = value.DesformataCnpjCpf();
                    validaCnpjSeguradora();
                }
                catch {}
                notify(nameof(CnpjSeguradora));
            }
        }
        public string NumeroDaApolice
        {
            get => mdfe.InfoSeguro?.NumeroDaApolice;
            set
            {
                if (string.Equals(NumeroDaApolice, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoSeguro.NumeroDaApolice = value;
                    validaNumeroDaApolice();
                }
                catch {}
                notify(nameof(NumeroDaApolice));
            }
        }
        public string AverbacoesDoSeguro
        {
            get => mdfe.InfoSeguro?.Averbacoes;
            set
            {
                if (string.Equals(AverbacoesDoSeguro, value, StringComparison.Ordinal))
                    return;
                try
                {
                    mdfe.InfoSeguro.Averbacoes = value;
                    validaAverbacoesDoSeguro();
                }
                catch {}
                notify(nameof(AverbacoesDoSeguro));
            }
        }
        public string InfoAdicionaisFisco
        {
            get => mdfe.InfoAdicionaisFisco;
            set
            {
                // The character counters are raised before validation and the text itself last.
                // Blank input is stored as null, which the counter shows as 0.
                if (string.Equals(InfoAdicionaisFisco, value, StringComparison.Ordinal))
                    return;
                mdfe.InfoAdicionaisFisco = string.IsNullOrEmpty(value) ? null : value.Trim();
                notify(nameof(NumeroDeCaracteresInfoAdicionaisFisco));
                notify(nameof(VisibilidadeNumeroDeCaracteresInfoAdicionaisFisco));
                validaInfoAdicionaisFisco();
                notify(nameof(InfoAdicionaisFisco));
            }
        }
        public string InfoComplementaresContribuinte
        {
            get => mdfe.InfoComplementaresContribuinte;
            set
            {
                if (string.Equals(InfoComplementaresContribuinte, value, StringComparison.Ordinal))
                    return;
                mdfe.InfoComplementaresContribuinte = string.IsNullOrEmpty(value) ? null : value.Trim();
                notify(nameof(NumeroDeCaracteresInfoComplementaresContribuinte));
                notify(nameof(VisibilidadeNumeroDeCaracteresInfoComplementaresContribuinte));
                validaInfoComplementaresContribuinte();
                notify(nameof(InfoComplementaresContribuinte));
            }
        }
        /// <summary>
        /// Loaded from the company cache on first read and then kept in the field for the life of
        /// the view model.
        /// </summary>
        public EmpresaDTO Empresa => empresa ?? (empresa = Cache.EmpresaCache.Consulta(mdfe.IdEmpresa));
        /// <summary>
        /// Only an active registration with the manifest's registration Id is accepted. A null
        /// result is not remembered, so the search repeats on each read until a match exists.
        /// </summary>
        public InscricaoEstadualDTO InscricaoEstadual => inscricaoEstadual ?? (inscricaoEstadual = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == mdfe.IdInscricaoEstadual && i.Ativa));
        /// <summary>
        /// Builds all four wrapper lists from the DTO, so the view starts with whatever the
        /// manifest already holds.
        /// </summary>
        public MDFeViewModel(IMDFeView view, MDFeDTO mdfe)
        {
            this.view = view;
            this.mdfe = mdfe;
            carregaNotasFiscaisDoMdfe();
            carregaCTesDoMdfe();
            carregaCondutoresDoMdfe();
            carregaVeiculosDoMdfe();
        }
        /// <summary>
        /// Offers notes issued from one month before the manifest's emission date up to that date,
        /// dropping any already tied to a manifest. The wait cursor is reset before the selection
        /// dialog and set again for the second request. The finally block resets it on every path,
        /// including a cancelled selection.
        /// </summary>
        public void AdicionaNotasFiscais()
        {
            try
            {
                viewServices.ShowWaitCursor();
                var info = WebserviceClients.Services.Vendas.ListaNotasFiscaisDaInscricaoEPeriodo(Facilities.classes.Login.SessionId, mdfe.IdInscricaoEstadual, new PeriodoDTO(mdfe.DataDeEmissao.AddMonths(-1), mdfe.DataDeEmissao));
                info.Notas = info.Notas.Where(n => !n.IdMDFe.HasValue).ToList();
                info.Denormaliza();
                viewServices.ShowDefaultCursor();
                var list = view.SelecionaNotasFiscaisDeSaida(info);
                if (list is null)
                    return;
                // Only the Ids of the picked notes are sent back to the service. The full records
                // it returns are merged into the DTO by the builder.
                var identifiersArray = list.Select(n => n.Id).ToArray();
                viewServices.ShowWaitCursor();
                var nfs = WebserviceClients.Services.Vendas.ListaNotasFiscaisDeSaidaIdentificadas(Facilities.classes.Login.SessionId, identifiersArray);
                viewServices.ShowDefaultCursor();
                new Builders.MDFeBuilder().AdicionaNotasFiscais(mdfe, nfs);
                // The predominant product is recalculated from the updated notes and its three
                // fields are raised. The note and vehicle wrappers are then rebuilt from the DTO,
                // replacing the earlier wrapper objects.
                atualizaProdutoPredominante();
                notify(nameof(DescricaoDoProdutoPredominante));
                notify(nameof(GtinDoProdutoPredominante));
                notify(nameof(NcmDoProdutoPredominante));
                carregaNotasFiscaisDoMdfe();
                carregaVeiculosDoMdfe();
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
        /// Removes the note by reference from both the DTO and the wrapper list. It then recomputes
        /// the predominant product so its description, GTIN and NCM follow the remaining notes.
        /// </summary>
        public void ExcluiNotaFiscal(NotaFiscalVM notaFiscalVM)
        {
            try
            {
                mdfe.NotasFiscais.Remove(notaFiscalVM.NotaFiscal);
                NotasFiscais.RemoveItem(notaFiscalVM);
                atualizaProdutoPredominante();
                notify(nameof(DescricaoDoProdutoPredominante));
                notify(nameof(GtinDoProdutoPredominante));
                notify(nameof(NcmDoProdutoPredominante));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        /// <summary>
        /// The unit is added to the note's DTO list and to its wrapper list together. It starts
        /// with no type and no plate, and validation at save reports this until both are filled.
        /// </summary>
        public void AdicionaUnidadeDeTransporte(NotaFiscalVM notaFiscalVM)
        {
            try
            {
                // The new unit is tied to the manifest and to its note by Id.
                var unidade = new MDFeDTO.UnidadeDeTransporte() { IdMdfe = mdfe.Id, IdNotaFiscal = notaFiscalVM.NotaFiscal.Id };
                notaFiscalVM.NotaFiscal.UnidadesDeTransporte.Add(unidade);
                notaFiscalVM.UnidadesDeTransporte.AddItem(new UnidadeDeTransporteVM(this, unidade));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        public void ExcluiUnidadeDeTransporte(UnidadeDeTransporteVM unidadeVM)
        {
            try
            {
                // Finds the owning note by reference among the note wrappers. A unit that belongs
                // to none is ignored.
                var notafiscal = NotasFiscais.FirstOrDefault(n => n.UnidadesDeTransporte.Contains(unidadeVM));
                if (notafiscal is null)
                    return;
                notafiscal.NotaFiscal.UnidadesDeTransporte.Remove(unidadeVM.Unidade);
                notafiscal.UnidadesDeTransporte.RemoveItem(unidadeVM);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        /// <summary>
        /// Lists the current company's CTes from the last 15 days up to today that have no manifest
        /// yet, limited to the registration's CTe series. The picked ones are fetched in full by Id
        /// and merged by the builder together with the state registration. The CTe and vehicle
        /// wrappers are then rebuilt.
        /// </summary>
        public void AdicionaCTes()
        {
            try
            {
                viewServices.ShowWaitCursor();
                var filtro = new FiltroDeCTesDTO
                {
                    IdsEmpresas = new List<int> { empresa.Id },
                    IsIncluirQualquerEmpresa = false,
                    NomesDasEmpresas = empresa.Nome,
                    Periodo = new BasicPeriodoDTO(DateTime.Today.AddDays(-15), DateTime.Today),
                    Series = InscricaoEstadual.SerieCTe
                };
                var info = RestClient.Post<CTesDTO>("VendasAPI/CTes/ListaCTesSemMDFe", filtro);
                info.Denormaliza();
                viewServices.ShowDefaultCursor();
                var list = view.SelecionaCTes(info);
                if (list is null)
                    return;
                var idsArray = list.Select(c => c.IdCTe).ToArray();
                viewServices.ShowWaitCursor();
                var full = RestClient.Post<List<CTeDTO>>("VendasAPI/CTes/ListaCTesIdentificados", idsArray);
                viewServices.ShowDefaultCursor();
                new Builders.MDFeBuilder().AdicionaCTes(mdfe, InscricaoEstadual, full);
                carregaCTesDoMdfe();
                carregaVeiculosDoMdfe();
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
        /// Removal works by object reference on both the DTO list and the wrapper collection. The
        /// vehicle and CTe removals below work the same way.
        /// </summary>
        public void ExcluiCondutor(CondutorDoMDFeVM condutorDoMDFeVM)
        {
            try
            {
                mdfe.Condutores.Remove(condutorDoMDFeVM.Condutor);
                CondutoresDoMDFe.RemoveItem(condutorDoMDFeVM);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        public void ExcluiVeiculo(VeiculoDoMDFeVM veiculoDoMDFeVM)
        {
            try
            {
                mdfe.Veiculos.Remove(veiculoDoMDFeVM.Veiculo);
                VeiculosDoMDFe.RemoveItem(veiculoDoMDFeVM);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        public void ExcluiCTe(CTeVM cteVM)
        {
            try
            {
                mdfe.CTes.Remove(cteVM.CTe);
                CTes.RemoveItem(cteVM);
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        /// <summary>
        /// Rejects a driver already on the manifest (same Id) and one whose CPF is all zeros. The
        /// thrown message is shown through the catch block. Otherwise the Id, name and CPF are
        /// copied into a new manifest driver.
        /// </summary>
        public void AdicionaCondutor()
        {
            try
            {
                var condutor = view.SelecionaCondutor();
                if (condutor is null)
                    return;
                if (mdfe.Condutores.Any(v => v.IdCondutor == condutor.Id))
                    throw new Exception("O condutor já consta no MDFe!");
                if (condutor.Cpf == "00000000000")
                    throw new Exception("O CPF do condutor não é válido!");
                var mdfeCondutor = new MDFeDTO.Condutor { Cpf = condutor.Cpf, IdCondutor = condutor.Id, Nome = condutor.Nome };
                mdfe.Condutores.Add(mdfeCondutor);
                CondutoresDoMDFe.AddItem(new CondutorDoMDFeVM(mdfeCondutor));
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
        /// Checks, in this order: the vehicle's Id is not already on the manifest, it would not be
        /// a second traction vehicle, and it has an owner. A failed check is shown as a message and
        /// nothing is added.
        /// </summary>
        public void AdicionaVeiculo()
        {
            try
            {
                var veiculo = view.SelecionaVeiculo();
                if (veiculo is null)
                    return;
                if (mdfe.Veiculos.Any(v => v.IdVeiculo == veiculo.Id))
                    throw new Exception("O veículo já consta no MDFe!");
                if (veiculo.IsVeiculoDeTracao)
                {
                    if (mdfe.Veiculos.Any(v => v.IsVeiculoDeTracao))
                        throw new Exception("O MDFe já contém um veículo de tração!");
                }
                if (!veiculo.IdProprietario.HasValue)
                    throw new Exception("O veículo não contém a informação do proprietário!");
                // The registered vehicle's data is copied field by field into a new manifest
                // entry.
                var mdfeVeiculo = new MDFeDTO.Veiculo
                {
                    CapacidadeKg = veiculo.CapacidadeKg,
                    CapacidadeM3 = veiculo.CapacidadeM3,
                    IdProprietario = veiculo.IdProprietario,
                    IdUnidadeDaFederacao = veiculo.IdUnidadeDaFederacao,
                    IdVeiculo = veiculo.Id,
                    IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao,
                    NomeDoProprietario = veiculo.NomeDoProprietario,
                    Placa = veiculo.Placa,
                    Renavam = veiculo.Renavam,
                    SiglaDaUF = veiculo.SiglaDaUF,
                    Tara = veiculo.Tara,
                    TipoDeCarroceria = veiculo.TipoDeCarroceria,
                    TipoDeRodado = veiculo.TipoDeRodado
                };
                mdfe.Veiculos.Add(mdfeVeiculo);
                VeiculosDoMDFe.AddItem(new VeiculoDoMDFeVM(mdfeVeiculo));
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
        /// Called by a transport unit whose plate matched a cached vehicle. It deduplicates by
        /// plate only and skips the traction and owner checks of the interactive overload. Any
        /// exception is discarded, so a failure leaves the list unchanged without a message.
        /// </summary>
        public void AdicionaVeiculo(VeiculoDTO veiculo)
        {
            try
            {
                if (mdfe.Veiculos.Any(v => v.Placa == veiculo.Placa))
                    return;
                var mdfeVeiculo = new MDFeDTO.Veiculo
                {
                    CapacidadeKg = veiculo.CapacidadeKg,
                    CapacidadeM3 = veiculo.CapacidadeM3,
                    IdProprietario = veiculo.IdProprietario,
                    IdUnidadeDaFederacao = veiculo.IdUnidadeDaFederacao,
                    IdVeiculo = veiculo.Id,
                    IsVeiculoDeTracao = veiculo.IsVeiculoDeTracao,
                    NomeDoProprietario = veiculo.NomeDoProprietario,
                    Placa = veiculo.Placa,
                    Renavam = veiculo.Renavam,
                    SiglaDaUF = veiculo.SiglaDaUF,
                    Tara = veiculo.Tara,
                    TipoDeCarroceria = veiculo.TipoDeCarroceria,
                    TipoDeRodado = veiculo.TipoDeRodado
                };
                mdfe.Veiculos.Add(mdfeVeiculo);
                VeiculosDoMDFe.AddItem(new VeiculoDoMDFeVM(mdfeVeiculo));
            }
            catch {}
        }
        /// <summary>
        /// Works like the unloading selection: the existing origin objects are updated in place.
        /// Route visibility is raised again because it depends on the origin state.
        /// </summary>
        public void SelecionaMunicipioDeOrigem()
        {
            try
            {
                var municipio = view.SelecionaMunicipio();
                if (municipio is null)
                    return;
                mdfe.MunicipioDeOrigem.Id = municipio.Id;
                mdfe.MunicipioDeOrigem.Nome = municipio.Nome;
                mdfe.MunicipioDeOrigem.CodigoIbge = municipio.CodigoIBGE;
                mdfe.MunicipioDeOrigem.UnidadeDaFederacao.CodigoIbge = municipio.CodigoIBGE;
                mdfe.MunicipioDeOrigem.UnidadeDaFederacao.Id = municipio.IdEstado;
                mdfe.MunicipioDeOrigem.UnidadeDaFederacao.Sigla = municipio.SiglaDoEstado;
                notify(nameof(NomeDoMunicipioDeOrigem));
                notify(nameof(VisibilidadeSiglasDasUfsDoPercurso));
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
            }
        }
        public bool Salva()
        {
            try
            {
                // When field errors remain, Salva returns false without contacting the server.
                // Checks that throw, such as a missing driver, are caught below and shown as a
                // message, and Salva also returns false.
                validaFormulario();
                if (HasErrors)
                    return false;
                viewServices.ShowWaitCursor();
                // After a successful post, the server's Id, timestamp and manifest number are
                // copied into the DTO. IsAlteracao turns true, and an automatically assigned
                // number replaces the one held locally.
                var id = RestClient.Post<IdentificadorDTO>("VendasAPI/MDFes/Salva", mdfe);
                mdfe.Id = id.Id;
                mdfe.TimeStamp = id.TimeStamp;
                mdfe.NumeroDoManifesto = id.Dados;
                return true;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }
        /// <summary>
        /// Each reload clears the list and creates new wrappers, so state held by the old wrappers,
        /// such as unit errors, is not carried over.
        /// </summary>
        private void carregaNotasFiscaisDoMdfe()
        {
            NotasFiscais.ClearAll();
            foreach (var nf in mdfe.NotasFiscais)
                NotasFiscais.AddItem(new NotaFiscalVM(this, nf));
        }
        private void carregaCTesDoMdfe()
        {
            CTes.ClearAll();
            foreach (var cte in mdfe.CTes)
                CTes.AddItem(new CTeVM(cte));
        }
        private void carregaCondutoresDoMdfe()
        {
            CondutoresDoMDFe.ClearAll();
            foreach (var condutor in mdfe.Condutores)
                CondutoresDoMDFe.AddItem(new CondutorDoMDFeVM(condutor));
        }
        private void carregaVeiculosDoMdfe()
        {
            VeiculosDoMDFe.ClearAll();
            foreach (var veiculo in mdfe.Veiculos)
                VeiculosDoMDFe.AddItem(new VeiculoDoMDFeVM(veiculo));
        }
        /// <summary>
        /// Does nothing when the DTO has no product block. Otherwise the description, GTIN and NCM
        /// come from the largest product total across notes, and both CEPs are copied from the
        /// first note. With no notes, all five fields become null.
        /// </summary>
        private void atualizaProdutoPredominante()
        {
            Produto extraiProdutoPredominante()
            {
                // Notes are grouped by their description, GTIN and NCM together, and their
                // quantities are summed. For example, A 10, B 5 and A 8 give A 18 and B 5, so A
                // wins. On a tie, the group that appears first in note order is kept, since
                // GroupBy keeps first-appearance order and OrderByDescending is stable.
                return mdfe.NotasFiscais.GroupBy(n => new { n.DescricaoProdutoPredominante, n.GtinProdutoPredominante, n.NcmProdutoPredominante })
                                        .Select(grupo => new Produto
                                        {
                                            Descricao = grupo.Key.DescricaoProdutoPredominante,
                                            Gtin = grupo.Key.GtinProdutoPredominante,
                                            Ncm = grupo.Key.NcmProdutoPredominante,
                                            Quantidade = grupo.Sum(n => n.QuantidadeProdutoPredominante)
                                        })
                                        .OrderByDescending(p => p.Quantidade)
                                        .FirstOrDefault();
            }

            if (mdfe.InfoProdutoPredominante is null)
                return;
            var predominante = extraiProdutoPredominante();
            mdfe.InfoProdutoPredominante.Descricao = predominante?.Descricao;
            mdfe.InfoProdutoPredominante.Gtin = predominante?.Gtin;
            mdfe.InfoProdutoPredominante.Ncm = predominante?.Ncm;
            mdfe.InfoProdutoPredominante.CepCarregamento = mdfe.NotasFiscais.FirstOrDefault()?.CepCarregamento;
            mdfe.InfoProdutoPredominante.CepDescarregamento = mdfe.NotasFiscais.FirstOrDefault()?.CepDescarregamento;
        }

        private void validaFormulario()
        {
            // The errors are cleared, then every check runs in this order. The presence checks for
            // notes, CTes, units, drivers and vehicles throw, which stops the remaining checks and
            // surfaces as a message in Salva. The other checks add per-property errors and let the
            // rest run.
            errors.Clear();
            verificaPresencaDeNotasFiscais();
            verificaPresencaDeCTes();
            validaUnidadesDeTransporte();
            validaNumeroDoManifesto();
            validaMunicipioDeOrigem();
            validaMunicipioDeDestino();
            validaTipoDoTransportador();
            validaCiot();
            validaTipoDeCarga();
            validaDescricaoDoProdutoPredominante();
            validaGtinDoProdutoPredominante();
            validaNcmDoProdutoPredominante();
            validaCepCarregamento();
            validaCepDescarregamento();
            validaCondutores();
            validaVeiculos();
            validaTipoDeResponsavelSeguro();
            validaCnpjCpfResponsavelSeguro();
            validaNomeDaSeguradora();
            validaCnpjSeguradora();
            validaNumeroDaApolice();
            validaAverbacoesDoSeguro();
            validaInfoAdicionaisFisco();
            validaInfoComplementaresContribuinte();
        }
        /// <summary>
        /// Only own-cargo manifests require notes; for other emitter types this check passes.
        /// </summary>
        private void verificaPresencaDeNotasFiscais()
        {
            if (mdfe.TipoDoEmitente != TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo)
                return;
            if (!mdfe.NotasFiscais.Any())
                throw new Exception("Nenhuma nota fiscal vinculada!");
        }
        /// <summary>
        /// The mirror of the note check: CTes are required for every emitter type except own cargo.
        /// </summary>
        private void verificaPresencaDeCTes()
        {
            if (mdfe.TipoDoEmitente == TipoDeEmitenteDeMDFeVO.CargaPropria.Codigo)
                return;
            if (!mdfe.CTes.Any())
                throw new Exception("Nenhum CTe vinculado!");
        }
        /// <summary>
        /// For each note, the units are validated first so HasErrors is current. The note must then
        /// have at least one unit, exactly one traction unit and no repeated plate. The first
        /// failing note stops the check with a message naming it by number/series. Two units with
        /// the same plate form a group of count 2 and fail the last test.
        /// </summary>
        private void validaUnidadesDeTransporte()
        {
            foreach (var notaFiscalVM in NotasFiscais)
            {
                foreach (var unidade in notaFiscalVM.UnidadesDeTransporte)
                {
                    unidade.ValidaTipoDeUnidade();
                    unidade.ValidaIdentificacao();
                }
                if (notaFiscalVM.UnidadesDeTransporte.Any(u => u.HasErrors))
                    throw new Exception($"Unidade de transporte inválida para a NF {notaFiscalVM.NotaFiscal.NumeroNotaFiscal}/{notaFiscalVM.NotaFiscal.SerieNotaFiscal}");
                if (!notaFiscalVM.UnidadesDeTransporte.Any())
                    throw new Exception($"Nenhuma unidade de transporte informada para a NF {notaFiscalVM.NotaFiscal.NumeroNotaFiscal}/{notaFiscalVM.NotaFiscal.SerieNotaFiscal}");
                if (!notaFiscalVM.UnidadesDeTransporte.Any(u => u.Unidade.IsTracao))
                    throw new Exception($"Nenhuma unidade de tração informada para a NF {notaFiscalVM.NotaFiscal.NumeroNotaFiscal}/{notaFiscalVM.NotaFiscal.SerieNotaFiscal}");
                if (notaFiscalVM.UnidadesDeTransporte.Count(u => u.Unidade.IsTracao) > 1)
                    throw new Exception($"Mais de uma unidade de tração informada para a NF {notaFiscalVM.NotaFiscal.NumeroNotaFiscal}/{notaFiscalVM.NotaFiscal.SerieNotaFiscal}");
                if (notaFiscalVM.UnidadesDeTransporte.GroupBy(u => u.IdentificacaoDaUnidade).Select(grupo => new { Identificacao = grupo.Key, ContagemDeUnidades = grupo.Count() }).Any(g => g.ContagemDeUnidades > 1))
                    throw new Exception($"Unidade de transporte duplicada para a NF {notaFiscalVM.NotaFiscal.NumeroNotaFiscal}/{notaFiscalVM.NotaFiscal.SerieNotaFiscal}!");
            }
        }
        /// <summary>
        /// Skipped when numbering is automatic. Otherwise a number that converts to 0 or less is
        /// reported as required.
        /// </summary>
        private void validaNumeroDoManifesto()
        {
            RemoveErrors(nameof(NumeroDoManifesto));
            if (IsNumeroDoManifestoReadOnly)
                return;
            if (mdfe.NumeroDoManifesto.ToInt() <= 0)
            {
                AddError(nameof(NumeroDoManifesto), "Informação obrigatória");
                RaiseErrorsChanged(nameof(NumeroDoManifesto));
            }
        }
        private void validaMunicipioDeOrigem()
        {
            // An Id of 0 marks an unset municipality.
            RemoveErrors(nameof(NomeDoMunicipioDeOrigem));
            if (mdfe.MunicipioDeOrigem.Id == 0)
            {
                AddError(nameof(NomeDoMunicipioDeOrigem), "Informação obrigatória");
                RaiseErrorsChanged(nameof(NomeDoMunicipioDeOrigem));
            }
        }
        private void validaMunicipioDeDestino()
        {
            // The check reads MunicipioDeDestino but reports the error under SiglaDaUfDeDestino.
            RemoveErrors(nameof(SiglaDaUfDeDestino));
            if (mdfe.MunicipioDeDestino.Id == 0)
            {
                AddError(nameof(SiglaDaUfDeDestino), "Informação obrigatória");
                RaiseErrorsChanged(nameof(SiglaDaUfDeDestino));
            }
        }
        private void validaTipoDoTransportador()
        {
            // Checked only for outsourced trips or third-party cargo, where the type must be from
            // 1 to 3. The 0 set when outsourcing is switched off fails here if third-party cargo
            // still applies.
            RemoveErrors(nameof(TipoDoTransportador));
            if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                return;
            if (mdfe.TipoDoTransportador == 0 || mdfe.TipoDoTransportador > 3)
            {
                AddError(nameof(TipoDoTransportador), "Tipo incorreto");
                RaiseErrorsChanged(nameof(TipoDoTransportador));
            }
        }
        private void validaCiot()
        {
            // A blank CIOT is allowed and clears any earlier error.
            RemoveErrors(nameof(Ciot));
            if (string.IsNullOrWhiteSpace(mdfe.Ciot))
                return;
            // O CIOT deve conter 12 dígitos.
            if (!mdfe.Ciot.IsPositiveInt() || mdfe.Ciot.Length != 12)
            {
                AddError(nameof(Ciot), "Deve ser um número com 12 dígitos");
                RaiseErrorsChanged(nameof(Ciot));
            }
        }
        private void validaTipoDeCarga()
        {
            try
            {
                RemoveErrors(nameof(TipoDeCarga));
                if (mdfe.InfoProdutoPredominante is null)
                    return;
                // Valid codes run from 1 to 11. A missing product block skips the check.
                if (mdfe.InfoProdutoPredominante.TipoDeCarga == 0 || mdfe.InfoProdutoPredominante.TipoDeCarga > 11)
                {
                    AddError(nameof(TipoDeCarga), "Tipo incorreto");
                    RaiseErrorsChanged(nameof(TipoDeCarga));
                }
            }
            catch {}
        }
        /// <summary>
        /// The description must also pass the character check. Only the first problem found is
        /// reported.
        /// </summary>
        private void validaDescricaoDoProdutoPredominante()
        {
            try
            {
                RemoveErrors(nameof(DescricaoDoProdutoPredominante));
                if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                    return;
                // Ao tratar-se de MDFe de viagem de um transportador terceirizado, ou de um MDFe de viagem de carga de terceiro, a descrição do produto predominante é obrigatória.
                if (mdfe.InfoProdutoPredominante is null)
                    return;
                if (string.IsNullOrWhiteSpace(mdfe.InfoProdutoPredominante.Descricao))
                {
                    AddError(nameof(DescricaoDoProdutoPredominante), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(DescricaoDoProdutoPredominante));
                    return;
                }
                if (!mdfe.InfoProdutoPredominante.Descricao.IsAsciiReceitaFederal())
                {
                    AddError(nameof(DescricaoDoProdutoPredominante), "Contém caracteres não permitidos");
                    RaiseErrorsChanged(nameof(DescricaoDoProdutoPredominante));
                    return;
                }
            }
            catch {}
        }
        /// <summary>
        /// Applies only to outsourced trips or third-party cargo, and only when a GTIN is present.
        /// </summary>
        private void validaGtinDoProdutoPredominante()
        {
            RemoveErrors(nameof(GtinDoProdutoPredominante));
            if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                return;
            if (mdfe.InfoProdutoPredominante?.Gtin is null)
                return;
            // O GTIN é fisicamente representado por 14 caracteres numéricos, com zeros à sua esquerda. Ainda que o produto não tenha GTIN, o XML da NF-e deve ser preenchido com o literal "SEM GTIN".
            if (!mdfe.InfoProdutoPredominante.Gtin.IsPositiveInt() && mdfe.InfoProdutoPredominante.Gtin != "SEM GTIN")
            {
                AddError(nameof(GtinDoProdutoPredominante), "Deve ser numérico");
                RaiseErrorsChanged(nameof(GtinDoProdutoPredominante));
            }
        }
        /// <summary>
        /// In the same cases, a present NCM must be numeric and then exactly 8 characters long. For
        /// example, "1234567" passes the first test but fails the length.
        /// </summary>
        private void validaNcmDoProdutoPredominante()
        {
            RemoveErrors(nameof(NcmDoProdutoPredominante));
            if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                return;
            if (mdfe.InfoProdutoPredominante?.Ncm is null)
                return;
            if (!mdfe.InfoProdutoPredominante.Ncm.IsPositiveInt())
            {
                AddError(nameof(NcmDoProdutoPredominante), "Deve ser numérico");
                RaiseErrorsChanged(nameof(NcmDoProdutoPredominante));
                return;
            }
            if (mdfe.InfoProdutoPredominante.Ncm.Length != 8)
            {
                AddError(nameof(NcmDoProdutoPredominante), "Deve possuir 8 dígitos");
                RaiseErrorsChanged(nameof(NcmDoProdutoPredominante));
            }
        }
        /// <summary>
        /// For outsourced trips or third-party cargo, the loading CEP is required, numeric and 8
        /// characters long. Only the first failure is reported. The value checked is the
        /// unformatted one stored by the setter.
        /// </summary>
        private void validaCepCarregamento()
        {
            RemoveErrors(nameof(CepCarregamento));
            if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                return;
            if (string.IsNullOrWhiteSpace(mdfe.InfoProdutoPredominante.CepCarregamento))
            {
                AddError(nameof(CepCarregamento), "Preenchimento obrigatório");
                RaiseErrorsChanged(nameof(CepCarregamento));
                return;
            }
            if (!mdfe.InfoProdutoPredominante.CepCarregamento.IsPositiveInt())
            {
                AddError(nameof(CepCarregamento), "Deve ser numérico");
                RaiseErrorsChanged(nameof(CepCarregamento));
                return;
            }
            if (mdfe.InfoProdutoPredominante.CepCarregamento.Length != 8)
            {
                AddError(nameof(CepCarregamento), "Deve possuir 8 dígitos");
                RaiseErrorsChanged(nameof(CepCarregamento));
            }
        }
        /// <summary>
        /// Applies the loading CEP's rules to the unloading CEP.
        /// </summary>
        private void validaCepDescarregamento()
        {
            RemoveErrors(nameof(CepDescarregamento));
            if (!mdfe.IsTransportadorTerceirizado && !mdfe.IsCargaDeTerceiros)
                return;
            if (string.IsNullOrWhiteSpace(mdfe.InfoProdutoPredominante.CepDescarregamento))
            {
                AddError(nameof(CepDescarregamento), "Preenchimento obrigatório");
                RaiseErrorsChanged(nameof(CepDescarregamento));
                return;
            }
            if (!mdfe.InfoProdutoPredominante.CepDescarregamento.IsPositiveInt())
            {
                AddError(nameof(CepDescarregamento), "Deve ser numérico");
                RaiseErrorsChanged(nameof(CepDescarregamento));
                return;
            }
            if (mdfe.InfoProdutoPredominante.CepDescarregamento.Length != 8)
            {
                AddError(nameof(CepDescarregamento), "Deve possuir 8 dígitos");
                RaiseErrorsChanged(nameof(CepDescarregamento));
            }
        }
        /// <summary>
        /// Every manifest needs at least one driver.
        /// </summary>
        private void validaCondutores()
        {
            if (!mdfe.Condutores.Any())
                throw new Exception("Nenhum condutor vinculado!");
        }
        /// <summary>
        /// Requires at least one vehicle, with exactly one of them marked as traction.
        /// </summary>
        private void validaVeiculos()
        {
            if (!mdfe.Veiculos.Any())
                throw new Exception("Nenhum veículo vinculado!");
            if (!mdfe.Veiculos.Any(v => v.IsVeiculoDeTracao))
                throw new Exception("Nenhum veículo de tração informado!");
            if (mdfe.Veiculos.Count(v => v.IsVeiculoDeTracao) > 1)
                throw new Exception("Mais de um veículo de tração informado!");
        }
        /// <summary>
        /// Valid responsible types are 1 and 2. Without insurance there is nothing to check.
        /// </summary>
        private void validaTipoDeResponsavelSeguro()
        {
            RemoveErrors(nameof(TipoDeResponsavelSeguro));
            if (mdfe.InfoSeguro?.InfoResponsavel is null)
                return;
            if (mdfe.InfoSeguro.InfoResponsavel.TipoDeResponsavel == 0 || mdfe.InfoSeguro.InfoResponsavel.TipoDeResponsavel > 2)
            {
                AddError(nameof(TipoDeResponsavelSeguro), "Tipo incorreto");
                RaiseErrorsChanged(nameof(TipoDeResponsavelSeguro));
            }
        }
        /// <summary>
        /// A CNPJ, when present, is validated alone. Otherwise a CPF must be digits only and then
        /// pass the CPF check. With neither, the missing document is reported.
        /// </summary>
        private void validaCnpjCpfResponsavelSeguro()
        {
            RemoveErrors(nameof(CnpjCpfResponsavelSeguro));
            if (mdfe.InfoSeguro?.InfoResponsavel is null)
                return;
            if (!string.IsNullOrWhiteSpace(mdfe.InfoSeguro.InfoResponsavel.Cnpj))
            {
                if (!ValidadorDeCnpj.Valida(mdfe.InfoSeguro.InfoResponsavel.Cnpj))
                {
                    AddError(nameof(CnpjCpfResponsavelSeguro), "Número inválido");
                    RaiseErrorsChanged(nameof(CnpjCpfResponsavelSeguro));
                    return;
                }
            }
            else if (!string.IsNullOrWhiteSpace(mdfe.InfoSeguro.InfoResponsavel.Cpf))
            {
                if (!mdfe.InfoSeguro.InfoResponsavel.Cpf.IsPositiveInt())
                {
                    AddError(nameof(CnpjCpfResponsavelSeguro), "Informe apenas números");
                    RaiseErrorsChanged(nameof(CnpjCpfResponsavelSeguro));
                    return;
                }
                if (!ValidadorDeCpf.Valida(mdfe.InfoSeguro.InfoResponsavel.Cpf))
                {
                    AddError(nameof(CnpjCpfResponsavelSeguro), "Número inválido");
                    RaiseErrorsChanged(nameof(CnpjCpfResponsavelSeguro));
                    return;
                }
            }
            else
            {
                AddError(nameof(CnpjCpfResponsavelSeguro), "Informe cnpj ou cpf");
                RaiseErrorsChanged(nameof(CnpjCpfResponsavelSeguro));
            }
        }
        /// <summary>
        /// Once insurance exists, the insurer's name is required and must pass the character check.
        /// </summary>
        private void validaNomeDaSeguradora()
        {
            RemoveErrors(nameof(NomeDaSeguradora));
            if (mdfe.InfoSeguro?.InfoResponsavel is null)
                return;
            if (string.IsNullOrWhiteSpace(mdfe.InfoSeguro.InfoSeguradora.Nome))
            {
                AddError(nameof(NomeDaSeguradora), "Informação obrigatória");
                RaiseErrorsChanged(nameof(NomeDaSeguradora));
                return;
            }
            if (!mdfe.InfoSeguro.InfoSeguradora.Nome.IsAsciiReceitaFederal())
            {
                AddError(nameof(NomeDaSeguradora), "O texto possui caracteres não permitidos");
                RaiseErrorsChanged(nameof(NomeDaSeguradora));
            }
        }
        /// <summary>
        /// The insurer's CNPJ is required and must pass the CNPJ validator.
        /// </summary>
        private void validaCnpjSeguradora()
        {
            RemoveErrors(nameof(CnpjSeguradora));
            if (mdfe.InfoSeguro?.InfoSeguradora is null)
                return;
            if (string.IsNullOrWhiteSpace(mdfe.InfoSeguro.InfoSeguradora.Cnpj))
            {
                AddError(nameof(CnpjSeguradora), "Informação obrigatória");
                RaiseErrorsChanged(nameof(CnpjSeguradora));
                return;
            }
            if(!ValidadorDeCnpj.Valida(mdfe.InfoSeguro.InfoSeguradora.Cnpj))
            {
                AddError(nameof(CnpjSeguradora), "Número inválido");
                RaiseErrorsChanged(nameof(CnpjSeguradora));
            }
        }
        /// <summary>
        /// A policy number is required once insurance exists.
        /// </summary>
        private void validaNumeroDaApolice()
        {
            RemoveErrors(nameof(NumeroDaApolice));
            if (mdfe.InfoSeguro is null)
                return;
            if(string.IsNullOrWhiteSpace(mdfe.InfoSeguro.NumeroDaApolice))
            {
                AddError(nameof(NumeroDaApolice), "Informação obrigatória");
                RaiseErrorsChanged(nameof(NumeroDaApolice));
            }
        }
        /// <summary>
        /// Endorsements are optional. When given, each entry of AverbacoesAsList must be non-blank
        /// and at most 40 characters, so a 41-character entry fails. Only the first failing rule is
        /// reported.
        /// </summary>
        private void validaAverbacoesDoSeguro()
        {
            RemoveErrors(nameof(AverbacoesDoSeguro));
            if (mdfe.InfoSeguro is null)
                return;
            if (string.IsNullOrWhiteSpace(mdfe.InfoSeguro.Averbacoes))
                return;
            if (mdfe.InfoSeguro.AverbacoesAsList.Any(string.IsNullOrWhiteSpace))
            {
                AddError(nameof(AverbacoesDoSeguro), "Não são permitidas averbações em branco");
                RaiseErrorsChanged(nameof(AverbacoesDoSeguro));
                return;
            }
            if (mdfe.InfoSeguro.AverbacoesAsList.Any(a => a.Length > 40))
            {
                AddError(nameof(AverbacoesDoSeguro), "Não são permitidas averbações com mais de 40 caracteres");
                RaiseErrorsChanged(nameof(AverbacoesDoSeguro));
                return;
            }
        }
        /// <summary>
        /// Length is checked before characters, so text over 2000 characters reports only its size.
        /// </summary>
        private void validaInfoAdicionaisFisco()
        {
            RemoveErrors(nameof(InfoAdicionaisFisco));
            if (string.IsNullOrWhiteSpace(mdfe.InfoAdicionaisFisco))
                return;
            if (mdfe.InfoAdicionaisFisco.Length > 2000)
            {
                AddError(nameof(InfoAdicionaisFisco), "Tamanho máximo: 2000 caracteres");
                RaiseErrorsChanged(nameof(InfoAdicionaisFisco));
                return;
            }
            if (!mdfe.InfoAdicionaisFisco.IsAsciiReceitaFederal())
            {
                AddError(nameof(InfoAdicionaisFisco), "O texto possui caracteres não permitidos");
                RaiseErrorsChanged(nameof(InfoAdicionaisFisco));
                return;
            }
        }
        /// <summary>
        /// Uses the same rules as the tax-authority notes, but with a 4000-character limit.
        /// </summary>
        private void validaInfoComplementaresContribuinte()
        {
            RemoveErrors(nameof(InfoComplementaresContribuinte));
            if (string.IsNullOrWhiteSpace(mdfe.InfoComplementaresContribuinte))
                return;
            if (mdfe.InfoComplementaresContribuinte.Length > 4000)
            {
                AddError(nameof(InfoComplementaresContribuinte), "Tamanho máximo: 4000 caracteres");
                RaiseErrorsChanged(nameof(InfoComplementaresContribuinte));
                return;
            }
            if (!mdfe.InfoComplementaresContribuinte.IsAsciiReceitaFederal())
            {
                AddError(nameof(InfoComplementaresContribuinte), "O texto possui caracteres não permitidos");
                RaiseErrorsChanged(nameof(InfoComplementaresContribuinte));
                return;
            }
        }
        /// <summary>
        /// Holds one description/GTIN/NCM group and its summed quantity while the predominant
        /// product is chosen.
        /// </summary>
        private class Produto
        {
            public string Descricao { get; set; }
            public decimal Quantidade { get; set; }
            public string Gtin { get; set; }
            public string Ncm { get; set; }
        }
    }
}
