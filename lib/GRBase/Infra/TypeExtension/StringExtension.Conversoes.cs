using System.Globalization;

namespace Infra.TypeExtension
{
    /// <summary>
    /// Conversions of texts used by the screens and the XML readers.
    /// </summary>
    public static partial class StringExtension
    {
        public static int? ToInt(this string texto) => int.TryParse(texto, out var valor) ? valor : (int?)null;

        public static string CapitalizeAll(this string texto)
            => texto == null ? null : CultureInfo.GetCultureInfo("pt-BR").TextInfo.ToTitleCase(texto.ToLower());
    }
}
