/*
 * Collects the text of an NF-e correction letter and checks its length before closing the view
 * with true; no service call is made here. Editing the text also notifies NumeroDeCaracteres so
 * the live count updates.
 */
using Facilities;
using GarraNo.Presenters;
using GRBase.viewModel;
using System;
using System.Text;

namespace GarraNo.ViewModels
{
    public class TextoDeCartaDeCorrecaoDeNFeViewModel : VmBase
    {
        private readonly GRBase.generico.IView view;

        private string texto;
        public string Texto { get => texto; set { if (string.Equals(texto, value, StringComparison.Ordinal)) return; texto = value; NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => NumeroDeCaracteres, () => Texto); notify(nameof(NumeroDeCaracteres)); } }
        /// <summary>
        /// Trimmed length with a thousands separator, e.g. " abc " gives "3" and null gives "0".
        /// </summary>
        public string NumeroDeCaracteres { get => Texto?.Trim().Length.ToString("#,##0") ?? "0"; }

        public TextoDeCartaDeCorrecaoDeNFeViewModel(GRBase.generico.IView view)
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

            // The raw text is tested for emptiness, but the limits use the trimmed text, so
            // whitespace only fails the minimum.
            var hasTexto = !string.IsNullOrEmpty(Texto);

            if (!hasTexto)
                sb.AppendLine("Texto da correção não informado!");
            // Limits are 15 to 1000 trimmed characters; both messages are collected into one
            // exception.
            if (hasTexto && Texto.Trim().Length < 15)
                sb.AppendLine("O texto deve conter pelo menos 15 caracteres!");
            if (hasTexto && Texto.Trim().Length > 1000)
                sb.AppendLine("O texto deve conter no máximo 1.000 caracteres!");

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }
    }
}
