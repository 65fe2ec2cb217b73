namespace Facilities.classes
{
    /// <summary>
    /// The session's process codes that the screens name (Login.PodeAcessar).
    /// </summary>
    public static class Sessao
    {
        public enum Processos
        {
            IncluirPedidos = 1073,
            AlterarPedidos = 1074,
            ExcluirPedidos = 1075,
            IncluirContasAReceber = 1209,
            ConsultarContasAReceber = 1210
        }
    }
}
