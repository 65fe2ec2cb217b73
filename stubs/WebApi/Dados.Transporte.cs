using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<CondutorDTO> Condutores { get; set; } = new List<CondutorDTO>();
        public List<VeiculoDTO> Veiculos { get; set; } = new List<VeiculoDTO>();
        public List<ProprietarioDeVeiculoDTO> ProprietariosDeVeiculos { get; set; } = new List<ProprietarioDeVeiculoDTO>();
    }
}
