using DataTransfer.DTO;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GRBase.BusinessRules
{
    /// <summary>
    /// The note's rules run when a note is copied: taxes from its nature, withholdings, amount
    /// receivable, instalments and accounting.
    /// </summary>
    public static class NotaFiscalDeSaidaBR
    {
        /// <summary>
        /// Each item takes the CFOP, tax situations and rates of the note's nature.
        /// </summary>
        public static void CarregaParametrizacaoTributaria(NotaFiscalDeSaidaDTO nota)
        {
            foreach (var item in nota.Itens)
            {
                CarregaParametrizacaoTributaria(nota, item);
            }

            Totaliza(nota);
        }

        /// <summary>
        /// The item takes the CFOP, tax situations and rates of the note's nature; its values,
        /// bases and taxes follow them.
        /// </summary>
        public static void CarregaParametrizacaoTributaria(NotaFiscalDeSaidaDTO nota, NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            var n = nota.NaturezaDeOperacao;

            item.CfopSaida = n.Cfop ?? item.CfopSaida;
            item.CstIcms = n.CstIcms;
            item.Csosn = n.Csosn;
            item.ModalidadeBcIcms = n.ModalidadeBcIcms;
            item.ModalidadeBcIcmsSt = n.ModalidadeBcIcmsSt;
            item.PercReducaoBcIcms = n.PercReducaoBcIcms ?? 0m;
            item.AliquotaIcms = n.AliquotaIcms ?? 0m;
            item.AliquotaIcmsSt = n.AliquotaIcmsSt ?? 0m;
            item.CstPis = n.CstPis;
            item.AliquotaPis = n.AliquotaPis ?? 0m;
            item.AliquotaPisSt = n.AliquotaPisSt ?? 0m;
            item.CstCofins = n.CstCofins;
            item.AliquotaCofins = n.AliquotaCofins ?? 0m;
            item.AliquotaCofinsSt = n.AliquotaCofinsSt ?? 0m;
            item.CstIpi = n.CstIpi;
            item.CEnqIpi = n.CEnqIpi;
            item.AliquotaIpi = n.AliquotaIpi ?? 0m;
            item.CodigoBeneficioFiscalUF = n.CodigoBeneficioFiscalUF;

            ItemDeNotaFiscalDeSaidaBR.Calcula(item);
            ItemDeNotaFiscalDeSaidaBR.CalculaBasesDosImpostos(item);
            ItemDeNotaFiscalDeSaidaBR.CalculaImpostos(item);
        }

        /// <summary>
        /// The withholdings are those of the nature, replacing the note's.
        /// </summary>
        public static void GeraRetencoes(NotaFiscalDeSaidaDTO nota)
        {
            nota.Retencoes = (nota.NaturezaDeOperacao.Retencoes ?? new List<NaturezaDeOperacaoDTO.RetencaoDTO>())
                .Select(r => new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = r.Nome, Percentagem = r.Percentagem, IdContaDebito = r.ContaDebito?.Id })
                .ToList();
        }

        /// <summary>
        /// Each withholding is its percentage of the note's net value.
        /// </summary>
        public static void CalculaRetencoes(NotaFiscalDeSaidaDTO nota)
        {
            foreach (var r in nota.Retencoes)
            {
                r.Valor = Math.Round(nota.ValorLiquido * r.Percentagem / 100m, 2);
            }

            nota.ValorTotalDasRetencoes = nota.Retencoes.Sum(r => r.Valor);
        }

        public const string PrefixoDoTextoDasRetencoes = "Retenções: ";

        /// <summary>
        /// One line of the complementary information names the withholdings; it replaces the line
        /// written before.
        /// </summary>
        public static void GeraTextoRetencoes(NotaFiscalDeSaidaDTO nota)
        {
            var linhas = (nota.InformacoesComplementares ?? "").Split('\n')
                .Where(l => l.Length > 0 && !l.StartsWith(PrefixoDoTextoDasRetencoes)).ToList();

            if (nota.Retencoes.Count > 0)
            {
                linhas.Add(PrefixoDoTextoDasRetencoes + string.Join("; ", nota.Retencoes.Select(r => $"{r.NomeDaRetencao} {r.Percentagem:0.##}% = {r.Valor:N2}")));
            }

            nota.InformacoesComplementares = string.Join("\n", linhas);
        }

        public static void CalculaValorTotalParaRecebimento(NotaFiscalDeSaidaDTO nota)
        {
            nota.ValorTotalParaRecebimento = nota.ValorLiquido - nota.ValorTotalDasRetencoes;
        }

        /// <summary>
        /// The amount receivable is spread over the instalments in their present proportions
        /// (equally when they sum zero); the last takes the rounding.
        /// </summary>
        public static void RecalculaDuplicatas(NotaFiscalDeSaidaDTO nota)
        {
            var duplicatas = nota.Duplicatas;

            if (duplicatas.Count > 0)
            {
                var soma = duplicatas.Sum(d => d.Valor);
                var restante = nota.ValorTotalParaRecebimento;

                for (int i = 0; i < duplicatas.Count - 1; i++)
                {
                    var parte = soma == 0m ? 1m / duplicatas.Count : duplicatas[i].Valor / soma;
                    duplicatas[i].Valor = Math.Round(nota.ValorTotalParaRecebimento * parte, 2);
                    restante -= duplicatas[i].Valor;
                }

                duplicatas[duplicatas.Count - 1].Valor = restante;
            }

            nota.ValorTotalDasDuplicatas = duplicatas.Sum(d => d.Valor);
        }

        /// <summary>
        /// Each item's debit and credit accounts come from the nature's rule for its product or
        /// group; items without a rule keep theirs.
        /// </summary>
        public static void AplicaRegraDeContabilizacao(NotaFiscalDeSaidaDTO nota)
        {
            foreach (var item in nota.Itens)
            {
                var regra = nota.NaturezaDeOperacao.ObtemRegraDeContabilizacao(item.ItemDeEstoque?.Id, item.ItemDeEstoque?.IdGrupo);

                if (regra == null)
                {
                    continue;
                }

                item.CodificacaoDoDebito = Codificacao(regra.ContaDebitoDoValorDaOperacao, item.CodificacaoDoDebito);
                item.CodificacaoDoCredito = Codificacao(regra.ContaCreditoDoValorDaOperacao, item.CodificacaoDoCredito);
            }
        }

        private static CodificacaoContabilDTO Codificacao(NaturezaDeOperacaoDTO.ContaContabilDTO conta, CodificacaoContabilDTO atual)
        {
            if (conta == null)
            {
                return atual;
            }

            var c = atual ?? new CodificacaoContabilDTO();
            c.IdContaContabil = conta.Id;
            c.Classificacao = conta.Classificacao;
            c.CodigoReduzido = conta.CodigoReduzido;
            c.NomeDaContaContabil = conta.Nome;
            return c;
        }

        /// <summary>
        /// The note's totals from its items.
        /// </summary>
        public static void Totaliza(NotaFiscalDeSaidaDTO nota)
        {
            nota.ValorTotalDosProdutos = nota.Itens.Sum(i => i.ValorTotal);
            nota.ValorLiquido = nota.Itens.Sum(i => i.ValorLiquido);
            nota.ValorAcrescimosEDescontos = nota.ValorLiquido - nota.ValorTotalDosProdutos;
        }
    }
}
