using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Newtonsoft.Json;
using static DataTransfer.DTO.IbsCbsIsDTO;

namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// The IBS/CBS of an item: its base and taxes asked of the calculator, and the closing of the
    /// general regime's values worked out here when a rate, deferral or refund is edited.
    /// </summary>
    public static class IbsCbsHelper
    {
        /// <summary>
        /// Each tax is base × effective rate (the rate less its reduction), less the deferred part
        /// and the refund; the IBS is the state's plus the municipality's.
        /// </summary>
        public static void CalculaFechamento(IbsCbsRegimeGeralDTO regimeGeral)
        {
            foreach (var tributo in new[] { regimeGeral.IbsDaUF, regimeGeral.IbsDoMunicipio, regimeGeral.Cbs }.Where(t => t != null))
            {
                var aliquota = tributo.Aliquota;
                if (tributo.ReducaoDeAliquota != null)
                    aliquota = tributo.ReducaoDeAliquota.AliquotaEfetiva = decimal.Round(tributo.Aliquota * (1 - tributo.ReducaoDeAliquota.PercReducaoAliquota / 100), 4);

                var valor = decimal.Round(regimeGeral.ValorBcIbsCbs * aliquota / 100, 2);
                if (tributo.Diferido != null)
                    valor -= tributo.Diferido.ValorDiferimento = decimal.Round(valor * tributo.Diferido.PercDiferimento / 100, 2);

                tributo.ValorTributo = valor - (tributo.ValorDevolucaoTributo ?? 0M);
            }

            regimeGeral.ValorIbs = (regimeGeral.IbsDaUF?.ValorTributo ?? 0M) + (regimeGeral.IbsDoMunicipio?.ValorTributo ?? 0M);
        }

        /// <summary>
        /// The base as the calculator works it out from the item's values.
        /// </summary>
        public static decimal CalculaBaseDeCalculo(ParametrosBaseDeCalculoIbsCbsDTO parametros)
            => envia<ResultadoBaseDeCalculoDTO>("calculadora/base-calculo/cbs-ibs-mercadorias", parametros).baseCalculo;

        /// <summary>
        /// The item's taxes under the nature of operation's IBS/CBS parameter for the product (or
        /// else its group, or else the one for any product); null when the nature has none.
        /// </summary>
        public static IbsCbsIsDTO GeraTributos(ParametrosBaseDeCalculoIbsCbsDTO parametros, string codigoIbge, string uf, decimal quantidade, string unidade, NaturezaDeOperacaoDTO natureza, ItemDeEstoqueDTO item)
        {
            var parametro = natureza?.ParametrosIbsCbs?
                .OrderBy(p => p.Produto != null ? 0 : p.GrupoDeEstoque != null ? 1 : 2)
                .FirstOrDefault(p => (p.Produto == null || p.Produto.Id == item.Id) && (p.GrupoDeEstoque == null || p.GrupoDeEstoque.Id == item.IdGrupo));
            if (parametro?.SituacaoTributaria == null || parametro.ClasseTributaria == null)
                return null;

            var requisicao = new ParametrosCalculoDTO
            {
                id = Guid.NewGuid().ToString(),
                versao = "1",
                dataHoraEmissao = string.Format("{0:yyyy-MM-dd'T'HH:mm:sszzz}", DateTime.Now),
                municipio = int.Parse(codigoIbge),
                uf = uf,
                itens = new List<ParametrosCalculoDTO.ItemDTO>
                {
                    new ParametrosCalculoDTO.ItemDTO
                    {
                        numero = 1,
                        ncm = item.CodigoNcm,
                        quantidade = quantidade,
                        unidade = unidade,
                        baseCalculo = CalculaBaseDeCalculo(parametros),
                        cst = parametro.SituacaoTributaria.Codigo,
                        cClassTrib = parametro.ClasseTributaria.Codigo,
                        tributacaoRegular = parametro.ClasseTributariaRegular == null ? null : new ParametrosCalculoDTO.TributacaoRegularDTO
                        {
                            cst = parametro.SituacaoTributariaRegular?.Codigo,
                            cClassTrib = parametro.ClasseTributariaRegular.Codigo
                        }
                    }
                }
            };

            return new ResultadoCalculoMapper().Map(envia<ResultadoCalculoDTO>("calculadora/regime-geral", requisicao));
        }

        static T envia<T>(string rota, object parametros)
        {
            var resposta = CalculadoraIbsCbs.CalculadoraRestClient.Post(rota, JsonConvert.SerializeObject(parametros));
            if (!resposta.IsSucesso)
                throw new Exception(JsonConvert.DeserializeObject<ErroCalculoDTO>(resposta.Dados).detail);

            return JsonConvert.DeserializeObject<T>(resposta.Dados);
        }
    }
}
