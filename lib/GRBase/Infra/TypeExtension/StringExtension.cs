using System.Linq;

namespace Infra.TypeExtension
{
    /// <summary>
    /// Extensions of string used by the screens: tax numbers (CPF/CNPJ) and checks of typed text.
    /// </summary>
    public static partial class StringExtension
    {
        /// <summary>
        /// 11 digits as a CPF (000.000.000-00), 14 as a CNPJ (00.000.000/0000-00); anything else
        /// as it is.
        /// </summary>
        public static string FormataCnpjCpf(this string numero)
        {
            if (numero == null || !numero.IsPositiveInt())
                return numero;
            if (numero.Length == 11)
                return long.Parse(numero).ToString(@"000\.000\.000\-00");
            if (numero.Length == 14)
                return long.Parse(numero).ToString(@"00\.000\.000\/0000\-00");
            return numero;
        }

        /// <summary>
        /// Takes the dots, slash and dash off a formatted CPF or CNPJ; other text stays as typed.
        /// </summary>
        public static string DesformataCnpjCpf(this string numero)
            => numero?.Trim().Replace(".", string.Empty).Replace("/", string.Empty).Replace("-", string.Empty);

        /// <summary>
        /// Digits only, at least one (of any length: RENAVAM and RNTRC go past int).
        /// </summary>
        public static bool IsPositiveInt(this string texto)
            => !string.IsNullOrEmpty(texto) && texto.All(c => c >= '0' && c <= '9');

        /// <summary>
        /// Only the printable ASCII characters that the Receita Federal's documents accept
        /// (no accents, no control characters).
        /// </summary>
        public static bool IsAsciiReceitaFederal(this string texto)
            => texto != null && texto.All(c => c >= ' ' && c <= '~');
    }
}
