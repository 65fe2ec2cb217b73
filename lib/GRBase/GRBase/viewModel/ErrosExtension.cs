using System.Collections;
using System.Collections.Generic;

namespace GRBase.viewModel
{
    public static class ErrosExtension
    {
        /// <summary>
        /// Adds the messages of another view model (a row's) to the form's errors, under the
        /// form itself (the empty name).
        /// </summary>
        public static void AddRange(this Dictionary<string, List<string>> erros, IEnumerable mensagens)
        {
            foreach (string mensagem in mensagens)
            {
                if (!erros.TryGetValue(string.Empty, out var lista))
                    erros[string.Empty] = lista = new List<string>();
                lista.Add(mensagem);
            }
        }
    }
}
