using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        /// <summary>
        /// The kinds of agricultural data an NF-e carries (group agropecuario).
        /// </summary>
        public static class TiposDeInformacoesAgropecuariasNFe
        {
            public static List<string> Tipos => new List<string> { "Defensivos", "Guia de Trânsito" };
        }
    }
}
