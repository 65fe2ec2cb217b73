namespace Domain.entity
{
    /// <summary>
    /// A grain classification parameter (moisture, impurities...). The contract's editor names the
    /// type only as the data source of a binding that it never fills.
    /// </summary>
    public class ParametroDeClassificacaoDeGraos
    {
    }
}
