using System;
using Infra.TypeExtension;

namespace Domain.valueObj
{
    public static class MyDateExtension
    {
        /// <summary>
        /// A date typed as dd/MM/yyyy; DateTime.MinValue when the text is not a date.
        /// </summary>
        public static DateTime MyDateFormatAndParse(this string texto) => texto.FormatAndParse();
    }
}
