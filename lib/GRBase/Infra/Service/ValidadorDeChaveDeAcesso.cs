using System.Linq;

namespace Infra.Service
{
    /// <summary>
    /// Checks the access key of an NF-e, CT-e or MDF-e: 44 digits whose last is the check digit
    /// of the others.
    /// </summary>
    public static class ValidadorDeChaveDeAcesso
    {
        public static bool Valida(string chave)
            => chave != null && chave.Length == 44 && chave.All(char.IsDigit) && DigitoVerificador(chave.Substring(0, 43)) == chave[43] - '0';

        /// <summary>
        /// Modulo 11 with weights 2 to 9 from the right; a remainder of 0 or 1 gives 0.
        /// </summary>
        public static int DigitoVerificador(string numero)
        {
            int soma = 0, peso = 2;
            for (var i = numero.Length - 1; i >= 0; i--)
            {
                soma += (numero[i] - '0') * peso;
                peso = peso == 9 ? 2 : peso + 1;
            }
            var resto = soma % 11;
            return resto < 2 ? 0 : 11 - resto;
        }
    }
}
