/*
 * Shapes the items report as a two-level tree rather than flat rows: Notas is a list of notes, and
 * each note carries its own Itens. Both lists start empty, never null, so a period without notes
 * yields an empty Notas, and a note without items yields an empty Itens that can be iterated
 * without a check.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The sale notes issued in a period, each with its items, for the report of items.
    /// </summary>
    public class RelatorioDeItensDeNotasFiscaisDeSaidaDTO
    {
        public List<NotaDTO> Notas { get; set; } = new List<NotaDTO>();

        public class NotaDTO
        {
            public int Id { get; set; }
            public DateTime DataDeEmissao { get; set; }
            /// <summary>
            /// Number and series are strings, so formatting and leading zeros pass through as
            /// received.
            /// </summary>
            public string NumeroNotaFiscal { get; set; }
            public string SerieNotaFiscal { get; set; }
            public string AnoFormatado { get; set; }
            public int IdEmpresa { get; set; }
            public string RazaoSocialDaEmpresa { get; set; }
            public string NomeDaEmpresa { get; set; }
            public string NumeroDaEmpresa { get; set; }
            public string NomeDaNatureza { get; set; }
            public int IdCliente { get; set; }
            public string CnpjCliente { get; set; }
            public string CpfCliente { get; set; }
            public string NomeDoCliente { get; set; }
            public string NomeFantasiaDoCliente { get; set; }
            public string PlacaDoVeiculo { get; set; }
            public string NomeDaUnidadeDeNegocio { get; set; }
            public string Observacoes { get; set; }
            public List<ItemDTO> Itens { get; set; } = new List<ItemDTO>();
        }

        public class ItemDTO
        {
            /// <summary>
            /// Nullable, so an item can have no outgoing CFOP. Code that groups or prints by CFOP
            /// must handle null.
            /// </summary>
            public int? CfopSaida { get; set; }
            public string CodigoNcm { get; set; }
            public string NomeDoLocalDeArmazenagem { get; set; }
            public int IdGrupoDeEstoque { get; set; }
            public string NomeDoGrupoDeEstoque { get; set; }
            public int IdItemDeEstoque { get; set; }
            public string NomeDoItemDeEstoque { get; set; }
            public string DiscriminacaoDoItem { get; set; }
            public string UnidadeDeMedida { get; set; }
            public decimal Quantidade { get; set; }
            public decimal ValorUnitario { get; set; }
            /// <summary>
            /// Gross and net totals are both stored as given; this type derives neither one from
            /// the other or from quantity times unit price.
            /// </summary>
            public decimal ValorTotal { get; set; }
            public decimal ValorLiquido { get; set; }
            /// <summary>
            /// The only nullable amount of the item, so a missing volume stays null rather than
            /// becoming zero.
            /// </summary>
            public decimal? Volume { get; set; }
        }
    }
}
