using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/UnidadesDaFederacao")]
        public List<UnidadeDaFederacaoDTO> ListaUnidadesDaFederacao(Pedido pedido) => Dados.UnidadesDaFederacao;
    }
}
