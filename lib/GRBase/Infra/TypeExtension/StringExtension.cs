using System.Globalization;
using System.Linq;
using System.Text;

namespace Infra.TypeExtension
{
    /// <summary>
    /// Text helpers of the screens.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// The characters that the Receita Federal's electronic documents accept: printable ASCII.
        /// </summary>
        public static bool IsAsciiReceitaFederal(this string texto)
            => texto == null || texto.All(c => c >= ' ' && c <= '~');

        /// <summary>
        /// Takes the accents off (ç becomes c) and leaves out any other character not accepted.
        /// </summary>
        public static string ToAsciiReceitaFederal(this string texto)
        {
            if (texto == null)
                return null;
            var sb = new StringBuilder();
            foreach (var c in texto.Normalize(NormalizationForm.FormD))
                if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark && c >= ' ' && c <= '~')
                    sb.Append(c);
            return sb.ToString();
        }
    }
}
