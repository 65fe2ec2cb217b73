using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<GrupoDeEstoqueDTO> GruposDeEstoque { get; set; } = new List<GrupoDeEstoqueDTO>();
    }
}
