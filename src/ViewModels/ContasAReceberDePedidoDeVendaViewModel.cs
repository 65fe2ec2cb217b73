/*
 * Lists the receivables created for one sales order, with a closing totals row, and lets the user
 * edit or delete them one at a time. Construction fetches the receivables from the Financeiro2
 * service under the "Pedido de Venda" origin, sorts them and then fills the bound list, which
 * depends on that fetched list. Row wrappers and the private list point at the same ContaAReceber
 * objects, and the totals row sums that same list. For that reason, in-place edits and removals
 * only need a ValorPrincipal notification on the last row to refresh the total. Both editing
 * operations check permissions, ignore the totals row, and send any exception to the view.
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
    public class ContasAReceberDePedidoDeVendaViewModel : VmBase
    {
        private readonly IContasAReceberDePedidoDeVendaView view;
        private readonly int idPedido;
        /// <summary>
        /// Same List instance is handed to SumarioVM, so any Remove here is reflected in the total
        /// it calculates.
        /// </summary>
        private System.Collections.Generic.List<ContaAReceber> contasAReceber;

        /// <summary>
        /// Holds receivable rows sorted by due date and then a single SumarioVM at the end; Last()
        /// in Altera and Exclui refers to that row.
        /// </summary>
        public ExtendedBindingList<ContaAReceberVM> ContasAReceber { get; } = new ExtendedBindingList<ContaAReceberVM>();

        /// <summary>
        /// Each read calls Login.PodeAcessar again, so a permission change shows on the next
        /// access.
        /// </summary>
        public bool IsAlteracaoPermitida => Login.PodeAcessar(1210);
        public bool IsAlteracaoDeTituloJaRecebidoPermitida => Login.PodeAcessar(1079);
        public bool IsExclusaoPermitida => Login.PodeAcessar(1211);

        public string Titulo => $"254 - Previsões financeiras do pedido de venda {idPedido}";

        public ContasAReceberDePedidoDeVendaViewModel(IContasAReceberDePedidoDeVendaView view, int idPedido)
        {
            this.view = view;
            this.idPedido = idPedido;

            recuperaContasAReceber();
            carregaContasAReceber();
        }

        public void Altera(int index)
        {
            try
            {
                if (!IsAlteracaoPermitida)
                    throw new Exception("Sem permissão!");

                // The totals row sits at the end and wraps no receivable, so an index at or past
                // LastIndex returns before caVM.ContaAReceber would be read.
                if (index >= ContasAReceber.LastIndex) return;
                var caVM = ContasAReceber[index];

                // An already received title (ValorRecebido above 0) also needs the second
                // permission; the value tested is the one loaded with the list.
                if (caVM.ContaAReceber.ValorRecebido > 0 && !IsAlteracaoDeTituloJaRecebidoPermitida)
                    throw new Exception("Operação não permitida para título já recebido!");

                view.showWaitCursor();
                // Editing works on a freshly fetched object, so a cancelled dialog changes nothing
                // in the grid.
                var contaAReceber = Services.Financeiro2.ConsultaContaAReceber(Login.SessionId, caVM.ContaAReceber.Id);
                view.showDefaultCursor();

                // The dialog returning false ends the method with no update; the cursor is still
                // reset in finally.
                if (!view.EditaContaAReceber(contaAReceber, false)) return;

                // Atualiza overwrites the shared object's fields, so the totals row, which sums
                // that object, only needs the notify below.
                caVM.Atualiza(contaAReceber);
                ContasAReceber.Last().Notify(nameof(ContaAReceberVM.ValorPrincipal));
            }
            catch (Exception e)
            {
                view.showMessage(e);
            }
            finally
            {
                // Resets the cursor on every path, including when the service call throws between
                // the two cursor calls.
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

                // Must run before notifying the totals row, which sums this list; e.g. 300 + 700 =
                // 1000, and removing the 700 row makes it show 300.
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

                // Sorting by DataVencimento with Id as tie-breaker gives a repeatable order for
                // equal due dates.
                var cas = Services.Financeiro2.ListaContasAReceberDaOrigem(Login.SessionId, "Pedido de Venda", idPedido)
                    .OrderBy(c => c.DataVencimento).ThenBy(c => c.Id);

                // If the service call fails, the error is shown and contasAReceber is not
                // assigned, staying null on first load.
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
                // Emptying the list first keeps a reload from adding duplicate rows.
                ContasAReceber.ClearAll();

                foreach (var contaAReceber in contasAReceber)
                {
                    ContasAReceber.AddItem(new ContaAReceberVM(contaAReceber));
                }

                // Added after every receivable so it is always the last item; with an empty list
                // it is the only row and shows 0.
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
            /// Null when built through the parameterless constructor, as for SumarioVM; the virtual
            /// columns let the subclass supply its own values.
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
                // Copies exactly these five fields; Id and ValorRecebido stay as loaded.
                ContaAReceber.DataVencimento = contaAReceber.DataVencimento;
                ContaAReceber.Tipo = contaAReceber.Tipo;
                ContaAReceber.NumeroDocumento = contaAReceber.NumeroDocumento;
                ContaAReceber.NumeroParcela = contaAReceber.NumeroParcela;
                ContaAReceber.ValorPrincipal = contaAReceber.ValorPrincipal;

                NotifyAll();
            }
        }

        public class SumarioVM : ContaAReceberVM
        {
            public readonly System.Collections.Generic.List<ContaAReceber> contasAReceber;

            public override int? Id => null;
            public override DateTime? DataVencimento => null;
            public override string Tipo => null;
            public override string NumeroDocumento => null;
            public override string NumeroParcela => null;
            /// <summary>
            /// Recomputed from the shared list on every read, so it stays correct after Remove or
            /// Atualiza once ValorPrincipal is notified.
            /// </summary>
            public override decimal ValorPrincipal => contasAReceber.Sum(c => c.ValorPrincipal);

            public SumarioVM(System.Collections.Generic.List<ContaAReceber> contasAReceber)
            {
                this.contasAReceber = contasAReceber;
            }
        }
    }
}
