using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.selectable;
using GRBase.generico;

namespace GRPecuaria.Views
{
    /// <summary>
    /// The herd movement editor of the livestock module, in its plainest form.
    /// </summary>
    public class MovimentoDeRebanhoView : FEditaRegistro
    {
        public MovimentoDeRebanhoView(MovimentoDeRebanhoDTO movimento, bool isModoConsulta)
            : base("Movimento de rebanho", movimento, isModoConsulta) { }
    }

    /// <summary>
    /// Picks one herd movement of a list.
    /// </summary>
    public class SelecionaMovimentoDeRebanhoView : FSelecionaItem
    {
        public SelecionaMovimentoDeRebanhoView(List<MovimentosDeRebanhoDTO.Movimento> movimentos)
            : base("Selecione o movimento de rebanho", null,
                   movimentos.Select(m => new SelectableItem { Id = m.Id, Caption = $"{m.Data:dd/MM/yyyy} - {m.Descricao}", Objeto = m }).ToList(), true) { }

        public MovimentosDeRebanhoDTO.Movimento MovimentoSelecionado => ItemSelecionado?.Objeto as MovimentosDeRebanhoDTO.Movimento;
    }
}
