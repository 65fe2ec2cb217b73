/*
 * Builds instalments from a forecast and stores them: Parcela only makes the list in memory, and
 * Salva must be called on it afterwards so each instalment gets its id from the server. Each
 * instalment's value, due date and accounting entry come from the forecast and the rule alone; no
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.entity;
using Domain.service;
using Facilities.classes;
using Infra.TypeExtension;
using WebserviceClients.Services;
using static Constants.Enumeration;

namespace GarraNo.Builders
{
    /// <summary>
    /// Splits a financial forecast into the instalments of a rule (RegraDeParcelamentoDTO) and
    /// stores them: the n-th falls due n periods after the issue (an overdue one on the issue
    /// date), a due date on a weekend is kept, brought forward to Friday or put off to Monday,
    /// and the cents left by the division go to the first or the last instalment.
    /// </summary>
    public static class ParcelamentoDePrevisaoFinanceira
    {
        public static List<ContaAReceber> Parcela(ContaAReceber previsao, RegraDeParcelamentoDTO regra)
        {
            // An overdue rule always yields a single instalment, whatever NumeroDeParcelas says.
            var quantidade = regra.FrequenciaDeVencimentos == FrequenciasDeVencimentosEnum.JaVencida ? 1 : regra.NumeroDeParcelas;
            if (quantidade < 1)
                throw new Exception("Número de parcelas inválido!");
            // Truncates to cents: 100.00 in 3 gives 33.33 each, leaving 0.01 that goes to
            // instalment 1 or to instalment 3, as the rule says.
            var valor = Math.Floor(previsao.ValorPrincipal / quantidade * 100) / 100;
            var resto = previsao.ValorPrincipal - valor * quantidade;
            var ajustada = regra.FormaDeAjusteDeRestoDeDivisao == FormasDeAjusteDeRestoDeDivisaoEnum.PrimeiraParcela ? 1 : quantidade;
            var parcelas = new List<ContaAReceber>();
            for (int n = 1; n <= quantidade; n++)
            {
                // Fields not set below keep the forecast's values.
                var parcela = CloneObject.Clone(previsao);
                parcela.NumeroParcela = n + "/" + quantidade;
                parcela.ValorPrincipal = valor + (n == ajustada ? resto : 0);
                parcela.DataVencimento = ajustaDiaNaoUtil(vencimento(previsao.DataEmissao, regra.FrequenciaDeVencimentos, n), regra.FormaDeTratamentoDeDiasNaoUteis);
                if (parcela.LancamentoContabil != null)
                {
                    parcela.LancamentoContabil.Valor = parcela.ValorPrincipal;
                    foreach (var partida in parcela.LancamentoContabil.Partidas)
                    {
                        // Sides that were zero stay zero; every other side takes the instalment's
                        // value.
                        partida.ValorDebito = partida.ValorDebito == 0 ? 0 : parcela.ValorPrincipal;
                        partida.ValorCredito = partida.ValorCredito == 0 ? 0 : parcela.ValorPrincipal;
                    }
                }
                parcelas.Add(parcela);
            }
            return parcelas;
        }

        /// <summary>
        /// Stores the instalments (each gets its id).
        /// </summary>
        public static void Salva(IEnumerable<ContaAReceber> parcelas)
        {
            // Stored one at a time; if a call throws, the instalments before it already have their
            // ids and the rest are not sent.
            foreach (var parcela in parcelas)
                parcela.Id = Financeiro2.SalvaContaAReceber(Login.SessionId, parcela);
        }

        static DateTime vencimento(DateTime emissao, FrequenciasDeVencimentosEnum frequencia, int n)
        {
            switch (frequencia)
            {
                case FrequenciasDeVencimentosEnum.JaVencida: return emissao;
                case FrequenciasDeVencimentosEnum.Diaria: return emissao.AddDays(n);
                case FrequenciasDeVencimentosEnum.Semanal: return emissao.AddDays(7 * n);
                case FrequenciasDeVencimentosEnum.Quinzenal: return emissao.AddDays(15 * n);
                case FrequenciasDeVencimentosEnum.Bimestral: return emissao.AddMonths(2 * n);
                case FrequenciasDeVencimentosEnum.Trimestral: return emissao.AddMonths(3 * n);
                case FrequenciasDeVencimentosEnum.Semestral: return emissao.AddMonths(6 * n);
                case FrequenciasDeVencimentosEnum.Anual: return emissao.AddYears(n);
                // Any other frequency is monthly; AddMonths clamps to the month's end, so 31
                // January plus one month falls on 28 or 29 February.
                default: return emissao.AddMonths(n);
            }
        }

        static DateTime ajustaDiaNaoUtil(DateTime data, FormasDeTratamentoDeDiasNaoUteisEnum forma)
        {
            // Any forma other than Manter or Antecipar moves the date forward, so Saturday reaches
            // Monday after two steps; Antecipar takes Sunday back to Friday.
            while (data.IsSabadoOuDomingo() && forma != FormasDeTratamentoDeDiasNaoUteisEnum.Manter)
                data = data.AddDays(forma == FormasDeTratamentoDeDiasNaoUteisEnum.Antecipar ? -1 : 1);
            return data;
        }
    }
}
