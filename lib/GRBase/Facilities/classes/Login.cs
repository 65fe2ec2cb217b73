using System;
using System.Collections.Generic;
using System.Configuration;
using DataTransfer.DTO;
using WebserviceClients.Rest;
using WebserviceClients.Services;

namespace Facilities.classes
{
    /// <summary>
    /// The signed-in user: the session, the process codes the user may run and the user's
    /// preferences, all read from the server at sign-in.
    /// </summary>
    public static class Login
    {
        static SessaoDTO sessao = new SessaoDTO();

        public static string SessionId => sessao.SessionId;
        public static string NomeDoUsuario => sessao.NomeDoUsuario;

        /// <summary>
        /// Signs in the user named in the setting Usuario; the server knows no passwords.
        /// </summary>
        public static void Entra() => Entra(ConfigurationManager.AppSettings["Usuario"]);

        public static void Entra(string nomeDoUsuario)
        {
            sessao = Administracao.Entra(nomeDoUsuario);
            RestClient.Sessao = sessao.SessionId;
        }

        public static bool PodeAcessar(int processo) => sessao.Processos.Contains(processo);

        public static string GetPreferencia(string chave, string padrao = null)
            => sessao.Preferencias.TryGetValue(chave, out var valor) ? valor : padrao;

        public static int? GetPreferenciaAsInt(string chave, int? padrao = null)
            => int.TryParse(GetPreferencia(chave), out var valor) ? valor : padrao;

        public static int GetPreferenciaAsInt(string chave, int padrao)
            => int.TryParse(GetPreferencia(chave), out var valor) ? valor : padrao;

        public static bool GetPreferenciaAsBool(string chave, bool padrao = false)
            => bool.TryParse(GetPreferencia(chave), out var valor) ? valor : padrao;

        public static void SetPreferencia(string chave, object valor)
        {
            var texto = Convert.ToString(valor, System.Globalization.CultureInfo.InvariantCulture);
            Administracao.SalvaPreferencia(SessionId, chave, texto);
            sessao.Preferencias[chave] = texto;
        }
    }
}
