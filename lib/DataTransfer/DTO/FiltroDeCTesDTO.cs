/*
 * Clona builds an empty filter and fills it through Copia, so both follow one copy rule. The id
 * list is rebuilt and the period cloned, so editing a copy never touches the original.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the CT-e list shows: a period of emission and the companies (none or all: any).
    /// </summary>
    public class FiltroDeCTesDTO
    {
        /// <summary>
        /// Starts as an empty list, but Copia sets it to null when the origin's list is null.
        /// </summary>
        public IEnumerable<int> IdsEmpresas { get; set; } = new List<int>();
        public bool IsIncluirQualquerEmpresa { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string Series { get; set; }
        public BasicPeriodoDTO Periodo { get; set; }

        public FiltroDeCTesDTO Clona()
        {
            var copia = new FiltroDeCTesDTO();
            Copia(this, copia);
            return copia;
        }

        public static void Copia(FiltroDeCTesDTO origem, FiltroDeCTesDTO destino)
        {
            destino.IdsEmpresas = origem.IdsEmpresas?.ToList();
            destino.IsIncluirQualquerEmpresa = origem.IsIncluirQualquerEmpresa;
            destino.NomesDasEmpresas = origem.NomesDasEmpresas;
            destino.Series = origem.Series;
            destino.Periodo = origem.Periodo?.Clone();
        }
    }
}
