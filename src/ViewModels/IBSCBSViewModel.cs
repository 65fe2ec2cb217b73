/*
 * Backs an editing screen for the IBS/CBS tax data of one item. It wraps an IbsCbsDTO and a
 * ParametrosCalculoDTO passed in by the caller and exposes their nested fields as bindable
 * properties. Choosing a CST (situação tributária) and then a classe tributária, both looked up in
 * CacheLocal, triggers calculaIbsCbs. That method posts the parameters to the calculator service
 * and copies the mapped result back into the same DTO, or clears every result group when a
 * selection is missing or the call fails. Edits to regime geral rates, deferral, reduction and
 * refund values are handed to IbsCbsHelper.CalculaFechamento locally, while the other group fields
 * are plain pass-through writes. Errors live in the base class store, and Salva only reports
 * whether the four required-selection checks pass.
 */
using DataTransfer.DTO;
using static DataTransfer.DTO.IbsCbsIsDTO;
using Facilities.Caches;
using GRBase.viewModel;
using GRIbsCbs.CalculadoraIbsCbs;
using Newtonsoft.Json;
using Presentation.Infra.Collections;
using System;
using System.Linq;

namespace GarraNo.ViewModels
{
    /// <summary>
    /// Every flag and value below is recomputed on read from imposto, so the view only sees a
    /// change after the matching notify call or NotifyAll.
    /// </summary>
    public class IBSCBSViewModel : VmBase
    {
        /// <summary>
        /// Drives the wait and default cursors and the error dialogs; Salva, each loader and
        /// calculaIbsCbs restore the default cursor in a finally block.
        /// </summary>
        private readonly GRBase.ViewServices viewServices = new GRBase.ViewServices();

        /// <summary>
        /// The tax DTO edited in place. The constructor keeps the caller's reference, so setter
        /// writes and calculation results reach the caller without any copy back.
        /// </summary>
        private readonly IbsCbsDTO imposto;

        /// <summary>
        /// Request body for the calculator. Only itens[0] is ever written (base, CST code, class
        /// code and regular pair), so it must hold at least one item before a base or selection
        /// change.
        /// </summary>
        private readonly ParametrosCalculoDTO parametrosCalculo;

        /// <summary>
        /// Fixed at construction; it only switches which buttons are shown and does not make any
        /// setter read-only.
        /// </summary>
        private readonly bool isModoConsulta;

        #region Propriedades
        #region View Properties
        #region Visibilidade Status Tributário
        /// <summary>
        /// In consulta mode only Fechar is offered; otherwise Salvar and Cancelar are.
        /// </summary>
        public bool IsBotaoSalvarVisivel => !isModoConsulta;

        public bool IsBotaoCancelarVisivel => !isModoConsulta;

        public bool IsBotaoFecharVisivel => isModoConsulta;

        /// <summary>
        /// The class picker appears once a CST with a code is selected, matching the first guard in
        /// calculaIbsCbs.
        /// </summary>
        public bool IsClasseTributariaVisivel => imposto.SituacaoTributaria?.Cst != null;

        /// <summary>
        /// Base and rate fields need both a CST code and a class code, the same pair that
        /// calculaIbsCbs requires before it calls the service.
        /// </summary>
        public bool IsBaseDeCalculoVisivel => imposto.SituacaoTributaria?.Cst != null && imposto.ClasseTributaria?.Codigo != null;

        /// <summary>
        /// Read from the system parameter cache on every access; it does not depend on imposto.
        /// </summary>
        public bool IsDevolucaoVisivel =>
            Cache.ParametroDeSistemaCache.ValorDeParametroAsBool("DEVOLUCAO_IBS_CBS_HABILITADA");

        /// <summary>
        /// Both regular pickers follow the selected class's IsgTribRegular flag. IdClassTribIbsCbs
        /// raises these two notifications, and the regular validations are skipped while the flag
        /// is false.
        /// </summary>
        public bool IsSituacaoTributariaRegularVisivel => imposto.ClasseTributaria?.IsgTribRegular == true;

        public bool IsClasseTributariaRegularVisivel => imposto.ClasseTributaria?.IsgTribRegular == true;

        #endregion

        #region Visibilidade de Diferimento

        // IBS ou CBS é diferimento
        public bool IsDiferimento => imposto.SituacaoTributaria?.IsDif == true;

        #endregion

        #region Visibilidade de Redução

        // IBS ou CBS é redução
        public bool IsReducao => imposto.SituacaoTributaria?.IsRed == true;

        #endregion

        #region Visibilidade de Grupos

        /// <summary>
        /// Group flags only test whether a nested DTO exists. calculaIbsCbs sets all these groups
        /// to null on any reset, so after a missing selection or a failed call every one of them
        /// reads false.
        /// </summary>
        public bool IsTributacaoRegular => imposto.IbsCbsRegimeGeral?.TributacaoRegular != null;

        public bool IsCreditoPresumido => imposto.CreditoPresumidoOperacao != null;

        public bool IsRegimeGeral => imposto?.IbsCbsRegimeGeral != null;

        public bool IsRegimeMonofasico => imposto?.IbsCbsMonofasico != null;

        /// <summary>
        /// The four monofásico flags also read false when IbsCbsMonofasico itself is null, because
        /// the null-conditional stops the chain.
        /// </summary>
        public bool IsMonofasicoPadrao => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao != null;

        public bool IsMonofasicoSujeitoARetencao => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao != null;

        public bool IsMonofasicoRetidoAnteriormente => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente != null;

        public bool IsMonofasicoDiferido => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoDiferido != null;

        public bool IsTransferenciaDeCredito => imposto.TransferenciaDeCredito != null;

