/*
 * Holds SMTP account settings for sending mail: server, port, SSL flag, user, password, token, a
 * reply-to address and a description.
 */
using System;
using System.Collections.Generic;

namespace DataTransfer.DTO
{
    public class ContaDeEmailDTO
    {
        public string EmailParaResposta { get; set; }
        public string Descricao { get; set; }
        public bool IsSslHabilitado { get; set; }
        public string Token { get; set; }
        public string Senha { get; set; }
        public string Usuario { get; set; }
        public int Porta { get; set; }
        public string ServidorSMTP { get; set; }
        public int Id { get; set; }
    }
}
