/*
 * Maps the calculator's response into the ERP's IBS/CBS DTO, reading only its first item. The
 * situation and class are found in CacheLocal by their codes. Each tax result becomes a group
 * carrying its reduction and an empty deferral. The IBS total is the state value plus the
 * municipal value.
 */
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;
using static DataTransfer.DTO.IbsCbsIsDTO;

namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// Turns the calculator's answer for the first item into the item's IBS/CBS: the situation
    /// and class found by their codes, and the general regime's groups (with their reduction and
    /// an empty deferral, so they can be edited).
    /// </summary>
    public class ResultadoCalculoMapper
    {
        public IbsCbsIsDTO Map(ResultadoCalculoDTO resultado)
        {
            // First throws on an empty item list. The one-item request sent by IbsCbsHelper yields
            // one item.
            var item = resultado.itens.First();
            // An unknown CST gives a null situation.
            var situacao = situacaoDoCst(item.cst);
            // Null when the class needs no regular taxation, and then TributacaoRegular stays
            // null.
            var regular = item.tributacaoRegular;

            // ValorIbs here is the calculator's own sum. IbsCbsHelper.CalculaFechamento recomputes
            // it once a rate, deferral or refund is edited.
            return new IbsCbsIsDTO
            {
                IbsCbs = new IbsCbsDTO
                {
                    SituacaoTributaria = situacao,
                    ClasseTributaria = classe(situacao, item.cClassTrib),
                    IbsCbsRegimeGeral = new IbsCbsRegimeGeralDTO
                    {
                        ValorBcIbsCbs = item.baseCalculo,
                        IbsDaUF = tributo(item.ibsUf),
                        IbsDoMunicipio = tributo(item.ibsMun),
                        Cbs = tributo(item.cbs),
                        ValorIbs = item.ibsUf.valor + item.ibsMun.valor,
                        TributacaoRegular = regular == null ? null : new IbsCbsTributacaoRegularDTO
                        {
                            IdSituacaoTributaria = situacaoDoCst(regular.cst)?.Id,
                            IdClasseTributaria = classe(situacaoDoCst(regular.cst), regular.cClassTrib)?.Id,
                            AliquotaIbsUf = regular.ibsUf.aliquotaEfetiva,
                            ValorIbsUf = regular.ibsUf.valor,
                            AliquotaIbsMunicipio = regular.ibsMun.aliquotaEfetiva,
                            ValorIbsMunicipio = regular.ibsMun.valor,
                            AliquotaCbs = regular.cbs.aliquotaEfetiva,
                            ValorCbs = regular.cbs.valor
                        }
                    }
                }
            };
        }

        static SituacaoTributariaDTO situacaoDoCst(string cst) => CacheLocal.SituacoesTributarias.FirstOrDefault(s => s.Cst == cst);

        /// <summary>
        /// Matches the code and the situation's Id together. With a null situation, IdCST is
        /// compared with null.
        /// </summary>
        static ClasseTributariaDTO classe(SituacaoTributariaDTO situacao, string codigo)
            => CacheLocal.ClassesTributarias.FirstOrDefault(c => c.Codigo == codigo && c.IdCST == situacao?.Id);

        /// <summary>
        /// A reduction is always attached, so CalculaFechamento recomputes the effective rate from
        /// the rate and percentage. The deferral starts empty so it can be filled in the editor.
        /// </summary>
        static TributoDTO tributo(ResultadoCalculoDTO.TributoDTO t) => new TributoDTO
        {
            Aliquota = t.aliquota,
            ReducaoDeAliquota = new ReducaoDeAliquotaDTO { PercReducaoAliquota = t.percReducao, AliquotaEfetiva = t.aliquotaEfetiva },
            Diferido = new DiferimentoDTO(),
            ValorTributo = t.valor
        };
    }
}
