using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class MovimentoDeRebanhoDTO
    {
        public class Item
        {
        }
        public List<Item> Itens { get; set; }
        public string UnidadeDoPreco { get; set; }
        public string NumeroDocumento { get; set; }
    }
}
