using System;
using GRBase.Interfaces;

namespace GarraNo.Tests
{
    /// <summary>
    /// The IViewServices of a WPF view model under test: records the last message shown and
    /// answers confirmations as told.
    /// </summary>
    public class ServicosDeTeste : IViewServices
    {
        public string Mensagem;
        public bool Confirmacao = true;

        public void ShowError(Exception ex) => Mensagem = ex.Message;
        public void ShowError(string mensagem) => Mensagem = mensagem;
        public void ShowInfo(string mensagem) => Mensagem = mensagem;
        public void ShowWaitCursor() { }
        public void ShowDefaultCursor() { }
        public bool Confirm(string pergunta) => Confirmacao;
    }
}
