using System.Collections.Generic;

namespace Infra.TypeExtension
{
    public static partial class StringExtension
    {
        /// <summary>
        /// At most the length given.
        /// </summary>
        public static string Truncate(this string texto, int comprimento) => texto == null || texto.Length <= comprimento ? texto : texto.Substring(0, comprimento);
    }

    /// <summary>
    /// Extensions of lists of texts: joined with a separator.
    /// </summary>
    public static class EnumerableExtension
    {
        public static string ToSeparatedString(this IEnumerable<string> textos, string separador = ", ") => string.Join(separador, textos);

        public static string FromList(this IEnumerable<string> textos, string separador) => string.Join(separador, textos);
    }
}
