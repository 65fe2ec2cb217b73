using System.Collections.Generic;

namespace WebApi
{
    public partial class Dados
    {
        public Dictionary<string, string> ParametrosDeSistema { get; set; } = new Dictionary<string, string>();
    }
}
