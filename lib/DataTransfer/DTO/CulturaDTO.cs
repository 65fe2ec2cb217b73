using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class CulturaDTO
    {
        public string Nome { get; set; }
    }
}
