/*
 * Edits the cancellation date of a sale option DTO and sends it to the sales web service. The
 * DataDoCancelamento property converts between the DTO's nullable date and a dd/MM/yyyy string.
 * Salva validates that a date is set, sends the option's Id and date, stores the returned
 * TimeStamp on the same DTO and closes the view with true. Any failure, including validation, is
 * shown as a message and the cursor is reset.
 */
using DataTransfer.DTO;
using Facilities;
using Facilities.Caches;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Presenters;
using Infra.TypeExtension;
using System;
using System.Text;

namespace GarraNo.ViewModels
{
    public class CancelamentoDeOpcaoDeVendaViewModel : VmBase
    {
        private readonly GRBase.generico.IView view;
        private readonly OpcaoDeVendaDTO opcao;

        /// <summary>
        /// The incoming text is compared with the formatted getter, so retyping the same date, or
        /// clearing an already empty one, neither writes the DTO nor notifies the form.
        /// </summary>
        public string DataDoCancelamento { get => opcao.DataDoCancelamento.HasValue ? opcao.DataDoCancelamento.Value.ToString("dd/MM/yyyy") : string.Empty; set { if (string.Equals(DataDoCancelamento, value, StringComparison.Ordinal)) return; opcao.DataDoCancelamento = value.ParseNull(); NaoLumenApp.NotifiqueAlteracaoDeFormulario(() => DataDoCancelamento); } }

        public CancelamentoDeOpcaoDeVendaViewModel(GRBase.generico.IView view, OpcaoDeVendaDTO opcao)
        {
            this.view = view;
            this.opcao = opcao;
        }

        public void Salva()
        {
            try
            {
                valida();

                view.showWaitCursor();
                var retorno = WebserviceClients.Services.Vendas.AlteraDataDeCancelamentoDeOpcaoDeVenda(Login.SessionId, opcao.Id, opcao.DataDoCancelamento.Value);
                // The new TimeStamp is kept on the DTO passed to the constructor, so that object
                // matches the server's current version.
                opcao.TimeStamp = retorno.TimeStamp;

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

            // This check makes the .Value read in Salva reachable only when a date exists.
            if (!opcao.DataDoCancelamento.HasValue)
                sb.AppendLine("Data do cancelamento não informada!");

            if (sb.Length > 0)
                throw new Exception(sb.ToString());
        }
    }
}
