using System.Collections.Generic;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "AdministracaoAPI/ParametrosDeSistema")]
        public Dictionary<string, string> ParametrosDeSistema(Pedido pedido) => Dados.ParametrosDeSistema;
    }
}
