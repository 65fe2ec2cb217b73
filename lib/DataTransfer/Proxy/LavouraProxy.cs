using System;
using System.Collections.Generic;

namespace DataTransfer.Proxy
{
    public class LavouraProxy
    {
        public string NomeDaVariedade { get; set; }
        public string CodigoDoTalhao { get; set; }
        public string Area { get; set; }
        public int Id { get; set; }
    }
}
