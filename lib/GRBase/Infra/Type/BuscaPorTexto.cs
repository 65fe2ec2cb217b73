using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Infra.Type
{
    /// <summary>
    /// The rule by which the searchable lists (ExtendedBindingList, ExtendedObservableCollection)
    /// match a row: some of the properties named shows the text searched, case aside. Their search
    /// and sort leave the rows at the end given by linhasFixas (totals) last, in place.
    /// </summary>
    internal static class BuscaPorTexto
    {
        public static List<string> Propriedades<T>()
            => typeof(T).GetProperties().Where(p => p.GetIndexParameters().Length == 0).Select(p => p.Name).ToList();

        public static Func<T, bool> Contem<T>(List<string> propriedades, string texto)
        {
            var infos = propriedades.Select(p => typeof(T).GetProperty(p)).Where(p => p != null).ToList();
            return i => infos.Any(p => (p.GetValue(i)?.ToString() ?? string.Empty).IndexOf(texto, StringComparison.CurrentCultureIgnoreCase) >= 0);
        }

        public static List<T> Filtra<T>(List<T> linhas, List<string> propriedades, string texto, int linhasFixas)
            => linhas.Take(linhas.Count - linhasFixas).Where(Contem<T>(propriedades, texto)).Concat(linhas.Skip(linhas.Count - linhasFixas)).ToList();

        public static List<T> Ordena<T>(IList<T> linhas, PropertyInfo info, ListSortDirection direcao, int linhasFixas)
        {
            var corpo = linhas.Take(linhas.Count - linhasFixas);
            corpo = direcao == ListSortDirection.Ascending ? corpo.OrderBy(i => info.GetValue(i)) : corpo.OrderByDescending(i => info.GetValue(i));
            return corpo.Concat(linhas.Skip(linhas.Count - linhasFixas)).ToList();
        }
    }
}
