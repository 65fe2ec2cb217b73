/*
 * Edits the agricultural section of an outgoing invoice DTO, which holds either a list of
 * Defensivo entries or one GuiaDeTransito, depending on its Tipo string. Each nested view model
 * wraps a single DTO, writes every property change straight into it and revalidates that property
 * at once. The outer view model keeps its observable collection and GuiaDeTransito in step with
 * the DTO, and switches which part exists when Tipo changes. Salva runs validaFormulario, which
 * rechecks every field of the active part, copies the child errors into this view model and
 * returns false while any remain.
 */
using DataTransfer.DTO;
using Facilities.Caches;
using Infra.Service;
using Infra.TypeExtension;
using Presentation.Infra.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using GRBase.viewModel;
using GRBase.Interfaces;
using GRBase;
using Constants;
using Constants.VO;

namespace GarraNo.ViewModels
{
    public class DadosAgropecuariosNFeViewModel : VmBase
    {
        /// <summary>
        /// Wraps one DefensivoDTO and keeps no copy of its values, so edits land in the same DTO
        /// that the outer view model's list references.
        /// </summary>
        public class DefensivoVM : VmBase
        {
            public NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.DefensivoDTO Defensivo { get; }
            public string NumeroDoReceituario {
                get => Defensivo.NumeroDoReceituario;
                set {
                    // An unchanged value returns early, so a repeated value triggers neither
                    // validation nor change notification.
                    if(string.Equals(NumeroDoReceituario, value, StringComparison.Ordinal)) return;
                    Defensivo.NumeroDoReceituario = value;
                    // Validation runs before notify, so the error state is already current when
                    // bindings react to the change.
                    ValidaNumeroDoReceituario();
                    
                    notify(nameof(NumeroDoReceituario));
                }
            }
            public string CpfDoResponsavel {
                get => Defensivo.CpfDoResponsavel;
                set {
                    if(string.Equals(CpfDoResponsavel, value, StringComparison.Ordinal)) return;
                    Defensivo.CpfDoResponsavel = value;
                    ValidaCpfDoResponsavel();

                    notify(nameof(CpfDoResponsavel));
                }
            }

            public DefensivoVM(NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.DefensivoDTO defensivo)
            {
                Defensivo = defensivo;
            }

            /// <summary>
            /// Clears the property's old errors first, then records only the first rule that fails,
            /// so at most one message is present. A blank value is reported as required. A
            /// 31-character value gets "Excedeu 30 dígitos", and the numeric check is never
            /// reached.
            /// </summary>
            public void ValidaNumeroDoReceituario()
            {
                RemoveErrors(nameof(NumeroDoReceituario));
                if(string.IsNullOrWhiteSpace(Defensivo.NumeroDoReceituario)) {
                    AddError(nameof(NumeroDoReceituario), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(NumeroDoReceituario));
                    return;
                }
                if(Defensivo.NumeroDoReceituario.Length > 30) {
                    AddError(nameof(NumeroDoReceituario), "Excedeu 30 dígitos");
                    RaiseErrorsChanged(nameof(NumeroDoReceituario));
                    return;
                }
                if(!Defensivo.NumeroDoReceituario.IsPositiveInt()) {
                    AddError(nameof(NumeroDoReceituario), "Não numérico");
                    RaiseErrorsChanged(nameof(NumeroDoReceituario));
                    return;
                }
            }
            /// <summary>
            /// Blank input is reported as required before the CPF check runs, so
            /// ValidadorDeCpf.Valida only sees non-blank text.
            /// </summary>
            public void ValidaCpfDoResponsavel()
            {
                RemoveErrors(nameof(CpfDoResponsavel));
                if(string.IsNullOrWhiteSpace(Defensivo.CpfDoResponsavel)) {
                    AddError(nameof(CpfDoResponsavel), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(CpfDoResponsavel));
                    return;
                }
                if(!ValidadorDeCpf.Valida(Defensivo.CpfDoResponsavel)) {
                    AddError(nameof(CpfDoResponsavel), "Inválido");
                    RaiseErrorsChanged(nameof(CpfDoResponsavel));
                    return;
                }
            }
        }

        /// <summary>
        /// Wraps one GuiaDeTransitoDTO with the same write-through, validate-on-set pattern as
        /// DefensivoVM. Tipo is the only property set without any validation.
        /// </summary>
        public class GuiaDeTransitoVM : VmBase
        {
            public NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.GuiaDeTransitoDTO Guia { get; }

            public int Tipo {
                get => Guia.Tipo;
                set {
                    if(Tipo == value) return;
                    Guia.Tipo = value;

                    notify(nameof(Tipo));
                }
            }
            public string UFDeEmissao {
                get => Guia.UFDeEmissao;
                set {
                    if(string.Equals(UFDeEmissao, value, StringComparison.Ordinal)) return;
                    Guia.UFDeEmissao = value;
                    ValidaUFDeEmissao();

                    notify(nameof(UFDeEmissao));
                }
            }
            public string Serie {
                get => Guia.Serie;
                set {
                    if(string.Equals(Serie, value, StringComparison.Ordinal)) return;
                    Guia.Serie = value;
                    ValidaSerie();

                    notify(nameof(Serie));
                }
            }
            public string Numero {
                get => Guia.Numero;
                set {
                    if(string.Equals(Numero, value, StringComparison.Ordinal)) return;
                    Guia.Numero = value;
                    ValidaNumero();

                    notify(nameof(Numero));
                }
            }

