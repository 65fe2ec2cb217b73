using System.Collections.Generic;

namespace DataTransfer.DTO
{
    /// <summary>
    /// What the server answers to a sign-in: the session, the process codes the user may run and
    /// the user's preferences.
    /// </summary>
    public class SessaoDTO
    {
        public string SessionId { get; set; }
        public string NomeDoUsuario { get; set; }
        public List<int> Processos { get; set; } = new List<int>();
        public Dictionary<string, string> Preferencias { get; set; } = new Dictionary<string, string>();
    }
}
