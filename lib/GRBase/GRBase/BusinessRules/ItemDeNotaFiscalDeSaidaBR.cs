using System;
using DataTransfer.DTO;

namespace GRBase.BusinessRules
{
    public static class ItemDeNotaFiscalDeSaidaBR
    {
        /// <summary>
        /// ICMS situations with no ICMS of the operation itself: exempt, not taxed, suspended,
        /// charged before by substitution, and exempt with substitution.
        /// </summary>
        private static readonly string[] CstsIcmsSemBase = { "30", "40", "41", "50", "60" };

        /// <summary>
        /// ICMS situations that charge ICMS by substitution.
        /// </summary>
        private static readonly string[] CstsIcmsComSt = { "10", "30", "70", "90" };

        /// <summary>
        /// PIS/COFINS situations taxed on the value (01, 02) or on other bases (49 onwards);
        /// the others (single-phase, zero rate, exempt, suspended...) have no base.
        /// </summary>
        private static bool IsPisCofinsTributado(string cst)
            => cst == null || cst == "01" || cst == "02" || string.CompareOrdinal(cst, "49") >= 0;

        public static void Calcula(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            CalculaValorTotal(item);
            CalculaValorLiquido(item);
        }

        public static void CalculaBasesDosImpostos(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            CalculaValorBcIcms(item);
            var baseDaOperacao = ValorDaOperacao(item);
            item.ValorBcIcmsSt = Array.IndexOf(CstsIcmsComSt, item.CstIcms) >= 0 && item.AliquotaIcmsSt > 0 ? baseDaOperacao + item.ValorIpi : 0;
            item.ValorBcIcmsUfDestino = item.AliquotaIcmsUfDestino > 0 ? baseDaOperacao : 0;
            item.ValorBcIcmsDesonerado = string.IsNullOrEmpty(item.MotivoDesoneracaoIcms) ? 0 : baseDaOperacao;
            item.ValorBcPis = IsPisCofinsTributado(item.CstPis) ? baseDaOperacao : 0;
            item.ValorBcPisSt = item.AliquotaPisSt > 0 ? baseDaOperacao : 0;
            item.ValorBcCofins = IsPisCofinsTributado(item.CstCofins) ? baseDaOperacao : 0;
            item.ValorBcCofinsSt = item.AliquotaCofinsSt > 0 ? baseDaOperacao : 0;
        }

        public static void CalculaImpostos(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            CalculaValorIcms(item);
            CalculaValorIcmsSt(item);
            CalculaValorIcmsUfDestino(item);
            CalculaValorIcmsDesonerado(item);
            CalculaValorPis(item);
            CalculaValorPisSt(item);
            CalculaValorCofins(item);
            CalculaValorCofinsSt(item);
        }

        /// <summary>
        /// Freight, insurance, other expenses and the discount are kept in cents, as the liquid
        /// value and the note's totals sum them. The taxes stay as they are (a note read from its
        /// XML keeps the file's).
        /// </summary>
        public static void CalculaValorAcrescimosEDescontos(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            item.ValorFrete = Math.Round(item.ValorFrete, 2);
            item.ValorSeguro = Math.Round(item.ValorSeguro, 2);
            item.ValorOutrasDespesas = Math.Round(item.ValorOutrasDespesas, 2);
            item.ValorDesconto = Math.Round(item.ValorDesconto, 2);
        }

        /// <summary>
        /// The total divided by the quantity; with no quantity the price stays.
        /// </summary>
        public static void CalculaValorUnitario(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            if (item.Quantidade != 0)
                item.ValorUnitario = Math.Round(item.ValorTotal / item.Quantidade, 10);
        }

        /// <summary>
        /// Quantity times unit price.
        /// </summary>
        public static void CalculaValorTotal(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorTotal = Math.Round(item.Quantidade * item.ValorUnitario, 2);

        /// <summary>
        /// The total with freight, insurance and other expenses, less the discount, plus the IPI
        /// and the IS (both charged on top of the price).
        /// </summary>
        public static void CalculaValorLiquido(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorLiquido = ValorDaOperacao(item) + item.ValorIpi + (item.IbsCbsIs?.Is?.ValorIs ?? 0);

        /// <summary>
        /// The value of the operation less the reduction of the base; none where the situation
        /// carries no ICMS of its own.
        /// </summary>
        public static void CalculaValorBcIcms(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorBcIcms = Array.IndexOf(CstsIcmsSemBase, item.CstIcms) >= 0
                ? 0
                : Math.Round(ValorDaOperacao(item) * (1 - item.PercReducaoBcIcms / 100), 2);

        /// <summary>
        /// The base times the rate, less the deferred part.
        /// </summary>
        public static void CalculaValorIcms(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorIcms = Percentual(Percentual(item.ValorBcIcms, item.AliquotaIcms), 100 - item.PercDiferimentoIcms);

        /// <summary>
        /// The ICMS of the substitution's base less the operation's own ICMS, never below zero.
        /// </summary>
        public static void CalculaValorIcmsSt(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorIcmsSt = Math.Max(0, Percentual(item.ValorBcIcmsSt, item.AliquotaIcmsSt) - item.ValorIcms);

        public static void CalculaValorIcmsDesonerado(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorIcmsDesonerado = Percentual(item.ValorBcIcmsDesonerado, item.AliquotaIcmsDesonerado);

        /// <summary>
        /// The difference between the destination state's rate and the interstate rate.
        /// </summary>
        public static void CalculaValorIcmsUfDestino(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorIcmsUfDestino = Math.Max(0, Percentual(item.ValorBcIcmsUfDestino, item.AliquotaIcmsUfDestino - item.AliquotaIcmsInterestadual));

        public static void CalculaValorPis(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorPis = Percentual(item.ValorBcPis, item.AliquotaPis);

        public static void CalculaValorPisSt(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorPisSt = Percentual(item.ValorBcPisSt, item.AliquotaPisSt);

        public static void CalculaValorCofins(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorCofins = Percentual(item.ValorBcCofins, item.AliquotaCofins);

        public static void CalculaValorCofinsSt(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorCofinsSt = Percentual(item.ValorBcCofinsSt, item.AliquotaCofinsSt);

        private static decimal ValorDaOperacao(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorTotal + item.ValorFrete + item.ValorSeguro + item.ValorOutrasDespesas - item.ValorDesconto;

        private static decimal Percentual(decimal valor, decimal percentual) => Math.Round(valor * percentual / 100, 2);
    }
}
