/*
 * Converts a CEP between the shown form (00000-000) and the kept form, with its dots and dash
 * taken off.
 */
namespace Infra.Service
{
    /// <summary>
    /// A CEP as shown (00000-000) and as kept (8 digits).
    /// </summary>
    public static class FormatadorDeCep
    {
        public static string Formata(string cep)
        {
            var digitos = Desformata(cep);
            // For example, "12.345-678" becomes "12345678" and then "12345-678". Any other length
            // returns the input as it was given.
            return digitos != null && digitos.Length == 8 ? digitos.Substring(0, 5) + "-" + digitos.Substring(5) : cep;
        }

        public static string Desformata(string cep) => string.IsNullOrWhiteSpace(cep) ? null : cep.Trim().Replace("-", string.Empty).Replace(".", string.Empty);
    }
}
