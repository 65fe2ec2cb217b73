using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacoesDeProdutosDTO
    {
        public class Item
        {
            public int Id { get; set; }
        }
    }
}
