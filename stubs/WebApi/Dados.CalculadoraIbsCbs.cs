using System.Collections.Generic;

namespace WebApi
{
    /// <summary>
    /// The IBS/CBS calculator's table (dados.calculadora.json): the rates of each year and the
    /// reduction of the classes that have one.
    /// </summary>
    public partial class Dados
    {
        public List<AliquotasIbsCbs> AliquotasDoIbsCbs { get; set; } = new List<AliquotasIbsCbs>();
        public Dictionary<string, decimal> ReducoesDoIbsCbs { get; set; } = new Dictionary<string, decimal>();

        public class AliquotasIbsCbs
        {
            public int Ano { get; set; }
            public decimal IbsUf { get; set; }
            public decimal IbsMun { get; set; }
            public decimal Cbs { get; set; }
        }
    }
}
