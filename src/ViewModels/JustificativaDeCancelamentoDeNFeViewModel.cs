/*
 * Collects the text justifying an NF-e cancellation and checks its length before closing the view
 * with true; no service call is made, so the text is only kept in Justificativa. Editing the text
 * also notifies NumeroDeCaracteres so the live character count updates.
 */
using Facilities;
using GarraNo.Presenters;
using GRBase.viewModel;
using System;
using System.Text;

namespace GarraNo.ViewModels
{
    public class JustificativaDeCancelamentoDeNFeViewModel : VmBase
    {
        private readonly GRBase.generico.IView view;

        private string justificativa;
        public string Justificativa { get => justificativa; set { if (string.Equals(justificativa, value, StringComparison.Ordinal)) return; justificativa = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => NumeroDeCaracteres, () => Justificativa); notify(nameof(NumeroDeCaracteres)); } }
        /// <summary>
        /// Counts trimmed characters with a thousands separator: " abc " gives "3", and null gives
        /// "0".
        /// </summary>
        public string NumeroDeCaracteres { get => Justificativa?.Trim().Length.ToString("#,##0") ?? "0"; }

        public JustificativaDeCancelamentoDeNFeViewModel(GRBase.generico.IView view)
        {
            this.view = view;
        }

        public void Finaliza()
        {
            try
            {
                valida();
                view.Fecha(true);
            }
            catch (Exception ex)
            {
                view.showMessage(ex);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private void valida()
        {
            var sb = new StringBuilder();

            // The empty check uses the raw text while the limits use the trimmed text, so "   "
            // passes here and then fails the 15-character minimum.
            var hasJustificativa = !string.IsNullOrEmpty(Justificativa);

            if (!hasJustificativa)
                sb.AppendLine("Justificativa não informada!");
            // Limits are 15 to 255 trimmed characters; both messages are collected before one
            // exception is thrown.
            if (hasJustificativa && Justificativa.Trim().Length < 15)
                sb.AppendLine("A justificativa deve conter pelo menos 15 caracteres!");
            if (hasJustificativa && Justificativa.Trim().Length > 255)
                sb.AppendLine("A justificativa deve conter no máximo 255 caracteres!");

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }
    }
}
