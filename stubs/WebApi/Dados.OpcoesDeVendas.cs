using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The sale options (dados.opcoesdevendas.json).
    /// </summary>
    public partial class Dados
    {
        public List<OpcaoDeVendaDTO> OpcoesDeVendas { get; set; } = new List<OpcaoDeVendaDTO>();
    }
}
