/*
 * Carries an accounting entry with its date, crop year, company, origin, history and value. It
 * also holds its lines, each naming a ledger account, an optional client or supplier, and a debit
 * and a credit value.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;

namespace DataTransfer.DTO
{
    /// <summary>
    /// An accounting entry and its debit and credit lines (partidas).
    /// </summary>
    public class LancamentoContabilDTO
    {
        public int Id { get; set; }
        public DateTime DataReferencia { get; set; }
        public int IdAnoAgricola { get; set; }
        public int IdEmpresa { get; set; }
        public bool IsPrevisao { get; set; }
        public string NumeroDocumento { get; set; }
        public string Origem { get; set; }
        public int? IdOrigem { get; set; }
        public string Historico { get; set; }
        public string NomeDoAnoAgricola { get; set; }
        public string NomeDaEmpresa { get; set; }
        public decimal Valor { get; set; }
        /// <summary>
        /// A BindingList, so a bound grid sees lines being added or removed. Partida raises no
        /// property-change events, so edits to a line's fields do not raise ListChanged.
        /// </summary>
        public BindingList<Partida> Partidas { get; set; } = new BindingList<Partida>();

        public class Partida
        {
            public int? IdContaContabil { get; set; }
            public int? CodigoReduzidoDaContaContabil { get; set; }
            public string NomeDaContaContabil { get; set; }
            public int? IdClienteFornecedor { get; set; }
            public string NomeDoClienteFornecedor { get; set; }
            public bool ExigeCentroDeCustos { get; set; }
            public bool ExigeUnidadeDeNegocios { get; set; }
            public bool IsPrevisao { get; set; }
            /// <summary>
            /// Each line carries both a debit and a credit field.
            /// </summary>
            public decimal ValorDebito { get; set; }
            public decimal ValorCredito { get; set; }
        }
    }
}
