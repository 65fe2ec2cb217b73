using DataTransfer.DTO;
using GRBase.BusinessRules;

namespace GarraNo.ViewModels
{
    public partial class NotasFiscaisDeSaidaViewModel
    {
        /// <summary>
        /// Calculates each item of an imported note, then the note's totals.
        /// </summary>
        private static void CalculaETotaliza(NotaFiscalDeSaidaDTO nota)
        {
            nota.Itens.ForEach(ItemDeNotaFiscalDeSaidaBR.Calcula);
            NotaFiscalDeSaidaBR.Totaliza(nota);
        }
    }
}
