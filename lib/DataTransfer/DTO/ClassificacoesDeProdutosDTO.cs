using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public List<Item> Itens { get; set; }

        /// <summary>
        /// The rows come complete: nothing to link.
        /// </summary>
        public void Denormaliza() { }
        public class Item
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
        }
    }
}
