/*
 * An accounting classification for an optional company: a list of items, each optionally pointing
 * to a rural property, a cost centre and a ledger account. Itens has no initializer, so it is null
 * until set.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacaoContabilDTO
    {
        public class Item
        {
            public int? IdImovelRural { get; set; }
            public int? IdCentroDeCustos { get; set; }
            public int? IdContaContabil { get; set; }
        }
        public List<Item> Itens { get; set; }
        public int? IdEmpresa { get; set; }

        public class ItemDTO
        {
            public int? IdCentroDeCustos { get; set; }
        }
    }
}
