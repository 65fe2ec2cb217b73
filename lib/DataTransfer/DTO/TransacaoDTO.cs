using System.Collections.Generic;
using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// One entry of a record's history: who did what, and when.
    /// </summary>
    public class TransacaoDTO
    {
        public DateTime DataEHora { get; set; }
        public string Usuario { get; set; }
        public string Operacao { get; set; }
    }
}
