using System;
using System.Collections.Generic;

namespace Constants.VO
{
    public class TipoDeNotaFiscalDeSaidaVO
    {
        public string Nome { get; set; }
        public string NotaFiscal { get; set; }
        public string NotaFiscalFatura { get; set; }
    }
}
