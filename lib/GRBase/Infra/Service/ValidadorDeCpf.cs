using System.Linq;

namespace Infra.Service
{
    /// <summary>
    /// Checks a CPF's two check digits (11 digits, not all alike).
    /// </summary>
    public static class ValidadorDeCpf
    {
        public static bool Valida(string cpf)
        {
            if (cpf == null || cpf.Length != 11 || !cpf.All(char.IsDigit) || cpf.Distinct().Count() == 1)
                return false;
            return ValidadorDeCnpj.Digito(cpf, 9, new[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }) == cpf[9] - '0'
                && ValidadorDeCnpj.Digito(cpf, 10, new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }) == cpf[10] - '0';
        }
    }
}
