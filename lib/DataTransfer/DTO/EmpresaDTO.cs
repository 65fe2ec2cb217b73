namespace DataTransfer.DTO
{
    /// <summary>
    /// A company (or rural producer) of the group.
    /// </summary>
    public class EmpresaDTO
    {
        public string EnderecoDaSede { get; set; }
        public string CodigoRegimeTributario { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string RazaoSocial { get; set; }
        public string CnpjCpf { get; set; }
        public bool Ativa { get; set; }
        public byte[] Logotipo { get; set; }
        public string NomeCertificadoNFe { get; set; }
        /// <summary>
        /// The digital certificate with which the company signs its CT-es (null: none).
        /// </summary>
        public string NumeroCertificadoCTe { get; set; }

        /// <summary>
        /// A company (CNPJ, 14 digits) or a person (CPF, 11 digits).
        /// </summary>
        public bool IsJuridica => (CnpjCpf ?? string.Empty).Length == 14;
        public bool IsFisica => (CnpjCpf ?? string.Empty).Length == 11;
    }
}
