/*
 * Wraps an installment-rule DTO for a view. Its frequency, installment count, non-business-day
 * handling and remainder-adjustment settings are exposed as bindable properties that write
 * straight into the DTO and raise change notifications. The installment count is checked against a
 * minimum of 1 and a maximum from the system parameter cache, on each edit and again when
 * AplicaParcelamento runs. That method reports success only when no errors remain, and it shows
 * exceptions through the view services.
 */
using DataTransfer.DTO;
using static Facilities.Caches.Cache;
using GRBase.Interfaces;
using GRBase.viewModel;
using System;
using static Constants.Enumeration;

namespace GarraNo.ViewModels
{
    public class RegraDeParcelamentoViewModel : VmBase
    {
        /// <summary>
        /// The setters change this object directly, so every edit is visible to the code that
        /// passed it in.
        /// </summary>
        private readonly RegraDeParcelamentoDTO regra;
        private readonly IViewServices view = new GRBase.ViewServices();

        /// <summary>
        /// The count is hidden only when the frequency is JaVencida.
        /// </summary>
        public string VisibilidadeNumeroDeParcelas
        {
            get
            {
                return regra.FrequenciaDeVencimentos == FrequenciasDeVencimentosEnum.JaVencida ? "Collapsed" : "Visible";
            }
        }

        public int NumeroMaximoDeParcelas
        {
            get
            {
                // The cache is read on each access, so the maximum can change while the view model
                // is alive.
                return ParametroDeSistemaCache.ValorDeParametroAsInt("NUMERO_MAXIMO_DE_PARCELAS");
            }
        }

        public FrequenciasDeVencimentosEnum FrequenciaDeVencimentos
        {
            get
            {
                return regra.FrequenciaDeVencimentos;
            }
            set
            {
                if (FrequenciaDeVencimentos == value) { return; }
                regra.FrequenciaDeVencimentos = value;
                // With JaVencida the count is forced to 1 and its binding is notified, without
                // calling validaNumeroDeParcelas.
                if (regra.FrequenciaDeVencimentos == FrequenciasDeVencimentosEnum.JaVencida)
                {
                    regra.NumeroDeParcelas = 1;
                    notify(nameof(NumeroDeParcelas));
                }
                // Visibility is derived from the frequency, so it is re-notified on every change.
                notify(nameof(VisibilidadeNumeroDeParcelas));
                notify();
            }
        }

        public int NumeroDeParcelas
        {
            get
            {
                return regra.NumeroDeParcelas;
            }
            set
            {
                if (NumeroDeParcelas == value) { return; }
                regra.NumeroDeParcelas = value;
                // Invalid values such as 0 are still stored in the DTO; validation only records an
                // error for the binding to show.
                validaNumeroDeParcelas();
                notify();
            }
        }

        public FormasDeTratamentoDeDiasNaoUteisEnum FormaDeTratamentoDeDiasNaoUteis
        {
            get
            {
                return regra.FormaDeTratamentoDeDiasNaoUteis;
            }
            set
            {
                if (FormaDeTratamentoDeDiasNaoUteis == value) { return; }
                regra.FormaDeTratamentoDeDiasNaoUteis = value;
                notify();
            }
        }

        public FormasDeAjusteDeRestoDeDivisaoEnum FormaDeAjusteDeRestoDeDivisao
        {
            get
            {
                return regra.FormaDeAjusteDeRestoDeDivisao;
            }
            set
            {
                if (FormaDeAjusteDeRestoDeDivisao == value) { return; }
                regra.FormaDeAjusteDeRestoDeDivisao = value;
                notify();
            }
        }

        public RegraDeParcelamentoViewModel(RegraDeParcelamentoDTO regra)
        {
            this.regra = regra;
        }

        /// <summary>
        /// Returns false on validation errors or on an exception. The finally block restores the
        /// default cursor on every path, including right after the wait cursor is shown.
        /// </summary>
        public bool AplicaParcelamento()
        {
            try
            {
                validaFormulario();

                if (HasErrors)
                {
                    return false;
                }

                view.ShowWaitCursor();

                return true;
            }
            catch (Exception e)
            {
                view.ShowError(e);
                return false;
            }
            finally
            {
                view.ShowDefaultCursor();
            }
        }

        private void validaFormulario()
        {
            // Clears all errors, not just the installment-count ones, before validating again.
            errors.Clear();
            validaNumeroDeParcelas();
        }

        private void validaNumeroDeParcelas()
        {
            RemoveErrors(nameof(NumeroDeParcelas));
            // With a maximum of 12, a count of 0 gives "O mínimo é 1", 13 gives "O máximo é 12",
            // and 1 to 12 leave no error.
            if (regra.NumeroDeParcelas < 1)
            {
                AddError(nameof(NumeroDeParcelas), "O mínimo é 1");
                RaiseErrorsChanged(nameof(NumeroDeParcelas));
                return;
            }
            if (regra.NumeroDeParcelas > NumeroMaximoDeParcelas)
            {
                AddError(nameof(NumeroDeParcelas), $"O máximo é {NumeroMaximoDeParcelas}");
                RaiseErrorsChanged(nameof(NumeroDeParcelas));
            }
        }
    }
}
