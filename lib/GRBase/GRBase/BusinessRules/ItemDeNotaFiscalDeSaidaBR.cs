using DataTransfer.DTO;

namespace GRBase.BusinessRules
{
    public static class ItemDeNotaFiscalDeSaidaBR
    {
        public static void Calcula(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaBasesDosImpostos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaImpostos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorAcrescimosEDescontos(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorUnitario(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorTotal(NotaFiscalDeSaidaDTO.ItemDTO item) { }

        public static void CalculaValorLiquido(NotaFiscalDeSaidaDTO.ItemDTO item) { }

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
