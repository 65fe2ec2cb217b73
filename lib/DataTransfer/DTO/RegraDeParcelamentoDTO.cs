using static Constants.Enumeration;

namespace DataTransfer.DTO
{
    /// <summary>
    /// How a value is split into instalments: how many, how often they fall due, what to do with
    /// a due date on a non-working day and which instalment takes the cents left over.
    /// </summary>
    public class RegraDeParcelamentoDTO
    {
        public int NumeroDeParcelas { get; set; }
        public FrequenciasDeVencimentosEnum FrequenciaDeVencimentos { get; set; }
        public FormasDeTratamentoDeDiasNaoUteisEnum FormaDeTratamentoDeDiasNaoUteis { get; set; }
        public FormasDeAjusteDeRestoDeDivisaoEnum FormaDeAjusteDeRestoDeDivisao { get; set; }
    }
}
