using System;
using System.Collections.Generic;

namespace DataTransfer.Proxy
{
    public class ContratoDeVendaDeGraosProxy
    {
        public int NumeroDoContratoDoCliente { get; set; }
        public string Descricao { get; set; }
        public int Numero { get; set; }
        public decimal SaldoAEntregar { get; set; }
        public int? IdContrato { get; set; }
    }
}
