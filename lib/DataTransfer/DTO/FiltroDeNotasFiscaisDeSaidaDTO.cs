using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class FiltroDeNotasFiscaisDeSaidaDTO
    {
        public bool IsFiltrarClientes { get; set; }
        public List<int> IdsClientes { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public List<int> IdsInscricoesEstaduais { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public List<int> IdsEmpresas { get; set; }
        public BasicPeriodoDTO Periodo { get; set; }
    }
}
