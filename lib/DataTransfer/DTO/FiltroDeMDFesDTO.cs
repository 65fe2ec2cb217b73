/*
 * Clona creates a blank filter and delegates to Copia. Copia gives the destination its own id
 * lists and its own clone of the period, while flags and strings are assigned directly, so the
 * copy can be edited on its own.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The filter of the manifests' list: period of issue, companies and series (state
    /// registrations) chosen, any when the flag says so.
    /// </summary>
    public class FiltroDeMDFesDTO
    {
        public BasicPeriodoDTO Periodo { get; set; }
        /// <summary>
        /// Has no default: it stays null until set, and Copia keeps a null as null rather than
        /// making an empty list.
        /// </summary>
        public IEnumerable<int> IdsEmpresas { get; set; }
        public IEnumerable<int> IdsInscricoes { get; set; }
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerInscricao { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string Series { get; set; }

        public FiltroDeMDFesDTO Clona()
        {
            var clone = new FiltroDeMDFesDTO();
            Copia(this, clone);
            return clone;
        }

        public static void Copia(FiltroDeMDFesDTO origem, FiltroDeMDFesDTO destino)
        {
            // The period is cloned rather than shared, and a null period stays null.
            destino.Periodo = origem.Periodo?.Clone();
            destino.IdsEmpresas = origem.IdsEmpresas?.ToList();
            destino.IdsInscricoes = origem.IdsInscricoes?.ToList();
            destino.IsIncluirQualquerEmpresa = origem.IsIncluirQualquerEmpresa;
            destino.IsIncluirQualquerInscricao = origem.IsIncluirQualquerInscricao;
            destino.NomesDasEmpresas = origem.NomesDasEmpresas;
            destino.Series = origem.Series;
        }
    }
}
