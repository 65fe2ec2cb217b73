/*
 * Declares the enums that drive the instalment rules: due-date frequency, treatment of non-working
 * days, and which instalment takes a division remainder.
 */
namespace Constants
{
    /// <summary>
    /// The enumerations of the instalment rules.
    /// </summary>
    public static class Enumeration
    {
        /// <summary>
        /// No explicit values, so the members count from 0 in declaration order: JaVencida is 0 and
        /// Anual is 8.
        /// </summary>
        public enum FrequenciasDeVencimentosEnum { JaVencida, Diaria, Semanal, Quinzenal, Mensal, Bimestral, Trimestral, Semestral, Anual }

        public enum FormasDeTratamentoDeDiasNaoUteisEnum { Manter, Antecipar, Postergar }

        public enum FormasDeAjusteDeRestoDeDivisaoEnum { PrimeiraParcela, UltimaParcela }
    }
}