        public bool IsCreditoPresumidoZfm => imposto.CreditoPresumidoIbsZfm != null;

        #endregion
        #endregion

        #region Collections
        /// <summary>
        /// Options for the main CST picker, filled by the constructor and limited to CSTs that have
        /// at least one NF-e class.
        /// </summary>
        public Presentation.Infra.Collections.ExtendedObservableCollection<SituacaoTributariaVM> SituacoesTributarias { get; } = 
            new Presentation.Infra.Collections.ExtendedObservableCollection<SituacaoTributariaVM>();

        /// <summary>
        /// Every cached CST, unfiltered, offered for the regular-taxation CST.
        /// </summary>
        public Presentation.Infra.Collections.ExtendedObservableCollection<SituacaoTributariaVM> SituacoesTributariasTributacaoRegular { get; } =
            new Presentation.Infra.Collections.ExtendedObservableCollection<SituacaoTributariaVM>();

        /// <summary>
        /// Classes belonging to the currently selected CST; refilled each time IdCst changes.
        /// </summary>
        public Presentation.Infra.Collections.ExtendedObservableCollection<ClasseTributariaVM> ClassesTributarias { get; } =
            new Presentation.Infra.Collections.ExtendedObservableCollection<ClasseTributariaVM>();

        /// <summary>
        /// Classes belonging to the regular CST; refilled each time IdCstRegularIbsCbs changes.
        /// </summary>
        public Presentation.Infra.Collections.ExtendedObservableCollection<ClasseTributariaVM> ClassesTributariasTributacaoRegular { get; } =
            new Presentation.Infra.Collections.ExtendedObservableCollection<ClasseTributariaVM>();
        #endregion

        #region Propriedades IBS/CBS
        #region CST e Classe Tributária
        /// <summary>
        /// Selected CST id. Changing it resets the class, reloads the class list and refreshes the
        /// CST-dependent flags.
        /// </summary>
        public int? IdCst
        {
            get => imposto.SituacaoTributaria?.Id;
            set
            {
                // Skipping equal values stops a rebinding from clearing the chosen class and
                // reloading the list.
                if (IdCst == value)
                    return;

                // An id with no cache match, including null, leaves SituacaoTributaria null, and
                // validaCst then reports it as required.
                var cst = CacheLocal.SituacoesTributarias.FirstOrDefault(c => c.Id == value);

                // A new DTO is built from the cache entry, so later changes to
                // imposto.SituacaoTributaria do not touch the cached object.
                imposto.SituacaoTributaria = cst == null
                    ? null
                    : new SituacaoTributariaDTO
                    {
                        Id = cst.Id,
                        Descricao = cst.Descricao,
                        Cst = cst.Cst,
                        IsIbsCbs = cst.IsIbsCbs,
                        IsIbsCbsMono = cst.IsIbsCbsMono,
                        IsRed = cst.IsRed,
                        IsDif = cst.IsDif,
                        IsTransfCred = cst.IsTransfCred,
                        IsCredPresIBSZFM = cst.IsCredPresIBSZFM
                    };

                // Validated right after storing so the CST error reflects the new value.
                validaCst();

                // Clearing the class runs its setter when a class was chosen. validaClassTrib adds
                // a missing-class error, and calculaIbsCbs wipes the result groups because the
                // class code is now null. The next line drops that error, so a new CST does not
                // flag the class field until the form is saved.
                IdClassTribIbsCbs = null;
                RemoveErrors(nameof(IdClassTribIbsCbs));

                // Runs after the new CST is stored, because its filter reads
                // imposto.SituacaoTributaria?.Id.
                carregaClassesTributarias();
                // This setter never calls NotifyAll itself, so the flags that depend on the CST
                // are raised explicitly here.
                notify(nameof(IsClasseTributariaVisivel));
                notify(nameof(IsDiferimento));
                notify(nameof(IsReducao));
                notify(nameof(IsRegimeGeral));
                notify(nameof(IsRegimeMonofasico));
                notify(nameof(IsTransferenciaDeCredito));
                notify(nameof(IsCreditoPresumidoZfm));

            }
        }


        /// <summary>
        /// Selected class id. Storing a class is the step that starts a calculation through
        /// calculaIbsCbs.
        /// </summary>
        public int? IdClassTribIbsCbs
        {
            get => imposto.ClasseTributaria?.Id;
            set
            {
                if (IdClassTribIbsCbs == value)
                    return;

                // Null or an id missing from the cache leaves ClasseTributaria null; calculaIbsCbs
                // then clears the result groups instead of calling the service.
                var classTrib = CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Id == value);

                // The cache's Descricao is stored as Nome, together with the Isg flags;
                // IsgTribRegular is the one this view model reads.
                imposto.ClasseTributaria = classTrib == null
                    ? null
                    : new ClasseTributariaDTO
                    {
                        Id = classTrib.Id,
                        Nome = classTrib.Descricao,
                        Codigo = classTrib.Codigo,
                        IsgCredPresOper = classTrib.IsgCredPresOper,
                        IsgMonoReten = classTrib.IsgMonoReten,
                        IsgMonoRet = classTrib.IsgMonoRet,
                        IsgMonoDif = classTrib.IsgMonoDif,
                        IsgMonoPadrao = classTrib.IsgMonoPadrao,
                        IsgTribRegular = classTrib.IsgTribRegular
                    };

                validaClassTrib();

                 // The regular pickers depend on the new class's IsgTribRegular, so their
                 // visibility is raised before the calculation starts.
                 notify(nameof(IsSituacaoTributariaRegularVisivel));
				 notify(nameof(IsClasseTributariaRegularVisivel));
                // Also runs when the class was cleared; in that case it only resets the result
                // groups and notifies.
                calculaIbsCbs();

            }
        }
        #endregion

