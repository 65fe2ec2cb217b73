namespace Infra.Service
{
    /// <summary>
    /// A phone number as shown: (00) 0000-0000 or (00) 00000-0000; any other text as given.
    /// </summary>
    public class FormatadorDeTelefone
    {
        public string Formata(string telefone)
        {
            if (telefone == null || (telefone.Length != 10 && telefone.Length != 11) || !long.TryParse(telefone, out _))
                return telefone;
            return "(" + telefone.Substring(0, 2) + ") " + telefone.Substring(2, telefone.Length - 6) + "-" + telefone.Substring(telefone.Length - 4);
        }
    }
}
