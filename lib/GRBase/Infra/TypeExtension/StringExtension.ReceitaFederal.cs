using System.Globalization;
using System.Text;

namespace Infra.TypeExtension
{
    public static partial class StringExtension
    {
        /// <summary>
        /// Takes the accents off (ç becomes c) and leaves out any other character that the Receita
        /// Federal's documents do not accept.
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
