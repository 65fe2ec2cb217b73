using System;
using Domain.selectable;

namespace GRBase.generico
{
    /// <summary>
    /// What a view model asks of its screen: messages, cursors, closing and the common dialogs.
    /// </summary>
    public partial interface IView
    {
        void showMessage(Exception ex);
        void showMessage(string mensagem);
        void showInfo(string mensagem);
        void showWaitCursor();
        void showDefaultCursor();
        bool Confirma(string pergunta);
        void Fecha(bool confirmado);
        SelectableItem SelecionaItem(string titulo, ExtendedSelectableList itens);
        SelectableItem SelecionaItem(string titulo, string mensagem, ExtendedSelectableList itens, bool exibeId = true, bool ordena = true);
    }
}
