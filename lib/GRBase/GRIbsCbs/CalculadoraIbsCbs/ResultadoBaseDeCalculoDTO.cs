namespace GRIbsCbs.CalculadoraIbsCbs
{
    /// <summary>
    /// The base the calculator worked out (calculadora/base-calculo/cbs-ibs-mercadorias).
    /// </summary>
    public class ResultadoBaseDeCalculoDTO
    {
        public decimal baseCalculo { get; set; }
    }
}
