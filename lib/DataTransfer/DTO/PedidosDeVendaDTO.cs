using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The list of sales orders: a row per order with its total and the sale note that billed
    /// it. Companies and clients come once each; Denormaliza links them to the rows.
    /// </summary>
    public class PedidosDeVendaDTO
    {
        public List<Pedido> Pedidos { get; set; } = new List<Pedido>();
        public List<Empresa> Empresas { get; set; } = new List<Empresa>();
        public List<Cliente> Clientes { get; set; } = new List<Cliente>();

        public void Denormaliza()
        {
            foreach (var pedido in Pedidos)
            {
                pedido.InfoEmpresa = Empresas.FirstOrDefault(e => e.Id == pedido.IdEmpresa);
                pedido.InfoCliente = Clientes.FirstOrDefault(c => c.Id == pedido.IdCliente);
            }
        }

        public class Pedido
        {
            public int? IdPedido { get; set; }
            public string NumeroDoPedido { get; set; }
            public DateTime? DataDeEmissao { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public decimal ValorTotal { get; set; }
            public NotaFiscal InfoNotaFiscal { get; set; }
            public Empresa InfoEmpresa { get; set; }
            public Cliente InfoCliente { get; set; }
        }

        public class Empresa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Cliente
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class NotaFiscal
        {
            public int Numero { get; set; }
            public string Serie { get; set; }
        }
    }
}
