/*
 * Carries one grain classification: the weighing it comes from (scale prefix, ticket, plate), the
 * table, farm and crop by id and name, the base and net quantities, the sale note it is tied to,
 * and per variable the base quantity and discount percentage. Clona and Copia both go through
 * Newtonsoft JSON. Copia's Replace setting makes the destination get freshly built Itens and
 * NotaFiscalDeSaida, instead of Newtonsoft's default of reusing them and appending to the existing
 * list.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ClassificacaoDeProdutoDTO
    {
        /// <summary>
        /// A deep copy (through JSON), so editing it leaves this one as it is.
        /// </summary>
        public ClassificacaoDeProdutoDTO Clona() => Newtonsoft.Json.JsonConvert.DeserializeObject<ClassificacaoDeProdutoDTO>(Newtonsoft.Json.JsonConvert.SerializeObject(this));

        /// <summary>
        /// Copies every value of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copia(ClassificacaoDeProdutoDTO origem, ClassificacaoDeProdutoDTO destino) => Newtonsoft.Json.JsonConvert.PopulateObject(Newtonsoft.Json.JsonConvert.SerializeObject(origem), destino, new Newtonsoft.Json.JsonSerializerSettings { ObjectCreationHandling = Newtonsoft.Json.ObjectCreationHandling.Replace });

        /// <summary>
        /// Both quantities are nullable and may be absent.
        /// </summary>
        public decimal? QuantidadeBase { get; set; }
        public decimal? QuantidadeLiquida { get; set; }
        public int Id { get; set; }
        public class NotaFiscalDeSaidaDTO
        {
            public string Serie { get; set; }
            public string Numero { get; set; }
            public string NomeDoCliente { get; set; }
            public int Id { get; set; }
        }
        /// <summary>
        /// NotaFiscalDeSaida has no initializer and is null until set.
        /// </summary>
        public NotaFiscalDeSaidaDTO NotaFiscalDeSaida { get; set; }
        public class Item
        {
            public string NomeDaVariavel { get; set; }
            public decimal? QuantidadeBase { get; set; }
            /// <summary>
            /// PercentagemDesconto is not nullable, so an item without a discount carries 0.
            /// </summary>
            public decimal PercentagemDesconto { get; set; }
            public int? IdVariavel { get; set; }
        }
        public List<Item> Itens { get; set; }
        public string PrefixoDaBalanca { get; set; }
        public string PlacaDoVeiculo { get; set; }
        public int? NumeroDoTicket { get; set; }
        public int? IdPesagem { get; set; }
        public string Tipo { get; set; }
        public string NomeDaTabela { get; set; }
        public string NomeDaFazenda { get; set; }
        public string NomeDaCultura { get; set; }
        public int? IdTabela { get; set; }
        public int? IdFazenda { get; set; }
        public int? IdCultura { get; set; }
        public DateTime? DataEHora { get; set; }
    }
}
