using System;
using System.Collections.Generic;

namespace Constants.VO
{
    public class MotivoDesoneracaoIcmsVO
    {
        public string Codigo { get; set; }
        public string Nome { get; set; }
    }
}
