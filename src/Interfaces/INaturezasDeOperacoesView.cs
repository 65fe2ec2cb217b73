/*
 * Extends IView with one bool edit taking a NaturezaDeOperacaoDTO and a flag.
 */
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface INaturezasDeOperacoesView : IView
    {
        bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta);
    }
}
