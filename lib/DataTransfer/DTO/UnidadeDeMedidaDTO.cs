/*
 * Holds a unit with an optional basic unit, kept both as an object and as IdUnidadeBasica, which
 * are set independently.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A unit of measure (SC, KG, T...).
    /// </summary>
    public class UnidadeDeMedidaDTO
    {
        public UnidadeDeMedidaDTO UnidadeBasica { get; set; }
        public decimal Multiplo { get; set; }
        public int? IdUnidadeBasica { get; set; }
        public string AbreviaturaNF { get; set; }
        public int Id { get; set; }
        /// <summary>
        /// Starts true, so a new unit is active unless set otherwise.
        /// </summary>
        public bool Ativa { get; set; } = true;
        public string Abreviatura { get; set; }
        public string Nome { get; set; }
        /// <summary>
        /// Nullable, so a unit can lack a kilogram conversion.
        /// </summary>
        public decimal? FatorDeConversaoParaKg { get; set; }
    }
}
