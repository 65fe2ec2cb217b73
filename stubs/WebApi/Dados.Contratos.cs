using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The grain sale contracts, with the deliveries and receipts that other screens record
    /// against them, and the purchases that may be linked to them (dados.contratos.json).
    /// </summary>
    public partial class Dados
    {
        public List<ContratoDeVendaDeGraosDTO> ContratosDeVendaDeGraos { get; set; } = new List<ContratoDeVendaDeGraosDTO>();
        public List<ComprasAVincularAContratosDeVendasDTO.Item> ComprasAVincularAContratosDeVenda { get; set; } = new List<ComprasAVincularAContratosDeVendasDTO.Item>();
    }
}
