/*
 * Holds the sales-by-order rows, with each company and client sent once by id. Denormaliza must
 * run after all three lists are filled, because it sets each row's Empresa and Cliente by looking
 * up IdEmpresa and IdCliente. Until then, or when an id has no match, those references are null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The sales by order report: a row per item of each order, with the sale note that billed
    /// it and the order's receivable. Companies and clients come once each; Denormaliza links
    /// them to the rows.
    /// </summary>
    public class VendasPorPedidoDTO
    {
        public List<PedidoDTO> Pedidos { get; set; } = new List<PedidoDTO>();
        public List<EmpresaDTO> Empresas { get; set; } = new List<EmpresaDTO>();
        public List<ClienteDTO> Clientes { get; set; } = new List<ClienteDTO>();

        /// <summary>
        /// Each lookup scans its whole list, so the cost grows with the number of rows times the
        /// number of companies plus clients. When ids repeat, the first match wins. For example, a
        /// row with IdEmpresa 3 gets the first company whose Id is 3, or null if there is none. A
        /// second call recomputes every link.
        /// </summary>
        public void Denormaliza()
        {
            foreach (var pedido in Pedidos)
            {
                pedido.Empresa = Empresas.FirstOrDefault(e => e.Id == pedido.IdEmpresa);
                pedido.Cliente = Clientes.FirstOrDefault(c => c.Id == pedido.IdCliente);
            }
        }

        public class PedidoDTO
        {
            public int? IdPedido { get; set; }
            public string NumeroDoPedido { get; set; }
            public DateTime? DataDeEmissao { get; set; }
            public int IdEmpresa { get; set; }
            public int IdCliente { get; set; }
            public ItemDeEstoqueDTO ItemDeEstoque { get; set; }
            public UnidadeDeMedidaDTO UnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            public decimal PrecoUnitario { get; set; }
            /// <summary>
            /// Stored as given; it is not computed here from Quantidade times PrecoUnitario.
            /// </summary>
            public decimal ValorTotal { get; set; }
            public NotaFiscalDTO NotaFiscal { get; set; }
            /// <summary>
            /// Neither this nor NotaFiscal is created by this type, so both may be null on a row.
            /// </summary>
            public ContaAReceberDTO ContaAReceber { get; set; }

            public EmpresaDTO Empresa { get; set; }

            public ClienteDTO Cliente { get; set; }
        }

        public class EmpresaDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ClienteDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeEstoqueDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class UnidadeDeMedidaDTO
        {
            public string Abreviatura { get; set; }
        }

        public class NotaFiscalDTO
        {
            public int Numero { get; set; }
            public string Serie { get; set; }
        }

        public class ContaAReceberDTO
        {
            public string NumeroParcela { get; set; }
            /// <summary>
            /// Principal and the part of it received are kept apart; this type computes no balance.
            /// </summary>
            public decimal ValorPrincipal { get; set; }
            public decimal ValorPrincipalRecebido { get; set; }
        }
    }
}
