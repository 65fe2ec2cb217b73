/*
 * Extends IView with one bool edit taking an InscricaoEstadualDTO and a flag.
 */
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IInscricoesEstaduaisView : IView
    {
        bool EditaInscricao
            (
                InscricaoEstadualDTO inscricao,
                bool isModoConsulta
            );
    }
}
