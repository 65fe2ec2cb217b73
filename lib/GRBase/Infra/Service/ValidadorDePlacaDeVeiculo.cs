using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace Infra.Service
{
    /// <summary>
    /// Checks a vehicle plate, old (AAA9999) or Mercosul (AAA9A99), as kept by
    /// FormatadorDePlacaDeVeiculo or with its dash as the notes carry it (AAA-9999, which
    /// MDFeBuilder declares as a transport unit); a fault is thrown with the message to show.
    /// </summary>
    public static class ValidadorDePlacaDeVeiculo
    {
        public static void Valida(string placa, bool isObrigatoria)
        {
            if (string.IsNullOrWhiteSpace(placa))
            {
                if (isObrigatoria)
                    throw new Exception("Informação obrigatória");
                return;
            }
            if (!Regex.IsMatch(placa, "^[A-Z]{3}-?[0-9][A-Z0-9][0-9]{2}$"))
                throw new Exception("Placa inválida");
        }
    }

    /// <summary>
    /// Keeps a typed plate in capitals, without its dash or spaces.
    /// </summary>
    public static class FormatadorDePlacaDeVeiculo
    {
        public static string Format(string placa)
            => placa == null ? null : new string(placa.ToUpperInvariant().Where(char.IsLetterOrDigit).ToArray());
    }
}