        #region Tributação Regular
        /// <summary>
        /// Regular CST id. It creates the regime geral and tributação regular holders when they are
        /// absent, so the id has somewhere to live. It does not calculate, because the regular
        /// class is still needed.
        /// </summary>
        public int? IdCstRegularIbsCbs
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdSituacaoTributaria;
            set
            {
                if (IdCstRegularIbsCbs == value)
                    return;

                if (imposto.IbsCbsRegimeGeral == null)
                    imposto.IbsCbsRegimeGeral = new IbsCbsRegimeGeralDTO();

                if (imposto.IbsCbsRegimeGeral.TributacaoRegular == null)
                    imposto.IbsCbsRegimeGeral.TributacaoRegular = new IbsCbsTributacaoRegularDTO();

                imposto.IbsCbsRegimeGeral.TributacaoRegular.IdSituacaoTributaria = value;

                validaCstTributacaoRegular();
                // Reloads the regular classes using the id just stored.
                carregaClassesTributariasTributacaoRegular();
            }
        }

        /// <summary>
        /// Regular class id. It creates the same holders if needed and then calculates. Setting it
        /// back to null makes the second guard in calculaIbsCbs drop IbsCbsRegimeGeral, and with it
        /// the regular CST already chosen.
        /// </summary>
        public int? IdClassTribRegularIbsCbs
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdClasseTributaria;
            set
            {
                if (IdClassTribRegularIbsCbs == value)
                    return;

                if (imposto.IbsCbsRegimeGeral == null)
                    imposto.IbsCbsRegimeGeral = new IbsCbsRegimeGeralDTO();

                if (imposto.IbsCbsRegimeGeral.TributacaoRegular == null)
                    imposto.IbsCbsRegimeGeral.TributacaoRegular = new IbsCbsTributacaoRegularDTO();

                imposto.IbsCbsRegimeGeral.TributacaoRegular.IdClasseTributaria = value;

                validaClassTribTributacaoRegular();
                calculaIbsCbs();
            }
        }
        #endregion
        #endregion

        #region Regime Geral
        #region Base de Cálculo e Alíquota IBS/CBS
        /// <summary>
        /// Calculation base. It reads 0 when there is no regime geral group, and the setter expects
        /// that group to exist.
        /// </summary>
        public decimal ValorBcIbsCbs
        {
            get => imposto.IbsCbsRegimeGeral?.ValorBcIbsCbs ?? 0M;
            set
            {
                if (ValorBcIbsCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.ValorBcIbsCbs = value;

                // Copied into the request so the calculation that follows uses the new base.
                parametrosCalculo.itens[0].baseCalculo = value; 

                calculaIbsCbs();
            }
        }
        /// <summary>
        /// Sum of the group's ValorIbs and the CBS ValorTributo. For 12.50 and 7.30 it gives 19.80,
        /// and with no regime geral both terms fall back to 0, so it never reads null.
        /// </summary>
        public decimal? ValorIbsCbs => (imposto.IbsCbsRegimeGeral?.ValorIbs ?? 0M) + (imposto.IbsCbsRegimeGeral?.Cbs.ValorTributo ?? 0M);
        #endregion

        #region IBS UF
        /// <summary>
        /// Rate edits stay local. The changed group goes to IbsCbsHelper.CalculaFechamento and
        /// NotifyAll makes the view reread every field, with no call to the calculator service. The
        /// deferral, refund and reduction setters of IBS UF, IBS Município and CBS all follow this
        /// pattern.
        /// </summary>
        public decimal AliquotaIbsUf
        {
            // Only IbsCbsRegimeGeral is null-checked here; IbsDaUF is expected to exist whenever
            // the group does.
            get => imposto.IbsCbsRegimeGeral?.IbsDaUF.Aliquota ?? 0M;
            set
            {
                if (AliquotaIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDaUF.Aliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        /// <summary>
        /// Writes into the Diferido sub-object, which must already exist. The getter reads 0 when
        /// any level is missing.
        /// </summary>
        public decimal PercDiferimentoIbsUf
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDaUF?.Diferido?.PercDiferimento ?? 0M;
            set
            {
                if (PercDiferimentoIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDaUF.Diferido.PercDiferimento = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }
        /// <summary>
        /// Read-only; the value is taken from the group as it stands after CalculaFechamento or a
        /// service calculation.
        /// </summary>
        public decimal ValorDiferimentoIbsUf => imposto.IbsCbsRegimeGeral?.IbsDaUF?.Diferido?.ValorDiferimento ?? 0M;

        /// <summary>
        /// Nullable, unlike the rate fields, so an absent refund reads null rather than 0.
        /// </summary>
        public decimal? ValorDevolucaoTributoIbsUf
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDaUF.ValorDevolucaoTributo;
            set
            {
                if (ValorDevolucaoTributoIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDaUF.ValorDevolucaoTributo = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        /// <summary>
        /// Writes into ReducaoDeAliquota, which must already exist. The effective rate below is
        /// read back from the same sub-object.
        /// </summary>
        public decimal PercReducaoAliquotaIbsUf
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDaUF.ReducaoDeAliquota?.PercReducaoAliquota ?? 0M;
            set
            {
                if (PercReducaoAliquotaIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDaUF.ReducaoDeAliquota.PercReducaoAliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }
        public decimal AliquotaEfetivaIbsUf => imposto.IbsCbsRegimeGeral?.IbsDaUF.ReducaoDeAliquota?.AliquotaEfetiva ?? 0M;

        /// <summary>
        /// Null, not 0, when there is no regime geral group.
        /// </summary>
        public decimal? ValorIbsUf => imposto.IbsCbsRegimeGeral?.IbsDaUF.ValorTributo;
        #endregion

        #region IBS Municipio
        /// <summary>
        /// Same local closing pattern as the UF fields, applied to IbsDoMunicipio.
        /// </summary>
        public decimal AliquotaIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio.Aliquota ?? 0M;
            set
            {
                if (AliquotaIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDoMunicipio.Aliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        public decimal PercDiferimentoIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio?.Diferido?.PercDiferimento ?? 0M;
            set
            {
                if (PercDiferimentoIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDoMunicipio.Diferido.PercDiferimento = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }
        /// <summary>
        /// Reads 0 when the group, the município part or its Diferido sub-object is missing.
        /// </summary>
        public decimal ValorDiferimentoIbsMunicipio => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio?.Diferido?.ValorDiferimento ?? 0M;

        public decimal? ValorDevolucaoTributoIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio.ValorDevolucaoTributo;
            set
            {
                if (ValorDevolucaoTributoIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDoMunicipio.ValorDevolucaoTributo = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        /// <summary>
        /// Expects IbsDoMunicipio.ReducaoDeAliquota to exist before a value is written.
        /// </summary>
        public decimal PercReducaoAliquotaIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio.ReducaoDeAliquota?.PercReducaoAliquota ?? 0M;
            set
            {
                if (PercReducaoAliquotaIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.IbsDoMunicipio.ReducaoDeAliquota.PercReducaoAliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }
        public decimal AliquotaEfetivaIbsMunicipio => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio.ReducaoDeAliquota?.AliquotaEfetiva ?? 0M;

        public decimal? ValorIbsMunicipio => imposto.IbsCbsRegimeGeral?.IbsDoMunicipio.ValorTributo;
        #endregion

        #region CBS
        /// <summary>
        /// CBS counterpart of the UF and município fields; its ValorTributo also feeds ValorIbsCbs.
        /// </summary>
        public decimal AliquotaCbs
        {
            get => imposto.IbsCbsRegimeGeral?.Cbs.Aliquota ?? 0M;
            set
            {
                if (AliquotaCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.Cbs.Aliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        public decimal PercDiferimentoCbs
        {
            get => imposto.IbsCbsRegimeGeral?.Cbs?.Diferido?.PercDiferimento ?? 0M;
            set
            {
                if (PercDiferimentoCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.Cbs.Diferido.PercDiferimento = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }
        public decimal ValorDiferimentoCbs => imposto.IbsCbsRegimeGeral?.Cbs?.Diferido?.ValorDiferimento ?? 0M;

        /// <summary>
        /// Like the other refund fields, it stays null when unset and closes the group locally when
        /// changed.
        /// </summary>
        public decimal? ValorDevolucaoTributoCbs
        {
            get => imposto.IbsCbsRegimeGeral?.Cbs.ValorDevolucaoTributo;
            set
            {
                if (ValorDevolucaoTributoCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.Cbs.ValorDevolucaoTributo = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        public decimal PercReducaoAliquotaCbs
        {
            get => imposto.IbsCbsRegimeGeral?.Cbs.ReducaoDeAliquota?.PercReducaoAliquota ?? 0M;
            set
            {
                if (PercReducaoAliquotaCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.Cbs.ReducaoDeAliquota.PercReducaoAliquota = value;
                IbsCbsHelper.CalculaFechamento(imposto.IbsCbsRegimeGeral);
                NotifyAll();
            }
        }

        public decimal AliquotaEfetivaCbs => imposto.IbsCbsRegimeGeral?.Cbs.ReducaoDeAliquota?.AliquotaEfetiva ?? 0M;

        public decimal? ValorCbs => imposto.IbsCbsRegimeGeral?.Cbs.ValorTributo;
        #endregion
        #endregion

        #region Tributação Regular
        #region IBS UF
        /// <summary>
        /// Regular-taxation amounts are plain writes with no recalculation, validation or
        /// notification. They expect TributacaoRegular to exist, which choosing the regular CST or
        /// class ensures.
        /// </summary>
        public decimal? AliquotaRegularIbsUf
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.AliquotaIbsUf;
            set
            {
                if (AliquotaRegularIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.AliquotaIbsUf = value;
            }
        }
        /// <summary>
        /// Stored as entered; nothing in this view model derives it from the regular rate.
        /// </summary>
        public decimal? ValorRegularIbsUf
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.ValorIbsUf;
            set
            {
                if (ValorRegularIbsUf == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.ValorIbsUf = value;
            }
        }
        #endregion

        #region IBS Municipio
        /// <summary>
        /// Same plain write for the município rate inside TributacaoRegular.
        /// </summary>
        public decimal? AliquotaRegularIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.AliquotaIbsMunicipio;
            set
            {
                if (AliquotaRegularIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.AliquotaIbsMunicipio = value;
            }
        }
        public decimal? ValorRegularIbsMunicipio
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.ValorIbsMunicipio;
            set
            {
                if (ValorRegularIbsMunicipio == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.ValorIbsMunicipio = value;
            }
        }
        #endregion

        #region CBS
        /// <summary>
        /// Same plain write for the CBS rate inside TributacaoRegular.
        /// </summary>
        public decimal? AliquotaRegularCbs
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.AliquotaCbs;
            set
            {
                if (AliquotaRegularCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.AliquotaCbs = value;
            }
        }
        public decimal? ValorRegularCbs
        {
            get => imposto.IbsCbsRegimeGeral?.TributacaoRegular?.ValorCbs;
            set
            {
                if (ValorRegularCbs == value)
                    return;

                imposto.IbsCbsRegimeGeral.TributacaoRegular.ValorCbs = value;
            }
        }
        #endregion
        #endregion

        #region Crédito Presumido da Operação
        /// <summary>
        /// Expects CreditoPresumidoOperacao to exist; unlike the code setter below, it does not
        /// create the group.
        /// </summary>
        public decimal? ValorBaseDeCalculoCreditoPresumidoOperacao
        {
            get => imposto.CreditoPresumidoOperacao?.ValorBaseDeCalculo;
            set
            {
                if (ValorBaseDeCalculoCreditoPresumidoOperacao == value)
                    return;

                imposto.CreditoPresumidoOperacao.ValorBaseDeCalculo = value;
            }
        }

        /// <summary>
        /// The only setter in this region that creates CreditoPresumidoOperacao when it is missing.
        /// </summary>
        public string CodigoCredPresOperacao
        {
            get => imposto.CreditoPresumidoOperacao?.Codigo;
            set
            {
                if (CodigoCredPresOperacao == value)
                    return;

                if (imposto.CreditoPresumidoOperacao == null)
                    imposto.CreditoPresumidoOperacao = new CreditoPresumidoOperacaoDTO();

                imposto.CreditoPresumidoOperacao.Codigo = value;
            }
        }
        #region IBS
        /// <summary>
        /// The IBS credit setters create CreditoPresumidoIbs on demand but still expect
        /// CreditoPresumidoOperacao to exist.
        /// </summary>
        public decimal? PercCredPresIbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoIbs?.PercentagemCredito;
            set
            {
                if (PercCredPresIbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs.PercentagemCredito = value;
            }
        }

        public decimal? ValorCredPresIbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoIbs?.ValorCredito;
            set
            {
                if (ValorCredPresIbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs.ValorCredito = value;
            }
        }

        /// <summary>
        /// Suspensive-condition credit value, stored beside the ordinary credit in the same
        /// sub-object.
        /// </summary>
        public decimal? ValorCredPresCondSusIbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoIbs?.ValorCreditoCondicaoSuspensiva;
            set
            {
                if (ValorCredPresCondSusIbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs.ValorCreditoCondicaoSuspensiva = value;
            }
        }
        #endregion

        #region CBS
        /// <summary>
        /// The CBS credit setters mirror the IBS ones, creating CreditoPresumidoCbs on demand
        /// inside an existing operação group.
        /// </summary>
        public decimal? PercCredPresCbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoCbs?.PercentagemCredito;
            set
            {
                if (PercCredPresCbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs.PercentagemCredito = value;
            }
        }

        public decimal? ValorCredPresCbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoCbs?.ValorCredito;
            set
            {
                if (ValorCredPresCbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs.ValorCredito = value;
            }
        }

        public decimal? ValorCredPresCondSusCbs
        {
            get => imposto.CreditoPresumidoOperacao?.CreditoPresumidoCbs?.ValorCreditoCondicaoSuspensiva;
            set
            {
                if (ValorCredPresCondSusCbs == value)
                    return;

                if (imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs == null)
                    imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs = new CreditoPresumidoDTO();

                imposto.CreditoPresumidoOperacao.CreditoPresumidoCbs.ValorCreditoCondicaoSuspensiva = value;
            }
        }
        #endregion
        #endregion

        #region Regime Monofasia
        #region IBS/CBS Monofasia
        #region Padrão
        /// <summary>
        /// Monofásico fields are pass-through writes with no recalculation. Each expects
        /// IbsCbsMonofasico and its sub-group to be present, and each getter returns null when
        /// either is missing.
        /// </summary>
        public decimal? QBcMonofasia
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao?.QuantidadeTributada;
            set
            {
                if (QBcMonofasia == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoPadrao.QuantidadeTributada = value;
            }
        }

        /// <summary>
        /// Ad rem IBS rate of the padrão sub-group; the matching value is stored separately and not
        /// derived here.
        /// </summary>
        public decimal? AliquotaAdRemIbs
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao?.AliquotaIbs;
            set
            {
                if (AliquotaAdRemIbs == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoPadrao.AliquotaIbs = value;
            }
        }

        public decimal? ValorIbsMonofasico
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao?.ValorIbs;
            set
            {
                if (ValorIbsMonofasico == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoPadrao.ValorIbs = value;
            }
        }


        public decimal? AliquotaAdRemCbs
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao?.AliquotaCbs;
            set
            {
                if (AliquotaAdRemCbs == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoPadrao.AliquotaCbs = value;
            }
        }

        public decimal? ValorCbsMonofasica
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoPadrao?.ValorCbs;
            set
            {
                if (ValorCbsMonofasica == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoPadrao.ValorCbs = value;
            }
        }
        #endregion

        #region Sujeito a Retenção
        /// <summary>
        /// Same shape for the sub-group subject to retention.
        /// </summary>
        public decimal? QBcMonofasiaRetencao
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao?.QuantidadeTributada;
            set
            {
                if (QBcMonofasiaRetencao == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoSujeitoARetencao.QuantidadeTributada = value;
            }
        }

        public decimal? AliquotaAdRemIbsRetencao
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao?.AliquotaIbs;
            set
            {
                if (AliquotaAdRemIbsRetencao == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoSujeitoARetencao.AliquotaIbs = value;
            }
        }

        public decimal? ValorIbsMonofasicoRetencao
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao?.ValorIbs;
            set
            {
                if (ValorIbsMonofasicoRetencao == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoSujeitoARetencao.ValorIbs = value;
            }
        }


        public decimal? AliquotaAdRemCbsRetencao
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao?.AliquotaCbs;
            set
            {
                if (AliquotaAdRemCbsRetencao == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoSujeitoARetencao.AliquotaCbs = value;
            }
        }

        public decimal? ValorCbsMonofasicaRetencao
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoSujeitoARetencao?.ValorCbs;
            set
            {
                if (ValorCbsMonofasicaRetencao == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoSujeitoARetencao.ValorCbs = value;
            }
        }
        #endregion

        #region Retido Anteriormente
        /// <summary>
        /// Same shape for the sub-group retained earlier.
        /// </summary>
        public decimal? QBcMonofasiaRetida
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente?.QuantidadeTributada;
            set
            {
                if (QBcMonofasiaRetida == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoRetidoAnteriormente.QuantidadeTributada = value;
            }
        }

        public decimal? AliquotaAdRemIbsRetida
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente?.AliquotaIbs;
            set
            {
                if (AliquotaAdRemIbsRetida == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoRetidoAnteriormente.AliquotaIbs = value;
            }
        }

        public decimal? ValorIbsMonofasicoRetido
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente?.ValorIbs;
            set
            {
                if (ValorIbsMonofasicoRetido == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoRetidoAnteriormente.ValorIbs = value;
            }
        }

        public decimal? AliquotaAdRemCbsRetida
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente?.AliquotaCbs;
            set
            {
                if (AliquotaAdRemCbsRetida == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoRetidoAnteriormente.AliquotaCbs = value;
            }
        }

        public decimal? ValorCbsMonofasicaRetida
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoRetidoAnteriormente?.ValorCbs;
            set
            {
                if (ValorCbsMonofasicaRetida == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoRetidoAnteriormente.ValorCbs = value;
            }
        }
        #endregion

        #region Diferido
        /// <summary>
        /// The deferral percentage is stored in the diferido sub-group's AliquotaIbs field, and the
        /// CBS one below in AliquotaCbs.
        /// </summary>
        public decimal? PercDiferimentoIbsMonofasia
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoDiferido?.AliquotaIbs;
            set
            {
                if (PercDiferimentoIbsMonofasia == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoDiferido.AliquotaIbs = value;
            }
        }

        public decimal? ValorIbsMonofasicoDiferido
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoDiferido?.ValorIbs;
            set
            {
                if (ValorIbsMonofasicoDiferido == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoDiferido.ValorIbs = value;
            }
        }

        public decimal? PercDiferimentoCbsMonofasia
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoDiferido?.AliquotaCbs;
            set
            {
                if (PercDiferimentoCbsMonofasia == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoDiferido.AliquotaCbs = value;
            }
        }

        public decimal? ValorCbsMonofasicaDiferida
        {
            get => imposto.IbsCbsMonofasico?.IbsCbsMonofasicoDiferido?.ValorCbs;
            set
            {
                if (ValorCbsMonofasicaDiferida == value)
                    return;

                imposto.IbsCbsMonofasico.IbsCbsMonofasicoDiferido.ValorCbs = value;
            }
        }
        #endregion

        /// <summary>
        /// Read-only totals taken from the monofásico group; nothing in this view model sums the
        /// sub-groups, and both read null without the group.
        /// </summary>
        public decimal? TotalIbsMonofasico => imposto.IbsCbsMonofasico?.TotalIbsMonofasico;

        public decimal? TotalCbsMonofasico => imposto.IbsCbsMonofasico?.TotalCbsMonofasico;
        #endregion
        #endregion

        #region Transferência de Crédito
        /// <summary>
        /// Transfer values read 0 when the group is absent, and each setter expects the group to
        /// exist.
        /// </summary>
        public decimal ValorIbsTransferido
        {
            get => imposto.TransferenciaDeCredito?.ValorIbs ?? 0M;
            set
            {
                if (ValorIbsTransferido == value)
                    return;

                imposto.TransferenciaDeCredito.ValorIbs = value;
            }
        }

        public decimal ValorCbsTransferido
        {
            get => imposto.TransferenciaDeCredito?.ValorCbs ?? 0M;
            set
            {
                if (ValorCbsTransferido == value)
                    return;

                imposto.TransferenciaDeCredito.ValorCbs = value;
            }
        }
        #endregion

        #region Credito Presumido IBS ZFM
        /// <summary>
        /// ZFM fields follow the same rule: a null-safe getter and a setter that writes into an
        /// existing group.
        /// </summary>
        public string TipoCredPresIbsZfm
        {
            get => imposto.CreditoPresumidoIbsZfm?.Tipo;
            set
            {
                if (TipoCredPresIbsZfm == value)
                    return;

                imposto.CreditoPresumidoIbsZfm.Tipo = value;
            }
        }

        public decimal ValorCredPresIbsZfm
        {
            get => imposto.CreditoPresumidoIbsZfm?.Valor ?? 0M;
            set
            {
                if (ValorCredPresIbsZfm == value)
                    return;

                imposto.CreditoPresumidoIbsZfm.Valor = value;
            }
        }
        #endregion
        #endregion


        #region Constructor
        /// <summary>
        /// Stores the shared DTOs and fills the pickers. No calculation runs here, so any result
        /// groups already present in imposto are shown as received.
        /// </summary>
        public IBSCBSViewModel(IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta)
        {
            this.imposto = imposto;
            this.parametrosCalculo = parametrosCalculo;
            this.isModoConsulta = isModoConsulta;

            carregaSituacoesTributarias();
            carregaSituacoesTributariasTributacaoRegular();

            // Class lists are only loaded for CSTs already stored, since both filters depend on
            // the stored ids.
            if (imposto.SituacaoTributaria != null)
                carregaClassesTributarias();

            if (imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdSituacaoTributaria != null)
                carregaClassesTributariasTributacaoRegular();
        }

        #endregion

        #region Métodos
        /// <summary>
        /// Returns true only when every required selection is present. Any failure, including the
        /// validation exception, is shown to the user and reported as false.
        /// </summary>
        public bool Salva()
        {
            try
            {
                // validaFormulario throws when any check fails, so the message reaches the user
                // through the catch.
                validaFormulario();
                if (HasErrors)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return false;
            }
            finally
            {
                // Restores the cursor even though validation never set the wait cursor.
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Builds the main CST list from the cache, keeping only CSTs that have at least one NF-e
        /// class, ordered by code.
        /// </summary>
        private void carregaSituacoesTributarias()
        {
            try
            {
                viewServices.ShowWaitCursor();

                // Groups NF-e classes by their CST id; the lookup is only used to ask whether a
                // CST has such a class.
                var classesTributariasLookup =
                    CacheLocal
                    .ClassesTributarias
                    .Where(c => c.IsNFe)
                    .ToLookup(c => c.IdCST);

                // A CST whose id appears in no NF-e class is left out, even if it has NFS-e
                // classes that carregaClassesTributarias would accept.
                var situacoesTributarias =
                    CacheLocal
                    .SituacoesTributarias
                    .Where(s => classesTributariasLookup.Contains(s.Id))
                    .OrderBy(s => s.Cst)
                    .Select(s => new SituacaoTributariaVM(s));

                // ToList runs the query inside the try, so a cache error is caught here and the
                // list keeps its previous contents.
                SituacoesTributarias.Replace(situacoesTributarias.ToList());
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Lists every cached CST by code, with no class filter, for the regular picker.
        /// </summary>
        private void carregaSituacoesTributariasTributacaoRegular()
        {
            try
            {
                viewServices.ShowWaitCursor();

                var situacoesTributarias =
                    CacheLocal
                    .SituacoesTributarias
                    .OrderBy(s => s.Cst)
                    .Select(s => new SituacaoTributariaVM(s));

                SituacoesTributariasTributacaoRegular.Replace(situacoesTributarias.ToList());
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Accepts NF-e or NFS-e classes of the selected CST, ordered by code.
        /// </summary>
        private void carregaClassesTributarias()
        {
            try
            {
                viewServices.ShowWaitCursor();

                var classesTributarias =
                    CacheLocal
                    .ClassesTributarias
                    .Where(c => (c.IsNFe || c.IsNFSe) && c.IdCST == imposto.SituacaoTributaria?.Id)
                    .OrderBy(c => c.Codigo)
                    .Select(c => new ClasseTributariaVM(c));
                ClassesTributarias.Replace(classesTributarias.ToList());
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Same filter as the main class list, keyed on the regular CST id instead.
        /// </summary>
        private void carregaClassesTributariasTributacaoRegular()
        {
            try
            {
                viewServices.ShowWaitCursor();

                var classesTributarias =
                    CacheLocal
                    .ClassesTributarias
                    .Where(c => (c.IsNFe || c.IsNFSe) && c.IdCST == IdCstRegularIbsCbs)
                    .OrderBy(c => c.Codigo)
                    .Select(c => new ClasseTributariaVM(c));
                ClassesTributariasTributacaoRegular.Replace(classesTributarias.ToList());
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }

        /// <summary>
        /// Re-runs the four required-selection checks and throws if any of them left an error.
        /// </summary>
        private void validaFormulario()
        {
            // Clears every error in the base store, including ones not produced by these checks,
            // before running them again.
            errors.Clear();

            validaCst();
            validaClassTrib();
            validaCstTributacaoRegular();
            validaClassTribTributacaoRegular();

            if (HasErrors)
                throw new Exception("O formulário contém erros. Verifique os campos obrigatórios!");
        }

        /// <summary>
        /// Removes and then re-adds the error, so repeated calls never stack duplicate messages for
        /// the same property.
        /// </summary>
        private void validaCst()
        {
            RemoveErrors(nameof(IdCst));

            if (imposto.SituacaoTributaria == null)
            {
                AddError(nameof(IdCst), "A situação tributária é obrigatória");
                RaiseErrorsChanged(nameof(IdCst));
            }
        }

        /// <summary>
        /// Same pattern for the main class, which is always required.
        /// </summary>
        private void validaClassTrib()
        {
            RemoveErrors(nameof(IdClassTribIbsCbs));

            if (imposto.ClasseTributaria == null)
            {
                AddError(nameof(IdClassTribIbsCbs), "A classe tributária é obrigatória");
                RaiseErrorsChanged(nameof(IdClassTribIbsCbs));
            }
        }

        /// <summary>
        /// Required only while the selected class has IsgTribRegular; otherwise the earlier error
        /// is removed and nothing is demanded.
        /// </summary>
        private void validaCstTributacaoRegular()
        {
            RemoveErrors(nameof(IdCstRegularIbsCbs));

            if (!IsSituacaoTributariaRegularVisivel) return;

            if (imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdSituacaoTributaria == null)
            {
                AddError(nameof(IdCstRegularIbsCbs), "A situação tributária da tributação regular é obrigatória");
                RaiseErrorsChanged(nameof(IdCstRegularIbsCbs));
            }
        }

        /// <summary>
        /// Same conditional rule for the regular class.
        /// </summary>
        private void validaClassTribTributacaoRegular()
        {
            RemoveErrors(nameof(IdClassTribRegularIbsCbs));

            if (!IsSituacaoTributariaRegularVisivel) return;

            if (imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdClasseTributaria == null)
            {
                AddError(nameof(IdClassTribRegularIbsCbs), "A classe tributária da tributação regular é obrigatória");
                RaiseErrorsChanged(nameof(IdClassTribRegularIbsCbs));
            }
        }

        /// <summary>
        /// Sends the current selections to the calculator and copies the mapped result into
        /// imposto. Every failure path shows the error and ends with the cursor restored.
        /// </summary>
        private void calculaIbsCbs()
        {
            try
            {
                // Não calcula se CST ou classe tributária não estiver selecionada
                if (imposto.SituacaoTributaria?.Cst == null || imposto.ClasseTributaria?.Codigo == null)
                {
                    // The five result groups are dropped together so no value from an earlier CST
                    // or class survives.
                    imposto.IbsCbsRegimeGeral = null;
                    imposto.CreditoPresumidoOperacao = null;
                    imposto.CreditoPresumidoIbsZfm = null;
                    imposto.IbsCbsMonofasico = null;
                    imposto.TransferenciaDeCredito = null;
                    NotifyAll();
                    return;
                }

                // Não calcula se classe tributária for tributação regular, mas não tiver tributação regular selecionada na tela
                if (imposto.ClasseTributaria.IsgTribRegular &&
                    (imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdSituacaoTributaria == null || imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdClasseTributaria == null))
                {
                    // Because TributacaoRegular sits inside IbsCbsRegimeGeral, this reset also
                    // discards a regular CST chosen without its class.
                    imposto.IbsCbsRegimeGeral = null;
                    imposto.CreditoPresumidoOperacao = null;
                    imposto.CreditoPresumidoIbsZfm = null;
                    imposto.IbsCbsMonofasico = null;
                    imposto.TransferenciaDeCredito = null;
                    NotifyAll();
                    return;
                }

                // Only the first request item is filled, and CST and class are sent as codes, not
                // ids.
                parametrosCalculo.itens[0].cst = imposto.SituacaoTributaria?.Cst;

                parametrosCalculo.itens[0].cClassTrib = imposto.ClasseTributaria?.Codigo;

                // Regular ids are translated to cache codes, and an id missing from the cache
                // sends null for that code. For example, IdSituacaoTributaria 7 sends the Cst of
                // the cache entry whose Id is 7.
                parametrosCalculo.itens[0].tributacaoRegular = imposto.IbsCbsRegimeGeral?.TributacaoRegular != null
                    ? new ParametrosCalculoDTO.TributacaoRegularDTO
                    {
                        cst = imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdSituacaoTributaria != null
                            ? CacheLocal.SituacoesTributarias.FirstOrDefault(s => s.Id == imposto.IbsCbsRegimeGeral.TributacaoRegular.IdSituacaoTributaria)?.Cst
                            : null,
                        cClassTrib = imposto.IbsCbsRegimeGeral?.TributacaoRegular?.IdClasseTributaria != null
                            ? CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Id == imposto.IbsCbsRegimeGeral.TributacaoRegular.IdClasseTributaria)?.Codigo
                            : null
                    }
                    : null;

                viewServices.ShowWaitCursor();

                // Posts the whole parameter object as JSON to the regime-geral route; both the
                // result and an error body arrive in response.Dados.
                var response = CalculadoraRestClient.Post("calculadora/regime-geral", 
                    JsonConvert.SerializeObject(parametrosCalculo));

                viewServices.ShowWaitCursor();

                if (!response.IsSucesso)
                {
                    // The error body supplies detail for the message, and the groups are cleared
                    // first so the screen shows nothing from the failed call.
                    var erroCalculo = JsonConvert.DeserializeObject<ErroCalculoDTO>(response.Dados);

                    imposto.IbsCbsRegimeGeral = null;
                    imposto.CreditoPresumidoOperacao = null;
                    imposto.CreditoPresumidoIbsZfm = null;
                    imposto.IbsCbsMonofasico = null;
                    imposto.TransferenciaDeCredito = null;
                    NotifyAll();

                    // Thrown inside the try, so it ends in the same ShowError path as any other
                    // failure.
                    throw new Exception(erroCalculo.detail);
                }
                
                var resultado = JsonConvert.DeserializeObject<ResultadoCalculoDTO>(response.Dados);

                // The mapped IbsCbs is copied into the existing imposto instance, which keeps the
                // caller's reference valid; NotifyAll then refreshes every bound field.
                IbsCbsDTO.Copia(new ResultadoCalculoMapper().Map(resultado).IbsCbs, imposto);
                NotifyAll();
            }
            catch (Exception ex)
            {
                viewServices.ShowError(ex);
                return;
            }
            finally
            {
                viewServices.ShowDefaultCursor();
            }
        }
        #endregion

        #region Classes Relacionadas
        /// <summary>
        /// Picker item wrapping a CST DTO. Id is the selected value and CodigoEDescricao the text;
        /// for example, Cst "10" with Descricao "Exemplo" shows "10 - Exemplo".
        /// </summary>
        public class SituacaoTributariaVM : VmBase
        {
            public SituacaoTributariaDTO Situacao { get; }
            public int Id => Situacao.Id;
            public string CodigoEDescricao => $"{Situacao.Cst} - {Situacao.Descricao}";

            public SituacaoTributariaVM(SituacaoTributariaDTO situacao) => this.Situacao = situacao;
        }

        /// <summary>
        /// Picker item wrapping a class DTO, showing its code and Nome joined by " - ".
        /// </summary>
        public class ClasseTributariaVM : VmBase
        {
            public ClasseTributariaDTO Classe { get; }
            public int Id => Classe.Id;
            public string CodigoENome => $"{Classe.Codigo} - {Classe.Nome}";

            public ClasseTributariaVM(ClasseTributariaDTO classe) => this.Classe = classe;
        }
        #endregion
    }
}
