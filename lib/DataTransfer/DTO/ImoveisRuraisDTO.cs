using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ImoveisRuraisDTO
    {
        public string Itens { get; set; }
        public class Item
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }
    }
}