            public GuiaDeTransitoVM(NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.GuiaDeTransitoDTO guia)
            {
                Guia = guia;
            }

            public void ValidaUFDeEmissao()
            {
                RemoveErrors(nameof(UFDeEmissao));
                if(string.IsNullOrWhiteSpace(Guia.UFDeEmissao)) {
                    AddError(nameof(UFDeEmissao), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(UFDeEmissao));
                    return;
                }
            }
            /// <summary>
            /// Unlike the other fields, Serie is optional. A blank value returns after its old
            /// errors are removed, so it leaves no error, and only a value longer than 9 characters
            /// is rejected.
            /// </summary>
            public void ValidaSerie()
            {
                RemoveErrors(nameof(Serie));
                if(string.IsNullOrWhiteSpace(Guia.Serie)) return;
                if(Guia.Serie.Length > 9) {
                    AddError(nameof(Serie), "Excedeu 9 caracteres");
                    RaiseErrorsChanged(nameof(Serie));
                    return;
                }
            }
            /// <summary>
            /// Numero must be non-blank, at most 9 characters and pass IsPositiveInt. The rules are
            /// checked in that order and produce one message at most.
            /// </summary>
            public void ValidaNumero()
            {
                RemoveErrors(nameof(Numero));
                if(string.IsNullOrWhiteSpace(Guia.Numero)) {
                    AddError(nameof(Numero), "Informação obrigatória");
                    RaiseErrorsChanged(nameof(Numero));
                    return;
                }
                if(Guia.Numero.Length > 9) {
                    AddError(nameof(Numero), "Excedeu 9 dígitos");
                    RaiseErrorsChanged(nameof(Numero));
                    return;
                }
                if(!Guia.Numero.IsPositiveInt()) {
                    AddError(nameof(Numero), "Não numérico");
                    RaiseErrorsChanged(nameof(Numero));
                    return;
                }
            }
        }

        readonly NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios;
        /// <summary>
        /// Created here rather than passed in, so every instance shows errors and cursors through
        /// its own ViewServices.
        /// </summary>
        readonly IViewServices viewServices = new ViewServices();

        bool isModoConsulta;
        public bool IsModoConsulta {
            get => isModoConsulta;
            set {
                if(isModoConsulta == value) return;
                isModoConsulta = value;

                // Both derived properties are computed from isModoConsulta, so they are notified
                // here. Without this, bound controls would keep the old Save visibility and button
                // label.
                notify(nameof(IsBotaoSalvarVisivel));
                notify(nameof(RotuloDoBotaoCancelar));
                notify(nameof(IsModoConsulta));
            }
        }
        public bool IsBotaoSalvarVisivel => !IsModoConsulta;

        /// <summary>
        /// Both visibility flags compare Tipo by exact text, so any other value, including null,
        /// hides both sections.
        /// </summary>
        public bool IsDefensivosVisiveis => dadosAgropecuarios.Tipo == "Defensivos";
        public bool IsGuiaDeTransitoVisivel => dadosAgropecuarios.Tipo == "Guia de Trânsito";

        public string RotuloDoBotaoCancelar => IsModoConsulta ? "FECHAR" : "CANCELAR";

        public List<string> TiposDeInformacoesAgropecuarias => Constants.Constants.TiposDeInformacoesAgropecuariasNFe.Tipos;
        public List<TipoDeGuiaDeTransitoVO> TiposDeGuias => TipoDeGuiaDeTransitoVO.Tipos;
        public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao => CacheLocal.UnidadesDaFederacao;

        /// <summary>
        /// Switching Tipo discards the part that no longer applies by nulling it in the DTO, then
        /// loads the other part. Only "Defensivos" selects the list; every other value selects the
        /// guide.
        /// </summary>
        public string Tipo {
            get => dadosAgropecuarios.Tipo;
            set {
                if(string.Equals(Tipo, value, StringComparison.Ordinal)) return;
                dadosAgropecuarios.Tipo = value;
                notify(nameof(IsDefensivosVisiveis));
                notify(nameof(IsGuiaDeTransitoVisivel));
                if(dadosAgropecuarios.Tipo == "Defensivos") {
                    dadosAgropecuarios.GuiaDeTransito = null;
                    carregaDefensivos();
                } else {
                    dadosAgropecuarios.Defensivos = null;
                    carregaGuiaDeTransito();
                }

                notify(nameof(Tipo));
            }
        }

