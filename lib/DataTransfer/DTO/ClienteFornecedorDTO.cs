using System;
using System.Collections.Generic;
namespace DataTransfer.DTO
{
    /// <summary>
    /// A client and/or supplier.
    /// </summary>
    public class ClienteFornecedorDTO
    {
        public string CpfCnpj { get; set; }
        public List<ContaAReceberDTO> ContasAReceberEmAtraso { get; set; }
        public class ContaCorrenteDTO
        {
        }
        public string ContasCorrentes { get; set; }
        public class DadosPixDTO
        {
        }
        public string DadosPix { get; set; }
        public string IdsCategorias { get; set; }
        public class PaisDTO
        {
            public string Nome { get; set; }
            public string CodigoRfb { get; set; }
            public string CodigoIso { get; set; }
        }
        public string Pais { get; set; }
        public string FormaDeCobranca { get; set; }
        public int? IdMunicipio { get; set; }
        public string Municipio { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Telefone { get; set; }
        public string Cep { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public int Numero { get; set; }
        public string Logradouro { get; set; }
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public string Juridica { get; set; }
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

        public class ContaAReceberDTO
        {
            public decimal SaldoAReceber { get; set; }
            public int NumeroParcela { get; set; }
            public int NumeroDocumento { get; set; }
            public int Id { get; set; }
            public DateTime? DataVencimento { get; set; }
        }
    }
}
