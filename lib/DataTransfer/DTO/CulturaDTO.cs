/*
 * A crop, carried as just its id and name.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CulturaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
