/*
 * Carries a nature of operation: its type and flags, CFOP, tax situations and rates, and three
 * rule lists for withholdings, accounting and IBS/CBS parameters. Clona gives a copy whose lists
 * are new but whose list items share their referenced objects with the original.
 * ObtemRegraDeContabilizacao and ObtemParametroIbsCbs pick one entry per product and group, trying
 * the most specific entry first. The nested types are small reference shapes that those entries
 * hold.
 */
using System.Collections.Generic;
using System.Linq;
using Constants.VO;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A nature of operation (natureza de operação): its CFOP, the tax situations and rates per
    /// tax, the IBS/CBS table, the withholdings and the accounting rules.
    /// </summary>
    public class NaturezaDeOperacaoDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }
        public string Nome { get; set; }
        public string Descricao { get; set; }
        public bool IsAtiva { get; set; }
        public int IdTipo { get; set; }
        /// <summary>
        /// IdTipo is compared with the ids of the Saida and Entrada value objects; any other id
        /// makes both flags false.
        /// </summary>
        public bool IsSaida => IdTipo == TipoDeNaturezaDeOperacaoVO.Saida.Id;
        public bool IsEntrada => IdTipo == TipoDeNaturezaDeOperacaoVO.Entrada.Id;
        public bool IsHabilitadoParaNFe { get; set; }
        public bool IsMovimentacaoDeMercadorias { get; set; }
        public bool IsMovimentacaoDeEstoque { get; set; }
        public bool IsContabilizavel { get; set; }
        public bool IsDevolucao { get; set; }
        public bool IsGerarContasAReceber { get; set; }
        public bool IsContratoDeVendaObrigatorio { get; set; }
        /// <summary>
        /// Cfop and the tax rates are nullable, so an unset value stays distinct from zero.
        /// </summary>
        public int? Cfop { get; set; }
        public string CEnqIpi { get; set; }
        public string CstIcms { get; set; }
        public string Csosn { get; set; }
        public string ModalidadeBcIcms { get; set; }
        public string ModalidadeBcIcmsSt { get; set; }
        public decimal? PercReducaoBcIcms { get; set; }
        public decimal? AliquotaIcms { get; set; }
        public decimal? AliquotaIcmsSt { get; set; }
        public string CstPis { get; set; }
        public decimal? AliquotaPis { get; set; }
        public decimal? AliquotaPisSt { get; set; }
        public string CstCofins { get; set; }
        public decimal? AliquotaCofins { get; set; }
        public decimal? AliquotaCofinsSt { get; set; }
        public string CstIpi { get; set; }
        public decimal? AliquotaIpi { get; set; }
        public string CodigoBeneficioFiscalUF { get; set; }
        public string InformacoesAdicionaisFisco { get; set; }
        public List<RetencaoDTO> Retencoes { get; set; } = new List<RetencaoDTO>();
        /// <summary>
        /// ObtemRegraDeContabilizacao searches this list in three passes, each taking the first
        /// match in list order. First comes a rule whose Produto.Id equals idProduto, whatever its
        /// group; then a rule with no product whose group Id equals idGrupo; then a rule with
        /// neither. For example, product 7 in group 3 with rules [group 3, general] gets the
        /// group-3 rule. With a null or empty list, the result is null.
        /// </summary>
        public List<RegraDeContabilizacaoDTO> RegrasDeContabilizacao { get; set; } = new List<RegraDeContabilizacaoDTO>();
        /// <summary>
        /// ObtemParametroIbsCbs applies the same three passes to this list. A null idProduto skips
        /// the first pass and a null idGrupo skips the second, so with both null only a parameter
        /// with neither product nor group can match.
        /// </summary>
        public List<ParametroIbsCbsDTO> ParametrosIbsCbs { get; set; } = new List<ParametroIbsCbsDTO>();

        /// <summary>
        /// A copy whose lists are lists of their own, so editing the copy leaves this one as it is.
        /// </summary>
        public NaturezaDeOperacaoDTO Clona()
        {
            // MemberwiseClone copies every field, so the copy at first shares the three lists; the
            // next lines replace them.
            var copia = (NaturezaDeOperacaoDTO)MemberwiseClone();
            // Each item is cloned, but RetencaoDTO.Clona is itself a MemberwiseClone, so
            // ContaDebito and the other referenced objects stay shared with the original. A null
            // list stays null.
            copia.Retencoes = Retencoes?.Select(r => r.Clona()).ToList();
            copia.RegrasDeContabilizacao = RegrasDeContabilizacao?.Select(r => r.Clona()).ToList();
            copia.ParametrosIbsCbs = ParametrosIbsCbs?.Select(p => p.Clona()).ToList();
            return copia;
        }

        /// <summary>
        /// Copies every value of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copia(NaturezaDeOperacaoDTO origem, NaturezaDeOperacaoDTO destino)
        {
            Copiador.CopiaPropriedades(origem, destino);
        }

        /// <summary>
        /// The accounting rule of the product, else of its stock group, else the general one
        /// (neither product nor group); null when none applies.
        /// </summary>
        public RegraDeContabilizacaoDTO ObtemRegraDeContabilizacao(int? idProduto, int? idGrupo)
            => RegrasDeContabilizacao?.FirstOrDefault(r => idProduto != null && r.Produto?.Id == idProduto)
               ?? RegrasDeContabilizacao?.FirstOrDefault(r => r.Produto == null && idGrupo != null && r.GrupoDeEstoque?.Id == idGrupo)
               ?? RegrasDeContabilizacao?.FirstOrDefault(r => r.Produto == null && r.GrupoDeEstoque == null);

        /// <summary>
        /// The IBS/CBS parameters of the product, else of its stock group, else the general ones;
        /// null when none applies (without product and group, only the general ones).
        /// </summary>
        public ParametroIbsCbsDTO ObtemParametroIbsCbs(int? idProduto, int? idGrupo)
            => ParametrosIbsCbs?.FirstOrDefault(p => idProduto != null && p.Produto?.Id == idProduto)
               ?? ParametrosIbsCbs?.FirstOrDefault(p => p.Produto == null && idGrupo != null && p.GrupoDeEstoque?.Id == idGrupo)
               ?? ParametrosIbsCbs?.FirstOrDefault(p => p.Produto == null && p.GrupoDeEstoque == null);

        public class ContaContabilDTO
        {
            public int Id { get; set; }
            public string Classificacao { get; set; }
            public int? CodigoReduzido { get; set; }
            public string Nome { get; set; }
        }

        /// <summary>
        /// Inside this class, this nested type and ItemDeEstoqueDTO hide the namespace-level types
        /// of the same names, so the rules hold these two-field shapes.
        /// </summary>
        public class GrupoDeEstoqueDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class ItemDeEstoqueDTO
        {
            public int Id { get; set; }
            public string Nome { get; set; }
        }

        public class SituacaoTributariaDTO
        {
            public int Id { get; set; }
            public string Codigo { get; set; }
        }

        public class ClasseTributariaDTO
        {
            public int Id { get; set; }
            public string Codigo { get; set; }
        }

        /// <summary>
        /// A withholding with its percentage and the account it debits.
        /// </summary>
        public class RetencaoDTO
        {
            public string Nome { get; set; }
            public decimal Percentagem { get; set; }
            public ContaContabilDTO ContaDebito { get; set; }

            public RetencaoDTO Clona() => (RetencaoDTO)MemberwiseClone();
        }

        public class RegraDeContabilizacaoDTO
        {
            public GrupoDeEstoqueDTO GrupoDeEstoque { get; set; }
            public ItemDeEstoqueDTO Produto { get; set; }
            public ContaContabilDTO ContaDebitoDoValorDaOperacao { get; set; }
            public ContaContabilDTO ContaCreditoDoValorDaOperacao { get; set; }
            public ContaContabilDTO ContaDebitoMovEstoque { get; set; }
            public ContaContabilDTO ContaCreditoMovEstoque { get; set; }

            public RegraDeContabilizacaoDTO Clona() => (RegraDeContabilizacaoDTO)MemberwiseClone();
        }

        public class ParametroIbsCbsDTO
        {
            public GrupoDeEstoqueDTO GrupoDeEstoque { get; set; }
            public ItemDeEstoqueDTO Produto { get; set; }
            public SituacaoTributariaDTO SituacaoTributaria { get; set; }
            public ClasseTributariaDTO ClasseTributaria { get; set; }
            public SituacaoTributariaDTO SituacaoTributariaRegular { get; set; }
            public ClasseTributariaDTO ClasseTributariaRegular { get; set; }

            /// <summary>
            /// A shallow clone: the group, product, situation and class objects stay shared with
            /// the original.
            /// </summary>
            public ParametroIbsCbsDTO Clona() => (ParametroIbsCbsDTO)MemberwiseClone();
        }
    }
}
