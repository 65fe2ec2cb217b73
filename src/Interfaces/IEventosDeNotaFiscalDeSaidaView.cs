/*
 * Adds to IView one parameterless member whose result is a string.
 */
using GRBase.generico;

namespace GarraNo.Interfaces
{
    public interface IEventosDeNotaFiscalDeSaidaView : IView
    {
        string SelecionaPastaParaExportacao();
    }
}
