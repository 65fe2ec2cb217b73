using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public string Itens { get; set; }
        public class Item
        {
            public int Id { get; set; }
        }
    }
}
