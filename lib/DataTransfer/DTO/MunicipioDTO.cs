using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class MunicipioDTO
    {
        public string CodigoIBGE { get; set; }
        public int Id { get; set; }
    }
}
