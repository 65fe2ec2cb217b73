using System;
using System.Collections.Generic;

namespace WebApi
{
    /// <summary>
    /// The herd movements (PecuariaAPI) and the sale notes they are linked to.
    /// </summary>
    public partial class Dados
    {
        public List<MovimentoDeRebanho> MovimentosDeRebanho { get; set; } = new List<MovimentoDeRebanho>();

        /// <summary>
        /// A herd movement as the server keeps it: "Entrada" or "Saída", and the sale note it is
        /// linked to, if any.
        /// </summary>
        public class MovimentoDeRebanho
        {
            public int Id { get; set; }
            public DateTime Data { get; set; }
            public string Natureza { get; set; }
            public string Descricao { get; set; }
            public string NumeroDocumento { get; set; }
            public string UnidadeDoPreco { get; set; }
            public int? IdNotaDeSaida { get; set; }
        }
    }
}