        /// <summary>
        /// Mirrors dadosAgropecuarios.Defensivos item for item, because AdicionaDefensivo,
        /// ExcluiDefensivo and carregaDefensivos change both together. validaFormulario relies on
        /// this when it counts the DTO list but validates this collection.
        /// </summary>
        public ExtendedObservableCollection<DefensivoVM> Defensivos { get; } = new ExtendedObservableCollection<DefensivoVM>();
        GuiaDeTransitoVM guiaDeTransito;
        public GuiaDeTransitoVM GuiaDeTransito {
            get => guiaDeTransito;
            private set {
                if(Equals(guiaDeTransito, value)) return;
                guiaDeTransito = value;

                notify(nameof(GuiaDeTransito));
            }
        }

        public DadosAgropecuariosNFeViewModel(NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios, bool isModoConsulta)
        {
            this.dadosAgropecuarios = dadosAgropecuarios;
            // Assigning through the property rather than the field raises the notifications for
            // the derived button properties.
            this.IsModoConsulta = isModoConsulta;

            viewServices.ShowDefaultCursor();
            // Any Tipo other than "Defensivos", null included, loads the guide, which creates a
            // default one if the DTO has none.
            if(dadosAgropecuarios.Tipo == "Defensivos")
                carregaDefensivos();
            else
                carregaGuiaDeTransito();
        }

        public void AdicionaDefensivo()
        {
            try {
                var defensivo = new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.DefensivoDTO();
                // The DTO list is appended first and the wrapping view model is added right after,
                // so both lists grow together.
                dadosAgropecuarios.Defensivos.Add(defensivo);
                Defensivos.AddItem(new DefensivoVM(defensivo));
            } catch(Exception ex) {
                viewServices.ShowError(ex);
            } finally {
                viewServices.ShowDefaultCursor();
            }
        }
        public void ExcluiDefensivo(DefensivoVM defensivoVM)
        {
            try {
                // Removes the entry from both the bound collection and the DTO list, so the saved
                // data matches what the form shows.
                Defensivos.Remove(defensivoVM);
                dadosAgropecuarios.Defensivos.Remove(defensivoVM.Defensivo);
            } catch(Exception ex) {
                viewServices.ShowError(ex);
            }
        }

        /// <summary>
        /// Returns true only when validaFormulario throws nothing and leaves HasErrors false. A
        /// thrown message, such as no entries or more than 20, is shown and gives false.
        /// </summary>
        public bool Salva()
        {
            try {
                validaFormulario();
                if(HasErrors) return false;
                viewServices.ShowWaitCursor();
                return true;
            } catch(Exception ex) {
                viewServices.ShowError(ex);
                return false;
            } finally {
                viewServices.ShowDefaultCursor();
            }
        }

        private void carregaGuiaDeTransito()
        {
            // An existing guide is kept. Otherwise a new one starts as GTA with an empty
            // UFDeEmissao, which ValidaUFDeEmissao reports as required until a state is chosen.
            dadosAgropecuarios.GuiaDeTransito = (dadosAgropecuarios.GuiaDeTransito ?? new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.GuiaDeTransitoDTO {
                Tipo = TipoDeGuiaDeTransitoVO.GTA.Codigo,
                UFDeEmissao = string.Empty
            });
            GuiaDeTransito = new GuiaDeTransitoVM(dadosAgropecuarios.GuiaDeTransito);
        }
        private void carregaDefensivos()
        {
            // A missing list is replaced by one holding a single blank entry, so the form opens
            // with one row to fill. An existing list is kept as is, even if it is empty.
            dadosAgropecuarios.Defensivos = (dadosAgropecuarios.Defensivos ?? new List<NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.DefensivoDTO> { new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO.DefensivoDTO() });

            // Cleared first so that reloading after a Tipo change does not add rows twice.
            Defensivos.ClearAll();
            foreach(var d in dadosAgropecuarios.Defensivos) {
                var vm = new DefensivoVM(d);
                Defensivos.AddItem(vm);
            }
        }

        private void validaFormulario()
        {
            // Starts from an empty error list, so only problems found in this pass decide
            // HasErrors in Salva.
            errors.Clear();
            if(dadosAgropecuarios.IsDefensivos) {
                // These count checks throw rather than add errors, so Salva reports them through
                // ShowError and stops before any field validation.
                if(!dadosAgropecuarios.Defensivos.Any()) throw new Exception("Nenhum receituário informado!");
                if(dadosAgropecuarios.IsDefensivos && dadosAgropecuarios.Defensivos.Count > 20) throw new Exception("Informe no máximo 20 receituários!");
                // Each entry is revalidated even if it was never edited, so blank rows created by
                // carregaDefensivos or AdicionaDefensivo are reported now.
                foreach(var d in Defensivos) {
                    d.ValidaNumeroDoReceituario();
                    d.ValidaCpfDoResponsavel();
                    if(d.HasErrors)
                        errors.AddRange(d.GetErrors());
                }
            } else if(dadosAgropecuarios.IsGuiaDeTransito) {
                // All three checks run so every field shows its own message, and their errors are
                // copied up so HasErrors reflects the guide.
                GuiaDeTransito.ValidaUFDeEmissao();
                GuiaDeTransito.ValidaSerie();
                GuiaDeTransito.ValidaNumero();
                errors.AddRange(GuiaDeTransito.GetErrors());
            }
        }
    }
}
