/*
 * Extends IView with a bool edit of an InutilizacaoDeNFesDTO with a flag, and a parameterless
 * member returning a string.
 */
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IInutilizacoesDeNFesView : IView
    {
        bool EditaInutilizacaoDeNFes
            (
                InutilizacaoDeNFesDTO inutilizacao,
                bool isModoConsulta
            );

        string SelecionaPastaParaExportacao();
    }
}
