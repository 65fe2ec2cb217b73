/*
 * Holds the delivery-confirmation list as sent: one row per note item, plus the companies and
 * clients they refer to. Denormaliza must run after deserializing for the rows' company name,
 * client name and client document to be filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The list of delivery confirmations: a row per item of each sale note of the period, with
    /// what left on the note and what was confirmed on arrival, and the item's shares by
    /// contract. Companies and clients come once each; Denormaliza gives their names to the rows.
    /// </summary>
    public class ConfirmacoesDeEntregaDTO
    {
        public List<Confirmacao> Confirmacoes { get; set; } = new List<Confirmacao>();
        public List<Pessoa> Empresas { get; set; } = new List<Pessoa>();
        public List<Pessoa> Clientes { get; set; } = new List<Pessoa>();

        /// <summary>
        /// Lookups are linear and the first match wins. Unlike the CT-e list, an unknown company or
        /// client leaves the names and document null instead of a placeholder.
        /// </summary>
        public void Denormaliza()
        {
            foreach (var confirmacao in Confirmacoes)
            {
                confirmacao.NomeDaEmpresa = Empresas.FirstOrDefault(e => e.Id == confirmacao.IdEmpresa)?.Nome;
                var cliente = Clientes.FirstOrDefault(c => c.Id == confirmacao.IdCliente);
                confirmacao.NomeDoCliente = cliente?.Nome;
                confirmacao.CnpjDoCliente = cliente?.CnpjCpf;
            }
        }

        public class Pessoa
        {
            public int Id { get; set; }
            public string Nome { get; set; }
            public string CnpjCpf { get; set; }
        }

        public class Confirmacao
        {
            /// <summary>
            /// A row is one sale-note item, identified by the note id and note item id.
            /// </summary>
            public int IdNota { get; set; }
            public int IdItemDeNota { get; set; }
            /// <summary>
            /// IdFatura is nullable, so a row may have no invoice.
            /// </summary>
            public int? IdFatura { get; set; }
            public DateTime? DataDeSaida { get; set; }
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public int IdEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public int IdInscricaoEstadual { get; set; }
            public string NumeroDaInscricaoEstadual { get; set; }
            public int? IdNaturezaDaOperacao { get; set; }
            public string NomeDaNaturezaDaOperacao { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string AbreviaturaDaUnidadeDeMedida { get; set; }
            public int IdCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string CnpjDoCliente { get; set; }
            /// <summary>
            /// The row's own contract is optional and separate from the per-contract shares.
            /// </summary>
            public int? IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoContratoDoCliente { get; set; }
            public string CriterioPesoEClassificacao { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public int? IdLocalDeArmazenagem { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            /// <summary>
            /// Outgoing gross, discount and net quantities are nullable, while the outgoing net
            /// value is always present.
            /// </summary>
            public decimal? QuantidadeBrutaSaida { get; set; }
            public decimal? QuantidadeDescontosSaida { get; set; }
            public decimal? QuantidadeLiquidaSaida { get; set; }
            public decimal ValorLiquidoSaida { get; set; }
            /// <summary>
            /// IsDispensaConfirmacao flags a row that needs no confirmation; the confirmed date,
            /// quantities and value below are all nullable.
            /// </summary>
            public bool IsDispensaConfirmacao { get; set; }
            public DateTime? DataDaConfirmacaoDeEntrega { get; set; }
            public decimal? QuantidadeBrutaConfirmada { get; set; }
            public decimal? QuantidadeDescontosConfirmada { get; set; }
            public decimal? QuantidadeLiquidaConfirmada { get; set; }
            public decimal? ValorLiquidoConfirmado { get; set; }
            /// <summary>
            /// Apropriacoes has no initializer, so it is null unless sent.
            /// </summary>
            public List<ApropriacaoPorContrato> Apropriacoes { get; set; }
        }

        /// <summary>
        /// The share of a confirmed item given to one contract, and the invoice it went into.
        /// </summary>
        public class ApropriacaoPorContrato
        {
            public int IdApropriacao { get; set; }
            public int IdItemDeConfirmacaoDeEntrega { get; set; }
            /// <summary>
            /// Here the contract id is nullable, unlike IdContrato of a share in the
            /// single-confirmation type, and Quantidade may be null while Percentagem may not.
            /// </summary>
            public int? IdContrato { get; set; }
            public string NumeroDoContrato { get; set; }
            public string NumeroDoContratoDoCliente { get; set; }
            public string CriterioDePesoEClassificacao { get; set; }
            public int? IdFatura { get; set; }
            public decimal Percentagem { get; set; }
            public decimal? Quantidade { get; set; }
        }
    }
}
