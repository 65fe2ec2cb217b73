/*
 * Edits one installment of a grain sale contract through bindable properties that write straight
 * into the Parcela passed in and raise change notifications after each write. Setting Quantidade
 * recomputes ValorEstimado from the contract's sale price, and Salva validates before closing the
 * view with true; on failure the messages are shown and the view stays open.
 */
using System;
using System.Text;
using DataTransfer.DTO;
using Domain.valueObj;
using GRBase.generico;
using GRBase.viewModel;

namespace GarraNo.ViewModels
{
    public class ParcelaDeContratoDeVendaDeGraosViewModel : VmBase
    {
        #region Campos

        private readonly IView view;
        private readonly ContratoDeVendaDeGraosDTO contrato;
        private readonly ContratoDeVendaDeGraosDTO.Parcela parcela;

        #endregion

        #region Propriedades

        /// <summary>
        /// Enables editing ValorEstimado for every contract type except PrecoFixo.
        /// </summary>
        public bool IsValorEstimadoHabilitado
        {
            get
            {
                return contrato.Tipo != Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo;
            }
        }

        public string Data
        {
            get
            {
                // DateTime.MinValue means no date and shows as an empty string.
                if (parcela.Data == DateTime.MinValue)
                    return string.Empty;
                else
                    return parcela.Data.ToString("dd/MM/yyyy");
            }
            set
            {
                // Compares the formatted text, so retyping the same date raises no notification.
                if (Data.Equals(value))
                    return;

                parcela.Data = value.MyDateFormatAndParse();
                notifyThatValueHasChanged(nameof(Data));
            }
        }

        public int Quantidade
        {
            get
            {
                return parcela.Quantidade;
            }
            set
            {
                if (Quantidade == value)
                    return;

                parcela.Quantidade = value;
                // Example: PrecoDeVenda 120 and Quantidade 300 give (120 / 60) * 300 = 600,
                // overwriting any value typed into ValorEstimado earlier.
                parcela.ValorEstimado = (contrato.PrecoDeVenda / 60m) * parcela.Quantidade;
                notify(nameof(ValorEstimado));
                notifyThatValueHasChanged(nameof(Quantidade));
            }
        }

        public decimal ValorEstimado
        {
            get
            {
                return parcela.ValorEstimado;
            }
            set
            {
                if (ValorEstimado.Equals(value))
                    return;

                parcela.ValorEstimado = value;
                notifyThatValueHasChanged(nameof(ValorEstimado));
            }
        }

        #endregion

        #region Construtores

        public ParcelaDeContratoDeVendaDeGraosViewModel(IView view, ContratoDeVendaDeGraosDTO contrato, ContratoDeVendaDeGraosDTO.Parcela parcela)
        {
            this.view = view;
            this.contrato = contrato;
            this.parcela = parcela;
        }

        #endregion

        #region Métodos

        public void Salva()
        {
            try
            {
                // valida throws on invalid data, so Fecha(true) is reached only when every check
                // passes.
                valida();
                view.Fecha(true);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
        }

        private void valida()
        {
            StringBuilder errorMessage = new StringBuilder();

            // All checks run and collect their messages, so one exception reports every missing
            // field at once; zero counts as not informed.
            if (parcela.Data <= DateTime.MinValue)
                errorMessage.AppendLine("Data de vencimento não informada!");

            if (parcela.Quantidade <= 0)
                errorMessage.AppendLine("Quantidade não informada!");

            if (parcela.ValorEstimado <= 0m)
                errorMessage.AppendLine("Valor não informado!");

            if (errorMessage.Length > 0)
                throw new Exception(errorMessage.ToString());
        }

        #endregion
    }
}
