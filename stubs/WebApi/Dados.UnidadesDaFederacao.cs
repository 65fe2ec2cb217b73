using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<UnidadeDaFederacaoDTO> UnidadesDaFederacao { get; set; } = new List<UnidadeDaFederacaoDTO>();
    }
}
