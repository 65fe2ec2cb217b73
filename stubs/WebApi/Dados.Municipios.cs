using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<MunicipioDTO> Municipios { get; set; } = new List<MunicipioDTO>();
    }
}
