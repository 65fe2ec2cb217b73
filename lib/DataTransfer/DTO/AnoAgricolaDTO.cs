/*
 * Carries a crop year's id, display label, active flag and start and end dates.
 */
using System;
namespace DataTransfer.DTO
{
    /// <summary>
    /// A crop year (e.g. 2025/2026).
    /// </summary>
    public class AnoAgricolaDTO
    {
        public int Id { get; set; }
        public string AnoFormatado { get; set; }
        public bool Ativo { get; set; }
        public System.DateTime DataInicial { get; set; }
        public System.DateTime DataFinal { get; set; }
    }
}
