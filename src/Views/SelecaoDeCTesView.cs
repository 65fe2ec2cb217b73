using System.Collections.Generic;
using DataTransfer.DTO;
using GRBase.selecao.Views;

namespace GarraNo.Views
{
    /// <summary>
    /// Picks the CT-es that a manifest will carry.
    /// </summary>
    public class SelecaoDeCTesView : SelecaoEmGradeView<CTesDTO.CTeDTO>
    {
        public SelecaoDeCTesView(CTesDTO ctes) : base("Selecionar CT-es", ctes.CTes, true) { }

        public List<CTesDTO.CTeDTO> CTesSelecionados => Selecionados;
    }
}
