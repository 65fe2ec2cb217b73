using System.Collections.Generic;
using System.Linq;

namespace DataTransfer.DTO
{
    /// <summary>
    /// The filter of the list of sales orders: the period of issue and the companies and clients
    /// chosen (any, when the flag says so), with their names for display.
    /// </summary>
    public class FiltroDePedidosDeVendaDTO
    {
        public BasicPeriodoDTO Periodo { get; set; }
        public IEnumerable<int> IdsEmpresas { get; set; }
        public IEnumerable<int> IdsClientes { get; set; }
        public bool IsIncluirQualquerEmpresa { get; set; }
        public bool IsIncluirQualquerCliente { get; set; }
        public string NomesDasEmpresas { get; set; }
        public string NomesDosClientes { get; set; }

        public FiltroDePedidosDeVendaDTO Clona()
        {
            var clone = new FiltroDePedidosDeVendaDTO();
            Copia(this, clone);
            return clone;
        }

        public static void Copia(FiltroDePedidosDeVendaDTO origem, FiltroDePedidosDeVendaDTO destino)
        {
            destino.Periodo = origem.Periodo?.Clone();
            destino.IdsEmpresas = origem.IdsEmpresas?.ToList();
            destino.IdsClientes = origem.IdsClientes?.ToList();
            destino.IsIncluirQualquerEmpresa = origem.IsIncluirQualquerEmpresa;
            destino.IsIncluirQualquerCliente = origem.IsIncluirQualquerCliente;
            destino.NomesDasEmpresas = origem.NomesDasEmpresas;
            destino.NomesDosClientes = origem.NomesDosClientes;
        }
    }
}
