/*
 * Wraps each sales order from a PedidosDeVendaDTO in a read-only PedidoVM row and exposes the rows
 * through Pedidos, filled once by the constructor. The view writes its choice into
 * PedidosSelecionados, and PedidoSelecionado always resolves to the first item of that list.
 * AplicaSelecao is the gate the caller checks before closing: it reports an error through
 * ViewServices and returns false when nothing is selected.
 */
namespace GarraNo.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using GRBase.viewModel;
    using DataTransfer.DTO;
    using GRBase;
    using Presentation.Infra.Collections;

    public class SelecaoDePedidoDeVendaViewModel : VmBase
    {
        private readonly ViewServices view;
        private readonly PedidosDeVendaDTO pedidos;
        private List<PedidoVM> pedidosSelecionados;

        public List<PedidoVM> PedidosSelecionados
        {
            get
            {
                return this.pedidosSelecionados;
            }

            set
            {
                // List does not override Equals, so this is a reference check: assigning the same
                // list instance is ignored, while a new list with identical items still raises
                // both notifications.
                if (object.Equals(this.pedidosSelecionados, value))
                    return;
                this.pedidosSelecionados = value;
                // PedidoSelecionado is computed from this list and has no setter, so it must be
                // notified here for bindings to refresh.
                this.notify(gn.PedidoSelecionado);
                this.notify(gn.PedidosSelecionados);
            }
        }

        public PedidoVM PedidoSelecionado
        {
            // Null when the list is null or empty; when several orders are selected, only the
            // first is used.
            get { return this.PedidosSelecionados?.FirstOrDefault(); }
        }

        public ExtendedObservableCollection<PedidoVM> Pedidos { get; } = new ExtendedObservableCollection<PedidoVM>();

        public SelecaoDePedidoDeVendaViewModel(ViewServices view, PedidosDeVendaDTO pedidos)
        {
            this.view = view;
            this.pedidos = pedidos;
            this.carregaPedidos();
        }

        public bool AplicaSelecao()
        {
            try
            {
                // The exception is caught just below, so the message reaches the user through
                // ShowError and the method returns false instead of throwing.
                if (this.PedidoSelecionado == null)
                    throw new Exception("Nenhum pedido selecionado!");

                return true;
            }
            catch (Exception e)
            {
                this.view.ShowError(e);
                return false;
            }
        }

        private void carregaPedidos()
        {
            // Clearing first means a repeated load does not leave duplicate rows.
            this.Pedidos.ClearAll();
            foreach (PedidosDeVendaDTO.Pedido p in this.pedidos.Pedidos)
                this.Pedidos.Add(new PedidoVM(p));
        }

        /// <summary>
        /// Each property reads through to the wrapped Pedido on every access, so no values are
        /// copied into the row.
        /// </summary>
        public class PedidoVM : VmBase
        {
            public PedidosDeVendaDTO.Pedido Pedido { get; }

            public string NumeroDoPedido => this.Pedido.NumeroDoPedido;

            public DateTime? DataDeEmissao => this.Pedido.DataDeEmissao;

            public string NomeDaEmpresa => this.Pedido.InfoEmpresa.Nome;

            public string NomeDoCliente => this.Pedido.InfoCliente.Nome;

            public decimal ValorTotal => this.Pedido.ValorTotal;

            public PedidoVM(PedidosDeVendaDTO.Pedido pedido)
            {
                this.Pedido = pedido;
            }
        }
    }
}
