using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class IbsCbsIsDTO
    {
        public IsDTO Is { get; set; }
        public IbsCbsDTO IbsCbs { get; set; }
        public class IsDTO
        {
            public decimal ValorIs { get; set; }
            public SituacaoTributariaDTO SituacaoTributaria { get; set; }
        }
        public class IbsCbsDTO
        {
            public int? IdOrigem { get; set; }
            public int Id { get; set; }
            public TransferenciaDeCreditoDTO TransferenciaDeCredito { get; set; }
            public CreditoPresumidoIbsZfmDTO CreditoPresumidoIbsZfm { get; set; }
            public CreditoPresumidoOperacaoDTO CreditoPresumidoOperacao { get; set; }
            public IbsCbsMonofasicoDTO IbsCbsMonofasico { get; set; }
            public IbsCbsRegimeGeralDTO IbsCbsRegimeGeral { get; set; }
        }

        public class IbsCbsRegimeGeralDTO
        {
            public TributoDTO Cbs { get; set; }
            public decimal ValorIbs { get; set; }
            public decimal ValorBcIbsCbs { get; set; }
        }

        public class IbsCbsMonofasicoDTO
        {
            public decimal TotalCbsMonofasico { get; set; }
            public decimal TotalIbsMonofasico { get; set; }
        }

        public class CreditoPresumidoOperacaoDTO
        {
            public CreditoPresumidoDTO CreditoPresumidoCbs { get; set; }
            public CreditoPresumidoDTO CreditoPresumidoIbs { get; set; }
        }

        public class CreditoPresumidoIbsZfmDTO
        {
            public decimal Valor { get; set; }
        }

        public class TransferenciaDeCreditoDTO
        {
            public decimal ValorCbs { get; set; }
            public decimal ValorIbs { get; set; }
        }

        public class TributoDTO
        {
            public decimal ValorTributo { get; set; }
        }

        public class CreditoPresumidoDTO
        {
            public decimal ValorCredito { get; set; }
        }
    }
}
