using System;

namespace Infra.TypeExtension
{
    public static partial class StringExtension
    {
        /// <summary>
        /// A date typed as FormatAndParse reads it, or null when the text is empty or not a date.
        /// </summary>
        public static DateTime? ParseNull(this string texto)
        {
            var data = texto.FormatAndParse();
            return data == DateTime.MinValue ? (DateTime?)null : data;
        }
    }
}
