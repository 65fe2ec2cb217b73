using System;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A period of days, both ends included, as the list calls send it.
    /// </summary>
    public class PeriodoDTO
    {
        public DateTime DataInicial { get; set; }
        public DateTime DataFinal { get; set; }

        public PeriodoDTO() { }

        public PeriodoDTO(DateTime dataInicial, DateTime dataFinal)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;
        }
    }
}
