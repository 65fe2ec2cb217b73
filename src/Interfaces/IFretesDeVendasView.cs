/*
 * Extends IView with two bool edits. The first takes only an authorization DTO. The second takes a
 * ConhecimentoDeTransporteDTO plus two flags, isEmbutido and isModoConsulta.
 */
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IFretesDeVendasView : IView
    {
        bool EditaAutorizacaoDePagamento
            (
                AutorizacaoDePagamentoDeServicosDTO autorizacao
            );

        bool EditaConhecimento
            (
                ConhecimentoDeTransporteDTO conhecimento,
                bool isEmbutido,
                bool isModoConsulta
            );
    }
}
