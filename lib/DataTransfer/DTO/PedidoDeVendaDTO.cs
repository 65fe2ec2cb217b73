/*
 * Nested Info references link the order to small id-and-name types. Each item carries quantity,
 * unit price and value as separate decimals that nothing here multiplies or checks.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A sales order: its company, client and items, each with the stock item, the storage place
    /// and the crop (lavoura) it comes from.
    /// </summary>
    public class PedidoDeVendaDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public string NumeroDoPedido { get; set; }
        public DateTime DataDeEmissao { get; set; }
        public Empresa InfoEmpresa { get; set; }
        public Cliente InfoCliente { get; set; }
        /// <summary>
        /// No initializer, so a new order has null here and needs a list before items are added.
        /// </summary>
        public List<Item> Itens { get; set; }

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

        public class Item
        {
            /// <summary>
            /// Each Info reference may be null. A name two levels down, such as
            /// InfoItemDeEstoque.InfoUnidadeDeMedida.Abreviatura, needs both levels set.
            /// </summary>
            public ItemDeEstoque InfoItemDeEstoque { get; set; }
            public LocalDeArmazenagem InfoLocalDeArmazenagem { get; set; }
            public Lavoura InfoLavoura { get; set; }
            public decimal Quantidade { get; set; }
            public decimal PrecoUnitario { get; set; }
            /// <summary>
            /// Stored, not computed: quantity 2 at price 10 leaves Valor at 0 until a caller sets
            /// 20.
            /// </summary>
            public decimal Valor { get; set; }
        }

        public class ItemDeEstoque
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public UnidadeDeMedida InfoUnidadeDeMedida { get; set; }
        }

        public class UnidadeDeMedida
        {
            public int Id { get; set; }
            public string Abreviatura { get; set; }
        }

        public class LocalDeArmazenagem
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class Lavoura
        {
            public int Id { get; set; }
            public string NomeDaFazenda { get; set; }
            public string CodigoDoTalhao { get; set; }
        }
    }
}
