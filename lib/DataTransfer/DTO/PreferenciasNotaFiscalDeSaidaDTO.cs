/*
 * Holds three nullable ids, for crop year, state registration and company, kept as sale note
 * preferences.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class PreferenciasNotaFiscalDeSaidaDTO
    {
        public int? IdAnoAgricola { get; set; }
        public int? IdInscricaoEstadual { get; set; }
        public int? IdEmpresa { get; set; }
    }
}
