using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The authorisation to pay a supplier for services (e.g. sale freights): the accounts payable
    /// of its installments are created from it.
    /// </summary>
    public class AutorizacaoDePagamentoDeServicosDTO
    {
        public int Id { get; set; }
        public DateTime Data { get; set; }
        public int IdEmpresa { get; set; }
        public string NomeDaEmpresa { get; set; }
        public int IdFornecedor { get; set; }
        public string NomeDoFornecedor { get; set; }
        public string TipoDeServico { get; set; }
        public decimal ValorAutorizado { get; set; }
        /// <summary>
        /// The ids of what is paid (for sale freights, the transport documents).
        /// </summary>
        public List<int> IdsOrigens { get; set; } = new List<int>();
        public int NumeroDeParcelas { get; set; }
        public string FormaDeCobranca { get; set; }
        public List<Parcela> Parcelas { get; set; } = new List<Parcela>();

        public class Parcela
        {
            public int NumeroParcela { get; set; }
            public DateTime DataVencimento { get; set; }
            public decimal Valor { get; set; }
        }
    }
}
