/*
 * Keeps the accounting entry handed to the view so tests can inspect it.
 */
using DataTransfer.DTO;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        public LancamentoContabilDTO Lancamento;

        public void ApresentaLancamentoContabil(LancamentoContabilDTO lancamento) => Lancamento = lancamento;
    }
}
