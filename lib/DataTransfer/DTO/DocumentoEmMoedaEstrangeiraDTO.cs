using System.Collections.Generic;
using System;
using Constants.VO;

namespace DataTransfer.DTO
{
    /// <summary>
    /// A document written in a foreign currency: its value there and the exchange rates at which
    /// it is taken into reais.
    /// </summary>
    public class DocumentoEmMoedaEstrangeiraDTO
    {
        public string TipoDeDocumento { get; set; }
        public int IdDocumento { get; set; }
        public int IdMoeda { get; set; }
        public DateTime DataDoCambioInicial { get; set; }
        public DateTime DataDoCambioFinal { get; set; }
        public decimal TaxaDeCambioInicial { get; set; }
        public decimal TaxaDeCambioFinal { get; set; }
        public SituacaoDeCambioVO SituacaoDoCambio { get; set; }
        public decimal ValorPrincipal { get; set; }
        public decimal ValorPrincipalAoCambioInicial { get; set; }
        public decimal ValorPrincipalAoCambioFinal { get; set; }

        /// <summary>
        /// The value in reais at each rate, to the cent.
        /// </summary>
        public void Calcula()
        {
            ValorPrincipalAoCambioInicial = Math.Round(ValorPrincipal * TaxaDeCambioInicial, 2);
            ValorPrincipalAoCambioFinal = Math.Round(ValorPrincipal * TaxaDeCambioFinal, 2);
        }
    }
}
