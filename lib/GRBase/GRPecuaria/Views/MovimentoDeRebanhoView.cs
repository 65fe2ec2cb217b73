using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.selectable;
using Facilities.classes;
using GRBase.generico;
using WebserviceClients.Services;

namespace GRPecuaria.Views
{
    /// <summary>
    /// The herd movement editor of the livestock module, in its plainest form. OK saves the
    /// movement (a new one made from a sale note is linked to it) and writes its id into the DTO.
    /// </summary>
    public class MovimentoDeRebanhoView : FEditaRegistro
    {
        readonly MovimentoDeRebanhoDTO movimento;

        public MovimentoDeRebanhoView(MovimentoDeRebanhoDTO movimento, bool isModoConsulta)
            : base("Movimento de rebanho", movimento, isModoConsulta)
        {
            this.movimento = movimento;
        }

        protected override bool Valida()
        {
            try
            {
                movimento.Id = PecuariaService.SalvaMovimentoDeRebanho(Login.SessionId, movimento).Id;
                return true;
            }
            catch (Exception ex)
            {
                showMessage(ex);
                return false;
            }
        }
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
