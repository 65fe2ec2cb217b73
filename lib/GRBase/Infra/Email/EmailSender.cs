using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Mail;

namespace Infra.Email
{
    /// <summary>
    /// The account, addresses and content of an e-mail to send.
    /// </summary>
    public class ParametrosParaEMail
    {
        public string Host { get; set; }
        public int Porta { get; set; }
        public string NomeDoUsuario { get; set; }
        public string Senha { get; set; }
        public string Token { get; set; }
        public bool IsSslHabilitado { get; set; }
        public string Remetente { get; set; }
        public string Assunto { get; set; }
        public string Texto { get; set; }
        public List<string> Destinatarios { get; set; } = new List<string>();
        public string EmailsParaResposta { get; set; }
    }

    /// <summary>
    /// Sends an e-mail with System.Net.Mail. When the setting PastaDeEmails names a folder, the
    /// message is delivered there (a pickup folder) instead of to the mail server.
    /// </summary>
    public class EmailSender
    {
        public void Send(ParametrosParaEMail parametros, List<Attachment> anexos)
        {
            using (var mensagem = new MailMessage { Subject = parametros.Assunto, Body = parametros.Texto })
            using (var cliente = new SmtpClient(parametros.Host, parametros.Porta) { EnableSsl = parametros.IsSslHabilitado })
            {
                anexos.ForEach(mensagem.Attachments.Add);
                mensagem.From = new MailAddress(parametros.NomeDoUsuario, parametros.Remetente);
                parametros.Destinatarios.ForEach(d => mensagem.To.Add(d.Trim()));
                if (!string.IsNullOrWhiteSpace(parametros.EmailsParaResposta))
                    mensagem.ReplyToList.Add(parametros.EmailsParaResposta);
                var pasta = ConfigurationManager.AppSettings["PastaDeEmails"];
                if (!string.IsNullOrEmpty(pasta))
                {
                    Directory.CreateDirectory(pasta);
                    cliente.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
                    cliente.PickupDirectoryLocation = Path.GetFullPath(pasta);
                }
                else
                    cliente.Credentials = new NetworkCredential(parametros.NomeDoUsuario, parametros.Senha);
                try { cliente.Send(mensagem); }
                // The attachments' files are closed on every path (the message does not close them under Mono).
                finally { anexos.ForEach(a => a.Dispose()); }
            }
        }
    }
}
