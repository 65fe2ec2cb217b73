using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace Infra.TypeExtension
{
    /// <summary>
    /// Conversions of texts used by the sale notes' screens and XML readers.
    /// </summary>
    public static partial class StringExtension
    {
        /// <summary>
        /// Reads a number written either with a point (XML) or with a comma (screens) as decimal separator.
        /// </summary>
        public static decimal ConvertToDecimal(this string texto)
            => string.IsNullOrWhiteSpace(texto) ? 0 : decimal.Parse(texto.Replace(",", "."), NumberStyles.Number, CultureInfo.InvariantCulture);

        public static string RemoveNonNumericChars(this string texto) => texto == null ? null : new string(texto.Where(char.IsDigit).ToArray());

        public static string LimitLength(this string texto, int tamanho) => texto != null && texto.Length > tamanho ? texto.Substring(0, tamanho) : texto;

        /// <summary>
        /// The first characters of the text, at most the length given.
        /// </summary>
        public static string Left(this string texto, int tamanho) => texto.LimitLength(tamanho);

        public static MemoryStream ToMemoryStream(this string texto) => new MemoryStream(Encoding.UTF8.GetBytes(texto ?? string.Empty));

        public static string ToSeparatedString(this IEnumerable itens, string separador = ", ")
            => string.Join(separador, itens.Cast<object>());
    }
}
