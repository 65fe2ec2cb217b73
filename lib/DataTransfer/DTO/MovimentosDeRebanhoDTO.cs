/*
 * Has no members of its own and only nests Movimento, which carries ids, a description and an
 * optional date.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class MovimentosDeRebanhoDTO
    {
        public class Movimento
        {
            public int? IdMovimento { get; set; }
            public DateTime? Data { get; set; }
            public int Id { get; set; }
            public string Descricao { get; set; }
        }
    }
}
