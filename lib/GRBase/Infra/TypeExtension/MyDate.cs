using System;

namespace Infra.TypeExtension
{
    /// <summary>
    /// Reads a date typed on the screen, as StringExtension.FormatAndParse does (DateTime.MinValue
    /// when the text is not a date).
    /// </summary>
    public static class MyDate
    {
        public static DateTime FormatAndParse(string texto) => texto.FormatAndParse();
    }
}
