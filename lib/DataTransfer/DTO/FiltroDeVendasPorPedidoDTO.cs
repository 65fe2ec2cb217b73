/*
 * Clona makes a blank filter and fills it with Copia, so both follow a single copy rule.
 */
using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The filter of the sales by order report: the period of issue and the companies, clients
    /// and stock items chosen (any, when the flag says so), with their names for display.
    /// </summary>
    public class FiltroDeVendasPorPedidoDTO
    {
        public BasicPeriodoDTO Periodo { get; set; }
        /// <summary>
        /// Has no default value: it is null until a caller sets it. IsIncluirQualquerEmpresa is a
        /// separate flag and is not derived here from whether this list is empty.
        /// </summary>
        public IEnumerable<int> IdsEmpresas { get; set; }
        public IEnumerable<int> IdsClientes { get; set; }
        public IEnumerable<int> IdsItensDeEstoque { get; set; }
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerCliente { get; set; }
        public bool IsIncluirQualquerItemDeEstoque { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDosClientes { get; set; }
        public string NomesDosItensDeEstoque { get; set; }

        public FiltroDeVendasPorPedidoDTO Clona()
        {
            var clone = new FiltroDeVendasPorPedidoDTO();
            Copia(this, clone);
            return clone;
        }

        /// <summary>
        /// The destination keeps its identity but gets fresh lists. Each IEnumerable is
        /// materialised with ToList, so an origin holding a lazy query is evaluated here, and later
        /// edits to either filter's lists do not reach the other.
        /// </summary>
        public static void Copia(FiltroDeVendasPorPedidoDTO origem, FiltroDeVendasPorPedidoDTO destino)
        {
            // Cloned so that the two filters never share one period object; a null stays null.
            destino.Periodo = origem.Periodo?.Clone();
            destino.IdsEmpresas = origem.IdsEmpresas?.ToList();
            destino.IdsClientes = origem.IdsClientes?.ToList();
            destino.IdsItensDeEstoque = origem.IdsItensDeEstoque?.ToList();
            destino.IsIncluirQualquerEmpresa = origem.IsIncluirQualquerEmpresa;
            destino.IsIncluirQualquerCliente = origem.IsIncluirQualquerCliente;
            destino.IsIncluirQualquerItemDeEstoque = origem.IsIncluirQualquerItemDeEstoque;
            destino.NomesDasEmpresas = origem.NomesDasEmpresas;
            destino.NomesDosClientes = origem.NomesDosClientes;
            destino.NomesDosItensDeEstoque = origem.NomesDosItensDeEstoque;
        }
    }
}
