/*
 * A cost centre's id and name, with the optional business unit it belongs to and that unit's name.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CentroDeCustoDTO
    {
        public string NomeDaUnidade { get; set; }
        public int? IdUnidade { get; set; }
        public string Nome { get; set; }
        public int Id { get; set; }
    }
}
