using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/Municipios")]
        public List<MunicipioDTO> ListaMunicipios(Pedido pedido) => Dados.Municipios.OrderBy(m => m.Nome).ToList();
    }
}
