/*
 * Edits the IPI tax fields of an IpiDTO for a form, and every setter writes straight into the DTO
 * passed to the constructor. Changing the rate or the calculation base recomputes ValorIpi and
 * revalidates that field. The read-only flag controls whether the save button shows and what the
 * cancel button says. Salva only reruns the full validation and reports whether the base class
 * holds errors, and exceptions are shown through viewServices instead of propagating.
 */
using System;
using System.Collections.Generic;
using Constants.VO;
using DataTransfer.DTO;
using GRBase;
using GRBase.Interfaces;
using GRBase.viewModel;
using static DataTransfer.DTO.IpiDTO;

namespace GarraNo.ViewModels
{
    public class IpiViewModel : VmBase
    {
        private readonly IpiDTO ipi;
        /// <summary>
        /// Used only to reset the cursor and to show caught exceptions.
        /// </summary>
        private readonly IViewServices viewServices = new ViewServices();

        private bool _IsModoConsulta;

        /// <summary>
        /// The setter re-notifies IsBotaoSalvarVisivel and RotuloDoBotaoCancelar because both are
        /// computed from this flag and cannot raise changes themselves.
        /// </summary>
        public bool IsModoConsulta
        {
            get => _IsModoConsulta;
            set
            {
                if (_IsModoConsulta == value)
                    return;
                else
                    _IsModoConsulta = value;

                Notify(gn.IsBotaoSalvarVisivel);
                Notify(gn.RotuloDoBotaoCancelar);
                Notify(gn.IsModoConsulta);
            }
        }
        
        public bool IsBotaoSalvarVisivel => !IsModoConsulta;

        public string RotuloDoBotaoCancelar
        {
            get
            {
                if (IsModoConsulta)
                    return "FECHAR";
                else
                    return "CANCELAR";
            }
        }

        /// <summary>
        /// Calls CstIpiVO.Situacoes on every read, so nothing is cached here.
        /// </summary>
        public List<CstIpiVO> OpcoesDeCstIpi => CstIpiVO.Situacoes();

        public string CEnqIpi
        {
            get => ipi.CEnqIpi;
            set
            {
                if (string.Equals(CEnqIpi, value, StringComparison.Ordinal))
                    return;
                else
                    ipi.CEnqIpi = value;

                Notify(gn.CEnqIpi);
            }
        }

        public string CstIpi
        {
            get => ipi.CstIpi;
            set
            {
                if (string.Equals(CstIpi, value, StringComparison.Ordinal))
                    return;
                else
                    ipi.CstIpi = value;

                Notify(gn.CstIpi);
            }
        }


        /// <summary>
        /// The new rate is stored before it is validated. An out-of-range value therefore stays in
        /// the DTO with an error attached, and ValorIpi is still recomputed from it.
        /// </summary>
        public decimal AliquotaIpi
        {
            get => ipi.AliquotaIpi;
            set
            {
                if (decimal.Equals(AliquotaIpi, value))
                    return;
                else
                    ipi.AliquotaIpi = value;

                validaAliquotaIpi();
                // ValorIpi = base × rate / 100, rounded to 2 places with banker's rounding. Base
                // 200 and rate 7.5 give 15.00, while base 0.25 and rate 50 give 0.125, which
                // rounds to 0.12. The DTO is written directly, which skips ValorIpi's setter, so
                // the notify call below is needed.
                ipi.ValorIpi = decimal.Round(ipi.BaseCalculoIpi * (ipi.AliquotaIpi / 100), 2, MidpointRounding.ToEven);

                notify(nameof(ValorIpi));
                Notify(gn.AliquotaIpi);
            }
        }

        public decimal BaseCalculoIpi
        {
            get => ipi.BaseCalculoIpi;
            set
            {
                if (decimal.Equals(BaseCalculoIpi, value))
                    return;
                else
                    ipi.BaseCalculoIpi = value;

                validaBaseCalculoIpi();
                // Same formula as in AliquotaIpi, so a base of 0 gives 0.00 at any rate.
                ipi.ValorIpi = decimal.Round(ipi.BaseCalculoIpi * (ipi.AliquotaIpi / 100), 2, MidpointRounding.ToEven);

                notify(nameof(ValorIpi));
                Notify(gn.BaseCalculoIpi);
            }
        }

        /// <summary>
        /// Any later change of rate or base overwrites a value typed here with the computed one.
        /// </summary>
        public decimal ValorIpi
        {
            get => ipi.ValorIpi;
            set
            {
                if (decimal.Equals(ValorIpi, value))
                    return;
                else
                    ipi.ValorIpi = value;
                
                Notify(gn.ValorIpi);
            }
        }


        /// <summary>
        /// IsModoConsulta starts false, so passing false hits the setter's early return and raises
        /// no notifications.
        /// </summary>
        public IpiViewModel(IpiDTO ipi, bool isModoConsulta)
        {
            this.ipi = ipi;
            IsModoConsulta = isModoConsulta;
            viewServices.ShowDefaultCursor();
        }

        /// <summary>
        /// Goes through the CstIpi setter so the change is notified; if CstIpi is already null,
        /// nothing happens.
        /// </summary>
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

        /// <summary>
        /// Persists nothing. It returns true only when a fresh validation leaves no errors, and
        /// returns false after showing any exception.
        /// </summary>
        public bool Salva()
        {
            try
            {
                validaFormulario();

                return !HasErrors;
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
        /// Clears every stored error, not just the two fields checked below.
        /// </summary>
        private void validaFormulario()
        {
            errors.Clear();

            validaAliquotaIpi();
            validaBaseCalculoIpi();
        }

        /// <summary>
        /// Accepts 0 to 50 inclusive: -1 gets Mínimo 0%, 50.01 gets Máximo 50%, and 50 passes. The
        /// field's old errors are removed first, so at most one message remains.
        /// </summary>
        private void validaAliquotaIpi()
        {
            RemoveErrors(nameof(AliquotaIpi));

            if (this.ipi.AliquotaIpi < 0)
            {
                AddError(nameof(AliquotaIpi), "Mínimo 0%");
                RaiseErrorsChanged(nameof(AliquotaIpi));
                return;
            }
            else if (this.ipi.AliquotaIpi > 50)
            {
                AddError(nameof(AliquotaIpi), "Máximo 50%");
                RaiseErrorsChanged(nameof(AliquotaIpi));
            }
        }

        /// <summary>
        /// Only negative bases are rejected; zero passes.
        /// </summary>
        private void validaBaseCalculoIpi()
        {
            RemoveErrors(nameof(BaseCalculoIpi));

            if (this.ipi.BaseCalculoIpi < 0)
            {
                AddError(nameof(BaseCalculoIpi), "Valor negativo");
                RaiseErrorsChanged(nameof(BaseCalculoIpi));
            }
        }
    }
}
