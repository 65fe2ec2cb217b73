/*
 * Carries one client or supplier between screen and server: documents, address, contact, active
 * and role flags, accounting accounts, payment method, categories, bank and Pix data, and overdue
 * receivables. Clona builds a new instance and fills it through Copia. Copia copies properties
 * with Copiador, then gives the destination its own lists of categories and bank accounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A client and/or supplier.
    /// </summary>
    public class ClienteFornecedorDTO
    {
        public int? IdMunicipio { get; set; }
        public string Telefone { get; set; }
        public string Bairro { get; set; }
        public string Complemento { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// The document is held in several fields (CpfCnpj, Cpf, Cnpj, CnpjCpf) that are not kept
        /// in step here; NomeECnpj reads only CnpjCpf.
        /// </summary>
        public string CpfCnpj { get; set; }
        public List<ContaAReceberDTO> ContasAReceberEmAtraso { get; set; }
        public string Logradouro { get; set; }
        public string Cpf { get; set; }
        public string Cnpj { get; set; }
        public int Id { get; set; }
        public string Nome { get; set; }
        public string NomeFantasia { get; set; }
        public string CnpjCpf { get; set; }
        public string InscricaoEstadual { get; set; }
        public string EmailNFe { get; set; }
        public bool IsCliente { get; set; }
        public bool IsFornecedor { get; set; }
        public bool Ativo { get; set; }
        public int? IdContaCliente { get; set; }

        public bool Juridica { get; set; }
        /// <summary>
        /// The supplier account id is not nullable, unlike the client's, so an unset one reads as
        /// 0.
        /// </summary>
        public int IdContaFornecedor { get; set; }
        public ContaContabilDTO ContaContabilCliente { get; set; }
        public string FormaDeCobranca { get; set; }
        public List<int> IdsCategorias { get; set; }
        public List<ContaCorrenteDTO> ContasCorrentes { get; set; }
        public DadosPixDTO DadosPix { get; set; }
        public MunicipioDTO Municipio { get; set; }
        public string Cep { get; set; }
        public PaisDTO Pais { get; set; }

        /// <summary>
        /// With CnpjCpf null the text ends in " - " with nothing after it, since concatenating null
        /// adds nothing.
        /// </summary>
        public string NomeECnpj => Nome + " - " + CnpjCpf;
        /// <summary>
        /// e.g. Nome "A" and NomeFantasia "B" give "A (B)"; an empty or null fantasy name gives
        /// just the name.
        /// </summary>
        public string NomeENomeFantasia => string.IsNullOrEmpty(NomeFantasia) ? Nome : Nome + " (" + NomeFantasia + ")";

        public ClienteFornecedorDTO Clona()
        {
            var clone = new ClienteFornecedorDTO();
            Copia(this, clone);
            return clone;
        }

        /// <summary>
        /// Copies every field; the lists are copied, not shared.
        /// </summary>
        public static void Copia(ClienteFornecedorDTO origem, ClienteFornecedorDTO destino)
        {
            Copiador.CopiaPropriedades(origem, destino);
            // ToList makes a new list holding the same elements, so adding or removing items in
            // the clone leaves the origin alone; a null list stays null. Only these two lists are
            // rebuilt here.
            destino.IdsCategorias = origem.IdsCategorias?.ToList();
            destino.ContasCorrentes = origem.ContasCorrentes?.ToList();
        }

        public class ContaCorrenteDTO { }

        public class DadosPixDTO { }

        public class PaisDTO
        {
            public string Nome { get; set; }
            public string CodigoRfb { get; set; }
            public string CodigoIso { get; set; }
        }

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
