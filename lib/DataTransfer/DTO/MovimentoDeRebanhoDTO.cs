/*
 * Carries a herd movement with an optional outgoing-invoice id and a document number; Item has no
 * members, and Itens starts null.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class MovimentoDeRebanhoDTO
    {
        public class Item
        {
        }
        public int Id { get; set; }
        public int? IdNotaFiscalDeSaida { get; set; }
        public List<Item> Itens { get; set; }
        public string UnidadeDoPreco { get; set; }
        public string NumeroDocumento { get; set; }
    }
}
