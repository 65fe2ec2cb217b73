using System.Linq;

namespace Infra.Service
{
    /// <summary>
    /// Checks a CNPJ's two check digits (14 digits, not all alike).
    /// </summary>
    public static class ValidadorDeCnpj
    {
        public static bool Valida(string cnpj)
        {
            if (cnpj == null || cnpj.Length != 14 || !cnpj.All(char.IsDigit) || cnpj.Distinct().Count() == 1)
                return false;
            return Digito(cnpj, 12, new[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) == cnpj[12] - '0'
                && Digito(cnpj, 13, new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) == cnpj[13] - '0';
        }

        /// <summary>
        /// The modulo-11 check digit of the first <paramref name="quantos"/> digits with the weights given.
        /// </summary>
        internal static int Digito(string numero, int quantos, int[] pesos)
        {
            var resto = Enumerable.Range(0, quantos).Sum(i => (numero[i] - '0') * pesos[i]) % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
