using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The filter of the sale notes' list: the issue period and, when their flag is on, the
    /// companies, state registrations and clients chosen.
    /// </summary>
    public class FiltroDeNotasFiscaisDeSaidaDTO
    {
        public BasicPeriodoDTO Periodo { get; set; }
        public bool IsFiltrarEmpresas { get; set; }
        public List<int> IdsEmpresas { get; set; }
        public bool IsFiltrarInscricoesEstaduais { get; set; }
        public List<int> IdsInscricoesEstaduais { get; set; }
        public bool IsFiltrarClientes { get; set; }
        public List<int> IdsClientes { get; set; }

        /// <summary>
        /// A copy with lists and period of its own.
        /// </summary>
        public FiltroDeNotasFiscaisDeSaidaDTO Clona()
        {
            var copia = (FiltroDeNotasFiscaisDeSaidaDTO)MemberwiseClone();
            copia.Periodo = Periodo == null ? null : new BasicPeriodoDTO(Periodo.DataInicial, Periodo.DataFinal);
            copia.IdsEmpresas = IdsEmpresas?.ToList();
            copia.IdsInscricoesEstaduais = IdsInscricoesEstaduais?.ToList();
            copia.IdsClientes = IdsClientes?.ToList();
            return copia;
        }

        /// <summary>
        /// Copies every value of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copia(FiltroDeNotasFiscaisDeSaidaDTO origem, FiltroDeNotasFiscaisDeSaidaDTO destino)
        {
            var copia = origem.Clona();
            destino.Periodo = copia.Periodo;
            destino.IsFiltrarEmpresas = copia.IsFiltrarEmpresas;
            destino.IdsEmpresas = copia.IdsEmpresas;
            destino.IsFiltrarInscricoesEstaduais = copia.IsFiltrarInscricoesEstaduais;
            destino.IdsInscricoesEstaduais = copia.IdsInscricoesEstaduais;
            destino.IsFiltrarClientes = copia.IsFiltrarClientes;
            destino.IdsClientes = copia.IdsClientes;
        }
    }
}
