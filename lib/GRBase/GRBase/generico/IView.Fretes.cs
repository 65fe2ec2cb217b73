/*
 * Declares the screen's display of an accounting entry.
 */
using DataTransfer.DTO;

namespace GRBase.generico
{
    public partial interface IView
    {
        void ApresentaLancamentoContabil(LancamentoContabilDTO lancamento);
    }
}
