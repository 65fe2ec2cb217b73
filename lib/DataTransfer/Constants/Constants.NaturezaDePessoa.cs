using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        /// <summary>
        /// A person (CPF) or a company (CNPJ).
        /// </summary>
        public static class NaturezaDePessoa
        {
            public const string Fisica = "Física";
            public const string Juridica = "Jurídica";
            public static List<string> Naturezas => new List<string> { Fisica, Juridica };
        }
    }
}
