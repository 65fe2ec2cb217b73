/*
 * Carries an item's IBS/CBS and selective-tax values as a tree of nested groups, and copies that
 * tree through Json.NET. Clona and IsDTO.Clona round-trip through the generic Copia<T>, which
 * yields a new tree that shares no object with the source. The two-argument Copia methods write
 * into an existing destination instead. IbsCbsDTO.Copia makes such a new copy first and then
 * assigns its groups one by one, so the destination gets new group instances rather than having
 * its old ones filled.
 */
using Newtonsoft.Json;

namespace DataTransfer.DTO
{
    /// <summary>
    /// An item's taxes of the tax reform: IBS/CBS and the selective tax (IS).
    /// </summary>
    public class IbsCbsIsDTO
    {
        public IsDTO Is { get; set; }
        public IbsCbsDTO IbsCbs { get; set; }

        /// <summary>
        /// A deep copy, through JSON, so the copy's groups are not the original's.
        /// </summary>
        public IbsCbsIsDTO Clona() => Copia(this);

        /// <summary>
        /// Writes every value of the source into the destination, groups included.
        /// </summary>
        public static void Copia(IbsCbsIsDTO origem, IbsCbsIsDTO destino) => JsonConvert.PopulateObject(JsonConvert.SerializeObject(origem), destino);

        /// <summary>
        /// Serializes origem to JSON and reads it back as a new T, so every nested object is a new
        /// instance. A null origem serializes as JSON null and comes back as null.
        /// </summary>
        internal static T Copia<T>(T origem) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(origem));

        /// <summary>
        /// The selective-tax group; its amounts are nullable, so a value never filled stays
        /// distinct from zero.
        /// </summary>
        public class IsDTO
        {
            public SituacaoTributariaDTO SituacaoTributaria { get; set; }
            public ClasseTributariaDTO ClasseTributaria { get; set; }
            public decimal? ValorBcIs { get; set; }
            public decimal? AliquotaIs { get; set; }
            public decimal? AliquotaIsEspecifica { get; set; }
            public string UTribIs { get; set; }
            public decimal? QuantidadeTributavelIs { get; set; }
            public decimal? ValorIs { get; set; }

            /// <summary>
            /// The qualified call matches the outer generic Copia&lt;T&gt; by its single argument
            /// and returns a detached IsDTO.
            /// </summary>
            public IsDTO Clona() => IbsCbsIsDTO.Copia(this);

            /// <summary>
            /// PopulateObject writes into the existing destino: every value of origem, nulls
            /// included, overwrites destino's. With Json.NET's default settings, a nested object
            /// already present in destino is filled in place rather than replaced.
            /// </summary>
            public static void Copia(IsDTO origem, IsDTO destino) => JsonConvert.PopulateObject(JsonConvert.SerializeObject(origem), destino);
        }

        /// <summary>
        /// The IBS/CBS group: situation and class, plus optional subgroups for credit transfer,
        /// presumed credits, the single-phase regime and the general regime.
        /// </summary>
        public class IbsCbsDTO
        {
            public int? IdOrigem { get; set; }
            public int Id { get; set; }
            public SituacaoTributariaDTO SituacaoTributaria { get; set; }
            public ClasseTributariaDTO ClasseTributaria { get; set; }
            public TransferenciaDeCreditoDTO TransferenciaDeCredito { get; set; }
            public CreditoPresumidoIbsZfmDTO CreditoPresumidoIbsZfm { get; set; }
            public CreditoPresumidoOperacaoDTO CreditoPresumidoOperacao { get; set; }
            public IbsCbsMonofasicoDTO IbsCbsMonofasico { get; set; }
            public IbsCbsRegimeGeralDTO IbsCbsRegimeGeral { get; set; }

            /// <summary>
            /// Every group of the source replaces the destination's (a missing group clears it).
            /// </summary>
            public static void Copia(IbsCbsDTO origem, IbsCbsDTO destino)
            {
                // The copy is taken first so that destino ends up with new instances; assigning
                // origem's groups directly would make both objects share the same groups. origem
                // must not be null, because copia would then be null and the next line would
                // throw.
                var copia = IbsCbsIsDTO.Copia(origem);
                // Every property is assigned, nulls included, so a group missing from origem
                // clears destino's. Unlike the PopulateObject copies, destino's previous group
                // instances are dropped, not filled.
                destino.IdOrigem = copia.IdOrigem;
                destino.Id = copia.Id;
                destino.SituacaoTributaria = copia.SituacaoTributaria;
                destino.ClasseTributaria = copia.ClasseTributaria;
                destino.TransferenciaDeCredito = copia.TransferenciaDeCredito;
                destino.CreditoPresumidoIbsZfm = copia.CreditoPresumidoIbsZfm;
                destino.CreditoPresumidoOperacao = copia.CreditoPresumidoOperacao;
                destino.IbsCbsMonofasico = copia.IbsCbsMonofasico;
                destino.IbsCbsRegimeGeral = copia.IbsCbsRegimeGeral;
            }
        }

