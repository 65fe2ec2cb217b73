using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeSaidaDTO
    {
        public bool IsFiltrarClientes { get; set; }
        public string IdsClientes { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public string IdsInscricoesEstaduais { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public string IdsEmpresas { get; set; }
        public BasicPeriodoDTO Periodo { get; set; }
    }
}
