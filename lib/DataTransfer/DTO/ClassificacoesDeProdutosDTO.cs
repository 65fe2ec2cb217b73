using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public List<Item> Itens { get; set; }
        public class Item
        {
            public string Descricao { get; set; }
            public int Id { get; set; }
        }
    }
}
