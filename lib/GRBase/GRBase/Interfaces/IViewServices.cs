using System;

namespace GRBase.Interfaces
{
    /// <summary>
    /// What a WPF view model asks of its screen: messages, cursors and confirmations.
    /// </summary>
    public interface IViewServices
    {
        void ShowError(Exception ex);
        void ShowError(string mensagem);
        void ShowInfo(string mensagem);
        void ShowWaitCursor();
        void ShowDefaultCursor();
        bool Confirm(string pergunta);
    }

    /// <summary>
    /// A view model whose list the search box filters.
    /// </summary>
    public interface ISearchable
    {
        string TextToSearch { get; set; }
    }
}
