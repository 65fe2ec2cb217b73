namespace GRCompras.BusinessRules
{
    /// <summary>
    /// Freight rules of the purchases module.
    /// </summary>
    public static class FreteCalculator
    {
        /// <summary>
        /// The weight on which the freight is discounted: the shortfall between origin and
        /// destination beyond the tolerance (a percentage of the origin weight); zero within it.
        /// </summary>
        public static decimal CalculaPesoBaseDesconto(decimal pesoOrigem, decimal pesoDestino, decimal percentualDeTolerancia)
        {
            var quebra = pesoOrigem - pesoDestino;
            var tolerancia = pesoOrigem * percentualDeTolerancia / 100m;
            return quebra > tolerancia ? quebra - tolerancia : 0m;
        }
    }
}
