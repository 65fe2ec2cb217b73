using System;
using Infra.TypeExtension;

namespace Infra.Service
{
    /// <summary>
    /// Reads a date typed on the screen (with or without separators, year of 2 or 4 digits).
    /// </summary>
    public static class MyDate
    {
        public static DateTime? FormatAndParse(string texto) => texto.FormatAndParse();
    }
}
