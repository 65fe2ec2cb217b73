/*
 * Shows the program's message boxes, each titled with the application name from Context, and
 * switches the cursor between wait and default. The error and information boxes restore the
 * default cursor first, so a wait cursor set before a server call does not stay over the message.
 * An exception is shown by its Message alone. Every member is virtual, so a screen can supply its
 * own behaviour.
 */
using System;
using System.Windows.Forms;
using GRBase.Interfaces;
using Presentation.Infra.Context;

namespace GRBase
{
    /// <summary>
    /// The screens' IViewServices: the program's message boxes and the wait cursor.
    /// </summary>
    public class ViewServices : IViewServices
    {
        public virtual void ShowError(Exception ex) => ShowError(ex.Message);

        public virtual void ShowError(string mensagem)
        {
            ShowDefaultCursor();
            MessageBox.Show(mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public virtual void ShowInfo(string mensagem)
        {
            ShowDefaultCursor();
            MessageBox.Show(mensagem, Context.NomeDoAplicativo, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public virtual void ShowWaitCursor() => Cursor.Current = Cursors.WaitCursor;

        public virtual void ShowDefaultCursor() => Cursor.Current = Cursors.Default;

        public virtual bool Confirm(string pergunta)
            => MessageBox.Show(pergunta, Context.NomeDoAplicativo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
    }
}
