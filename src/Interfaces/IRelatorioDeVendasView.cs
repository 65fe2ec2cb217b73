using GRBase.generico;

namespace GarraNo.Interfaces
{
    /// <summary>
    /// The sales report asks its screen only for the common dialogs of IView (the period and the
    /// auto-filter options).
    /// </summary>
    public interface IRelatorioDeVendasView : IView
    {
    }
}
