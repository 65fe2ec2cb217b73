namespace DataTransfer.DTO
{
    /// <summary>
    /// A client and/or supplier.
    /// </summary>
    public class ClienteFornecedorDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string CnpjCpf { get; set; }
        public string EmailNFe { get; set; }
        public bool IsCliente { get; set; }
        public bool IsFornecedor { get; set; }
        public bool Ativo { get; set; }
        public int? IdContaCliente { get; set; }

        public string NomeECnpj => Nome + " - " + CnpjCpf;
        public string NomeENomeFantasia => string.IsNullOrEmpty(NomeFantasia) ? Nome : Nome + " (" + NomeFantasia + ")";
    }
}
