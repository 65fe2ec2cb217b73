using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class RegraDeParcelamentoDTO
    {
        public string FormaDeTratamentoDeDiasNaoUteis { get; set; }
        public string FrequenciaDeVencimentos { get; set; }
        public int NumeroDeParcelas { get; set; }
        public string FormaDeAjusteDeRestoDeDivisao { get; set; }
    }
}
