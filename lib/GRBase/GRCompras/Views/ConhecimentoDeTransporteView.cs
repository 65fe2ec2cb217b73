using DataTransfer.DTO;
using GRBase.generico;

namespace GRCompras.Views
{
    /// <summary>
    /// The freight bill (conhecimento de transporte) editor of the purchases module, in its plainest form.
    /// </summary>
    public class ConhecimentoDeTransporteView : FEditaRegistro
    {
        public ConhecimentoDeTransporteView(ConhecimentoDeTransporteDTO conhecimento, bool isEmbutido, bool isModoConsulta)
            : base("Conhecimento de transporte", conhecimento, isModoConsulta) { }
    }
}
