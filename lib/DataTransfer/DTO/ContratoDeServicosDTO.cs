namespace DataTransfer.DTO
{
    /// <summary>
    /// A service contract with a client (its number and project), to which a note's item may belong.
    /// </summary>
    public class ContratoDeServicosDTO
    {
        public int Id { get; set; }
        public int IdCliente { get; set; }
        public string NumeroContrato { get; set; }
        public string NomeDoProjeto { get; set; }
        public string Descricao => $"{NumeroContrato} - {NomeDoProjeto}";
    }
}
