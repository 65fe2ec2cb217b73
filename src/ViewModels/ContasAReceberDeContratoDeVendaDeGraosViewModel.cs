/*
 * Shows the receivables created for one grain sale contract as a list of rows followed by a totals
 * row, and lets the user edit or delete single receivables. The constructor first fetches the
 * receivables from the Financeiro2 service and then builds the bound list, in that order, because
 * building reads the fetched list. Each row wraps the same ContaAReceber object held in the
 * private list, and the totals row holds a reference to that same list. As a result, edits made in
 * place and removals from the list change the total once it is re-notified. Altera and Exclui both
 * check permissions, skip the totals row, and report any exception through the view.
 */
using System;
using System.Linq;
using Domain.entity;
using Facilities.classes;
using GRBase.viewModel;
using GarraNo.Interfaces;
using Infra.Type;
using WebserviceClients;

namespace GarraNo.ViewModels
{
    public class ContasAReceberDeContratoDeVendaDeGraosViewModel : VmBase
    {
        private readonly IContasAReceberDeContratoDeVendaDeGraosView view;
        private readonly int idContrato;
        /// <summary>
        /// Backing list shared by reference with the SumarioVM row, so removing an item here lowers
        /// the total that row computes.
        /// </summary>
        private System.Collections.Generic.List<ContaAReceber> contasAReceber;

        /// <summary>
        /// Bound rows: one ContaAReceberVM per receivable in due-date order, then a SumarioVM as
        /// the final item, which Altera and Exclui reach through Last().
        /// </summary>
        public ExtendedBindingList<ContaAReceberVM> ContasAReceber { get; } = new ExtendedBindingList<ContaAReceberVM>();

        /// <summary>
        /// The permission flags are not cached; Login.PodeAcessar is called again on every read.
        /// </summary>
        public bool IsAlteracaoPermitida => Login.PodeAcessar(1210);
        public bool IsAlteracaoDeTituloJaRecebidoPermitida => Login.PodeAcessar(1079);
        public bool IsExclusaoPermitida => Login.PodeAcessar(1211);

        public string Titulo => $"044 - Previsões financeiras do contrato {idContrato}";

        public ContasAReceberDeContratoDeVendaDeGraosViewModel(IContasAReceberDeContratoDeVendaDeGraosView view, int idContrato)
        {
            this.view = view;
            this.idContrato = idContrato;

            recuperaContasAReceber();
            carregaContasAReceber();
        }

        public void Altera(int index)
        {
            try
            {
                if (!IsAlteracaoPermitida)
                    throw new Exception("Sem permissão!");

                // The totals row is added last and its ContaAReceber is null, so an index at or
                // past LastIndex returns early instead of failing on caVM.ContaAReceber.
                if (index >= ContasAReceber.LastIndex) return;
                var caVM = ContasAReceber[index];

                // Titles with any amount already received need the extra permission; the check
                // uses the locally loaded ValorRecebido, not the copy fetched below.
                if (caVM.ContaAReceber.ValorRecebido > 0 && !IsAlteracaoDeTituloJaRecebidoPermitida)
                    throw new Exception("Operação não permitida para título já recebido!");

                view.showWaitCursor();
                // A fresh copy is fetched for editing, so cancelling the dialog leaves the row's
                // object untouched.
                var contaAReceber = Services.Financeiro2.ConsultaContaAReceber(Login.SessionId, caVM.ContaAReceber.Id);
                view.showDefaultCursor();

                // A false result from the dialog means nothing changed: the method returns, and
                // the finally block still restores the cursor.
                if (!view.EditaContaAReceber(contaAReceber, false)) return;

                // Copies the edited fields into the shared object in place; the totals row sums
                // that same object, so re-notifying its ValorPrincipal is enough to refresh the
                // total.
                caVM.Atualiza(contaAReceber);
                ContasAReceber.Last().Notify(nameof(ContaAReceberVM.ValorPrincipal));
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                // Runs on every exit path, so an exception thrown after showWaitCursor does not
                // leave the wait cursor showing.
                view.showDefaultCursor();
            }
        }

