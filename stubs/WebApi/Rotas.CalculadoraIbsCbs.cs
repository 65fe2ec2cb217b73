using System;
using System.Linq;
using DataTransfer.DTO;
using GRIbsCbs.CalculadoraIbsCbs;
using Newtonsoft.Json;

namespace WebApi
{
    /// <summary>
    /// Stands in for the IBS/CBS calculator of the tax reform: the base of a sale of goods, and
    /// the general regime's taxes of each item from the year's rates, the class's reduction and
    /// the base sent. A refusal is answered as 400 with the calculator's error (JSON).
    /// </summary>
    public partial class Rotas
    {
        [Rota("POST", "calculadora/base-calculo/cbs-ibs-mercadorias")]
        public ResultadoBaseDeCalculoDTO BaseDeCalculoIbsCbsMercadorias(Pedido pedido)
        {
            var p = pedido.Le<ParametrosBaseDeCalculoIbsCbsDTO>();
            var baseCalculo = p.valorBem + p.frete + p.demaisImportancias + p.encargos + p.juros + p.multas + p.impostoSeletivo + p.outrosTributos
                - p.icms - p.iss - p.pis - p.cofins;
            if (baseCalculo < 0)
                throw erroDaCalculadora("A base de cálculo não pode ser negativa.");

            return new ResultadoBaseDeCalculoDTO { baseCalculo = baseCalculo };
        }

        [Rota("POST", "calculadora/regime-geral")]
        public ResultadoCalculoDTO RegimeGeralIbsCbs(Pedido pedido)
        {
            var p = pedido.Le<ParametrosCalculoDTO>();
            if (p.municipio == null || string.IsNullOrWhiteSpace(p.uf))
                throw erroDaCalculadora("O município e a UF são obrigatórios.");
            if (p.itens == null || !p.itens.Any())
                throw erroDaCalculadora("Nenhum item informado.");
            var ano = DateTimeOffset.TryParse(p.dataHoraEmissao, out var emissao) ? emissao.Year : DateTime.Today.Year;
            var aliquotas = Dados.AliquotasDoIbsCbs.Where(a => a.Ano <= ano).OrderBy(a => a.Ano).LastOrDefault()
                ?? throw erroDaCalculadora($"Sem alíquotas do IBS/CBS para {ano}.");

            var resultado = new ResultadoCalculoDTO();
            foreach (var item in p.itens)
            {
                if (item.baseCalculo < 0)
                    throw erroDaCalculadora($"Item {item.numero}: a base de cálculo não pode ser negativa.");
                var (situacao, classe) = classeDoItem(item.numero, item.cst, item.cClassTrib);
                if (classe.IsgTribRegular && item.tributacaoRegular == null)
                    throw erroDaCalculadora($"Item {item.numero}: a classe {classe.Codigo} exige a tributação regular.");

                var calculado = new ResultadoCalculoDTO.ItemDTO { numero = item.numero, cst = item.cst, cClassTrib = item.cClassTrib, baseCalculo = item.baseCalculo };
                (calculado.ibsUf, calculado.ibsMun, calculado.cbs) = tributos(aliquotas, situacao, classe, item.baseCalculo);
                if (item.tributacaoRegular != null)
                {
                    var (situacaoRegular, classeRegular) = classeDoItem(item.numero, item.tributacaoRegular.cst, item.tributacaoRegular.cClassTrib);
                    var regular = new ResultadoCalculoDTO.TributacaoRegularDTO { cst = situacaoRegular.Cst, cClassTrib = classeRegular.Codigo };
                    (regular.ibsUf, regular.ibsMun, regular.cbs) = tributos(aliquotas, situacaoRegular, classeRegular, item.baseCalculo);
                    calculado.tributacaoRegular = regular;
                }
                resultado.itens.Add(calculado);
            }
            return resultado;
        }

        (SituacaoTributariaDTO, ClasseTributariaDTO) classeDoItem(int numero, string cst, string codigo)
        {
            var situacao = Dados.SituacoesTributarias.FirstOrDefault(s => s.Cst == cst)
                ?? throw erroDaCalculadora($"Item {numero}: CST {cst} desconhecido.");
            var classe = Dados.ClassesTributarias.FirstOrDefault(c => c.IdCST == situacao.Id && c.Codigo == codigo)
                ?? throw erroDaCalculadora($"Item {numero}: classificação tributária {codigo} não pertence ao CST {cst}.");
            return (situacao, classe);
        }

        /// <summary>
        /// Taxes are due only under a situation of IBS/CBS; each is base × (rate less the class's
        /// reduction).
        /// </summary>
        (ResultadoCalculoDTO.TributoDTO, ResultadoCalculoDTO.TributoDTO, ResultadoCalculoDTO.TributoDTO) tributos(Dados.AliquotasIbsCbs aliquotas, SituacaoTributariaDTO situacao, ClasseTributariaDTO classe, decimal baseCalculo)
        {
            var reducao = Dados.ReducoesDoIbsCbs.TryGetValue(classe.Codigo, out var r) ? r : 0M;
            ResultadoCalculoDTO.TributoDTO tributo(decimal aliquota)
            {
                aliquota = situacao.IsIbsCbs ? aliquota : 0M;
                var efetiva = decimal.Round(aliquota * (1 - reducao / 100), 4);
                return new ResultadoCalculoDTO.TributoDTO { aliquota = aliquota, percReducao = reducao, aliquotaEfetiva = efetiva, valor = decimal.Round(baseCalculo * efetiva / 100, 2) };
            }
            return (tributo(aliquotas.IbsUf), tributo(aliquotas.IbsMun), tributo(aliquotas.Cbs));
        }

        static RecusaException erroDaCalculadora(string detalhe)
            => new RecusaException(JsonConvert.SerializeObject(new ErroCalculoDTO { status = 400, title = "Requisição inválida", detail = detalhe }));
    }
}
