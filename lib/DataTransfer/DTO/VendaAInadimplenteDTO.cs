/*
 * Describes a sale to a client with receivables in arrears: the sale's value, document, client and
 * a justification, along with the note's duplicates and the client's late receivables.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class VendaAInadimplenteDTO
    {
        public decimal ValorDaVenda { get; set; }
        public string NumeroDoDocumento { get; set; }
        public string NomeDoCliente { get; set; }
        public string NaturezaDaOperacao { get; set; }
        public string Justificativa { get; set; }
        public int? IdOrigem { get; set; }
        public int? IdEmpresa { get; set; }
        public int? IdCliente { get; set; }
        public class DuplicataDTO
        {
            public decimal Valor { get; set; }
            public string NumeroParcela { get; set; }
            public int? Id { get; set; }
            public DateTime? DataVencimento { get; set; }
        }
        /// <summary>
        /// This list and ContasAReceberEmAtraso have no initializer, so they stay null until
        /// assigned. Check them before iterating.
        /// </summary>
        public List<DuplicataDTO> DuplicatasDaNota { get; set; }
        public class ContaAReceberDTO
        {
            public decimal SaldoAReceber { get; set; }
            /// <summary>
            /// Instalment and document numbers are ints here, while DuplicataDTO keeps its
            /// instalment number as text.
            /// </summary>
            public int NumeroParcela { get; set; }
            public int NumeroDocumento { get; set; }
            public int Id { get; set; }
            public DateTime? DataVencimento { get; set; }
        }
        public List<ContaAReceberDTO> ContasAReceberEmAtraso { get; set; }
        public string CnpjCpfDoCliente { get; set; }
    }
}
