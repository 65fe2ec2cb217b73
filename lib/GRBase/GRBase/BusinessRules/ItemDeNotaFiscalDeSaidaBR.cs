using DataTransfer.DTO;

namespace GRBase.BusinessRules
{
    public static class ItemDeNotaFiscalDeSaidaBR
    {
        public static void Calcula(NotaFiscalDeSaidaDTO.ItemDTO item)
        {
            CalculaValorTotal(item);
            CalculaValorLiquido(item);
        }

        public static void CalculaBasesDosImpostos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaImpostos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorAcrescimosEDescontos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorUnitario(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        /// <summary>
        /// Quantity times unit price.
        /// </summary>
        public static void CalculaValorTotal(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorTotal = System.Math.Round(item.Quantidade * item.ValorUnitario, 2);

        /// <summary>
        /// The total with freight, insurance and other expenses, less the discount.
        /// </summary>
        public static void CalculaValorLiquido(NotaFiscalDeSaidaDTO.ItemDTO item)
            => item.ValorLiquido = item.ValorTotal + item.ValorFrete + item.ValorSeguro + item.ValorOutrasDespesas - item.ValorDesconto;

        public static void CalculaValorBcIcms(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorIcms(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorIcmsSt(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorIcmsDesonerado(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorIcmsUfDestino(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorPis(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorPisSt(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorCofins(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorCofinsSt(NotaFiscalDeSaidaDTO.ItemDTO item) { }
    }
}
