using DataTransfer.DTO;
using GRBase.generico;

namespace GRBase.faturamento.Views
{
    /// <summary>
    /// The invoice (fatura) editor of the billing module, in its plainest form.
    /// </summary>
    public class FaturaView : FEditaRegistro
    {
        public FaturaView(FaturaDTO fatura, bool isModoConsulta) : base("Fatura", fatura, isModoConsulta) { }
    }
}
