using System;
using System.Collections.Generic;
using System.Linq;

namespace Infra.Type
{
    /// <summary>
    /// The rule by which the searchable lists (ExtendedBindingList, ExtendedObservableCollection)
    /// match a row: some of the properties named shows the text searched, case aside.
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
    }
}