        /// <summary>
        /// The general-regime values: one base shared by IBS and CBS, and a TributoDTO each for the
        /// state IBS, the municipal IBS and CBS.
        /// </summary>
        public class IbsCbsRegimeGeralDTO
        {
            public decimal ValorBcIbsCbs { get; set; }
            public TributoDTO IbsDaUF { get; set; }
            public TributoDTO IbsDoMunicipio { get; set; }
            public TributoDTO Cbs { get; set; }
            public decimal ValorIbs { get; set; }
            public IbsCbsTributacaoRegularDTO TributacaoRegular { get; set; }
        }

        /// <summary>
        /// One tax of the general regime; Aliquota and ValorTributo are non-nullable and read 0
        /// when never set, while the deferral, refund and reduction parts may be absent.
        /// </summary>
        public class TributoDTO
        {
            public decimal Aliquota { get; set; }
            public DiferimentoDTO Diferido { get; set; }
            public decimal? ValorDevolucaoTributo { get; set; }
            public ReducaoDeAliquotaDTO ReducaoDeAliquota { get; set; }
            public decimal ValorTributo { get; set; }
        }

        public class DiferimentoDTO
        {
            public decimal PercDiferimento { get; set; }
            public decimal ValorDiferimento { get; set; }
        }

        public class ReducaoDeAliquotaDTO
        {
            public decimal PercReducaoAliquota { get; set; }
            public decimal AliquotaEfetiva { get; set; }
        }

        /// <summary>
        /// Holds the regular taxation's situation and class as ids rather than objects, with
        /// nullable rates and values for state IBS, municipal IBS and CBS.
        /// </summary>
        public class IbsCbsTributacaoRegularDTO
        {
            public int? IdSituacaoTributaria { get; set; }
            public int? IdClasseTributaria { get; set; }
            public decimal? AliquotaIbsUf { get; set; }
            public decimal? ValorIbsUf { get; set; }
            public decimal? AliquotaIbsMunicipio { get; set; }
            public decimal? ValorIbsMunicipio { get; set; }
            public decimal? AliquotaCbs { get; set; }
            public decimal? ValorCbs { get; set; }
        }

        /// <summary>
        /// Four MonofasiaDTO variants of the single-phase regime, any of which may be null, plus
        /// the IBS and CBS totals.
        /// </summary>
        public class IbsCbsMonofasicoDTO
        {
            public MonofasiaDTO IbsCbsMonofasicoPadrao { get; set; }
            public MonofasiaDTO IbsCbsMonofasicoSujeitoARetencao { get; set; }
            public MonofasiaDTO IbsCbsMonofasicoRetidoAnteriormente { get; set; }
            public MonofasiaDTO IbsCbsMonofasicoDiferido { get; set; }
            public decimal? TotalIbsMonofasico { get; set; }
            public decimal? TotalCbsMonofasico { get; set; }
        }

        public class MonofasiaDTO
        {
            public decimal? QuantidadeTributada { get; set; }
            public decimal? AliquotaIbs { get; set; }
            public decimal? ValorIbs { get; set; }
            public decimal? AliquotaCbs { get; set; }
            public decimal? ValorCbs { get; set; }
        }

        public class CreditoPresumidoOperacaoDTO
        {
            public string Codigo { get; set; }
            public decimal? ValorBaseDeCalculo { get; set; }
            public CreditoPresumidoDTO CreditoPresumidoCbs { get; set; }
            public CreditoPresumidoDTO CreditoPresumidoIbs { get; set; }
        }

        public class CreditoPresumidoDTO
        {
            public decimal? PercentagemCredito { get; set; }
            public decimal? ValorCredito { get; set; }
            public decimal? ValorCreditoCondicaoSuspensiva { get; set; }
        }

        public class CreditoPresumidoIbsZfmDTO
        {
            public string Tipo { get; set; }
            public decimal Valor { get; set; }
        }

        public class TransferenciaDeCreditoDTO
        {
            public decimal ValorCbs { get; set; }
            public decimal ValorIbs { get; set; }
        }
    }
}
