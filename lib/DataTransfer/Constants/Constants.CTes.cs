/*
 * Lists the placeholders a CT-e e-mail template may contain: each is a bracketed token with a
 * Portuguese description, stored as a Variavel, the type declared in
 * Constants.NotasFiscaisDeSaida.cs.
 */
using System.Collections.Generic;

namespace Constants
{
    public static partial class Constants
    {
        /// <summary>
        /// What the CT-e's e-mail template may name.
        /// </summary>
        public static class VariaveisDeCTe
        {
            /// <summary>
            /// An expression-bodied property, so every read builds a new list and new items, and a
            /// caller that edits its copy leaves later reads untouched.
            /// </summary>
            public static List<Variavel> Variaveis => new List<Variavel>
            {
                new Variavel { Nome = "[NumeroDoCTe]", Descricao = "Número do CT-e" },
                new Variavel { Nome = "[SerieDoCTe]", Descricao = "Série do CT-e" },
                new Variavel { Nome = "[ChaveDeAcesso]", Descricao = "Chave de acesso do CT-e" },
                new Variavel { Nome = "[NomeDaEmpresa]", Descricao = "Nome da empresa emitente" },
                new Variavel { Nome = "[NomeDoRemetente]", Descricao = "Nome do remetente" },
                new Variavel { Nome = "[ValorTotalPrestacaoServico]", Descricao = "Valor total da prestação do serviço" },
            };
        }
    }
}
