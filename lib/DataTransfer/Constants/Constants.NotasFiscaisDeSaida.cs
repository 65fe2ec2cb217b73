/*
 * Defines Variavel, a token-and-description pair, and the list of tokens a sale note's e-mail
 * template may use; the CT-e list reuses the same type.
 */
using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        /// <summary>
        /// A variable that an e-mail template may name, replaced by the document's value when sent.
        /// </summary>
        public class Variavel
        {
            /// <summary>
            /// The exact token, brackets included, as it must appear in the template, e.g.
            /// "[NumeroDaNota]".
            /// </summary>
            public string Nome { get; set; }
            public string Descricao { get; set; }
        }

        public static class VariaveisDeNotaFiscalDeSaida
        {
            /// <summary>
            /// "[ChaveDeAcesso]" and "[NomeDaEmpresa]" also appear with the same spelling in the
            /// CT-e list; the other four tokens are specific to sale notes.
            /// </summary>
            public static List<Variavel> Variaveis => new List<Variavel>
            {
                new Variavel { Nome = "[NumeroDaNota]", Descricao = "Número da nota fiscal" },
                new Variavel { Nome = "[SerieDaNota]", Descricao = "Série da nota fiscal" },
                new Variavel { Nome = "[ChaveDeAcesso]", Descricao = "Chave de acesso da NF-e" },
                new Variavel { Nome = "[NomeDaEmpresa]", Descricao = "Nome da empresa emitente" },
                new Variavel { Nome = "[NomeDoCliente]", Descricao = "Nome do cliente" },
                new Variavel { Nome = "[ValorTotalLiquido]", Descricao = "Valor total líquido da nota" },
            };
        }
    }
}