        public void Exclui(int index)
        {
            try
            {
                if (!IsExclusaoPermitida)
                    throw new Exception("Sem permissão!");

                if (index >= ContasAReceber.LastIndex) return;
                var caVM = ContasAReceber[index];

                if (caVM.ContaAReceber.ValorRecebido > 0 && !IsAlteracaoDeTituloJaRecebidoPermitida)
                    throw new Exception("Operação não permitida para título já recebido!");

                if (!view.Confirma("Confirma a exclusão?")) return;

                view.showWaitCursor();
                Services.Financeiro2.ExcluiContaAReceber(Login.SessionId, caVM.ContaAReceber.Id);
                view.showDefaultCursor();

                // The item must leave the backing list before the notify below, since SumarioVM
                // sums that list; e.g. rows of 1000 and 250.50 total 1250.50, and deleting the
                // second leaves 1000.
                contasAReceber.Remove(caVM.ContaAReceber);
                ContasAReceber.RemoveItem(caVM);
                ContasAReceber.Last().Notify(nameof(ContaAReceberVM.ValorPrincipal));
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private void recuperaContasAReceber()
        {
            try
            {
                view.showWaitCursor();

                // Ordering by due date and then by Id keeps a stable order when several
                // receivables fall due on the same day.
                var cas = Services.Financeiro2.ListaContasAReceberDaOrigem(Login.SessionId, "Contrato Grãos", idContrato)
                    .OrderBy(c => c.DataVencimento).ThenBy(c => c.Id);

                // If the service throws, the message is shown and contasAReceber keeps its
                // previous value, which is null when called from the constructor.
                contasAReceber = cas.ToList();
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        private void carregaContasAReceber()
        {
            try
            {
                // Clearing first means a reload cannot duplicate rows.
                ContasAReceber.ClearAll();

                foreach (var contaAReceber in contasAReceber)
                {
                    ContasAReceber.AddItem(new ContaAReceberVM(contaAReceber));
                }

                // Appended after the loop so the totals row is always the final item, which the
                // LastIndex guards and Last() depend on; with no receivables it is the only row
                // and totals 0.
                ContasAReceber.AddItem(new SumarioVM(contasAReceber));
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                view.showDefaultCursor();
            }
        }

        public class ContaAReceberVM : VmBase
        {
            /// <summary>
            /// The parameterless constructor leaves this null, as it is in the totals row; the
            /// virtual properties below let SumarioVM replace each column.
            /// </summary>
            public ContaAReceber ContaAReceber { get; }
            public virtual int? Id => ContaAReceber.Id;
            public virtual DateTime? DataVencimento => ContaAReceber.DataVencimento;
            public virtual string Tipo => ContaAReceber.Tipo;
            public virtual string NumeroDocumento => ContaAReceber.NumeroDocumento;
            public virtual string NumeroParcela => ContaAReceber.NumeroParcela;
            public virtual decimal ValorPrincipal => ContaAReceber.ValorPrincipal;

            public ContaAReceberVM() { }

            public ContaAReceberVM(ContaAReceber contaAReceber)
            {
                ContaAReceber = contaAReceber;
            }

            public void Atualiza(ContaAReceber contaAReceber)
            {
                // Only these five fields are copied; Id and ValorRecebido keep their loaded
                // values.
                ContaAReceber.DataVencimento = contaAReceber.DataVencimento;
                ContaAReceber.Tipo = contaAReceber.Tipo;
                ContaAReceber.NumeroDocumento = contaAReceber.NumeroDocumento;
                ContaAReceber.NumeroParcela = contaAReceber.NumeroParcela;
                ContaAReceber.ValorPrincipal = contaAReceber.ValorPrincipal;

                NotifyAll();
            }
        }

        /// <summary>
        /// Totals row: the descriptive columns return null so they show blank, and ValorPrincipal
        /// is summed from the shared list on every read, so the grid shows a new total only after a
        /// ValorPrincipal notification.
        /// </summary>
        public class SumarioVM : ContaAReceberVM
        {
            public readonly System.Collections.Generic.List<ContaAReceber> contasAReceber;

            public override int? Id => null;
            public override DateTime? DataVencimento => null;
            public override string Tipo => null;
            public override string NumeroDocumento => null;
            public override string NumeroParcela => null;
            public override decimal ValorPrincipal => contasAReceber.Sum(c => c.ValorPrincipal);

            public SumarioVM(System.Collections.Generic.List<ContaAReceber> contasAReceber)
            {
                this.contasAReceber = contasAReceber;
            }
        }
    }
}
