using GRBase.generico;

namespace GarraNo.Interfaces
{
    /// <summary>
    /// The grain sale contract's editor. Its view model asks only what every view answers: the
    /// messages, the cursors, closing, and the weekend due date question (AjustaDataDeVencimento).
    /// </summary>
    public interface IContratoDeVendaDeGraosView : IView
    {
    }
}
