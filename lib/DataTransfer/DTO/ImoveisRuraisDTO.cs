/*
 * Carries a list of rural properties as id and name pairs; Itens starts as an empty list, not
 * null.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public List<Item> Itens { get; set; } = new List<Item>();
        public class Item
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
