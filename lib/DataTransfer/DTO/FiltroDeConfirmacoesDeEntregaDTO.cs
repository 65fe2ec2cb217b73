/*
 * Holds the filter of delivery confirmations and makes copies of it. Clona creates an empty filter
 * and fills it through Copia, so both ways of copying share the same steps. The three flags are
 * copied as they are, and the period is set from Periodo.Clone().
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The filter of the delivery confirmations: the period of the notes' departure and, each
    /// when its flag is on, the companies, state registrations and clients chosen.
    /// </summary>
    public class FiltroDeConfirmacoesDeEntregaDTO
    {
        public BasicPeriodoDTO Periodo { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public bool IsFiltrarClientes { get; set; }
        public List<int> IdsEmpresas { get; set; }
        public List<int> IdsInscricoesEstaduais { get; set; }
        public List<int> IdsClientes { get; set; }

        public FiltroDeConfirmacoesDeEntregaDTO Clona()
        {
            var clone = new FiltroDeConfirmacoesDeEntregaDTO();
            Copia(this, clone);
            return clone;
        }

        /// <summary>
        /// The destination object itself is kept and each of its properties is overwritten. A null
        /// period or a null id list in the origin stays null in the destination.
        /// </summary>
        public static void Copia(FiltroDeConfirmacoesDeEntregaDTO origem, FiltroDeConfirmacoesDeEntregaDTO destino)
        {
            destino.Periodo = origem.Periodo?.Clone();
            destino.IsFiltrarEmpresas = origem.IsFiltrarEmpresas;
            destino.IsFiltrarInscricoesEstaduais = origem.IsFiltrarInscricoesEstaduais;
            destino.IsFiltrarClientes = origem.IsFiltrarClientes;
            // ToList builds a new list, so adding or removing an id in the destination leaves the
            // origin's list unchanged.
            destino.IdsEmpresas = origem.IdsEmpresas?.ToList();
            destino.IdsInscricoesEstaduais = origem.IdsInscricoesEstaduais?.ToList();
            destino.IdsClientes = origem.IdsClientes?.ToList();
        }
    }
}
