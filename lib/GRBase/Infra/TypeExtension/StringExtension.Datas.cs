using System;
using System.Globalization;

namespace Infra.TypeExtension
{
    public static partial class StringExtension
    {
        static readonly string[] formatosDeData = { "dd/MM/yyyy", "d/M/yyyy", "ddMMyyyy", "dd/MM/yy", "d/M/yy", "ddMMyy" };

        /// <summary>
        /// A date typed as dd/MM/yyyy (or without separators, or with a two-digit year);
        /// DateTime.MinValue, the screens' "no date", when the text is not a date.
        /// </summary>
        public static DateTime FormatAndParse(this string texto)
            => DateTime.TryParseExact((texto ?? string.Empty).Trim(), formatosDeData, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data) ? data : DateTime.MinValue;

        public static DateTime ToDateTime(this string texto) => texto.FormatAndParse();

        /// <summary>
        /// A date written in the format given; null when the text is not one.
        /// </summary>
        public static DateTime? ToDateTime(this string texto, string formato)
            => DateTime.TryParseExact(texto, formato, CultureInfo.InvariantCulture, DateTimeStyles.None, out var data) ? data : (DateTime?)null;

        public static bool IsSabadoOuDomingo(this DateTime data) => data.DayOfWeek == DayOfWeek.Saturday || data.DayOfWeek == DayOfWeek.Sunday;
    }
}
