using System;

namespace GRBase.generico
{
    public partial interface IView
    {
        /// <summary>
        /// A due date on a Saturday or Sunday: asks whether to move it to the next Monday. Answers
        /// the date to keep (moved or not), or null when the user cancels.
        /// </summary>
        DateTime? AjustaDataDeVencimento(DateTime data);
    }
}
