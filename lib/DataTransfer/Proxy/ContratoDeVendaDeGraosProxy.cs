namespace DataTransfer.Proxy
{
    /// <summary>
    /// A grain sale contract as offered for choice: its id and numbers.
    /// </summary>
    public class ContratoDeVendaDeGraosProxy
    {
        public string Descricao { get; set; }
        public decimal SaldoAEntregar { get; set; }
        public int IdContrato { get; set; }
        public int Id => IdContrato;
        public string Numero { get; set; }
        public string NumeroDoContratoDoCliente { get; set; }
    }
}
