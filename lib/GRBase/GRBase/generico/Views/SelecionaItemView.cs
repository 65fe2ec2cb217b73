using System.Linq;
using Domain.selectable;

namespace GRBase.generico.Views
{
    /// <summary>
    /// Picks one item of a list, opening on the item of the id given.
    /// </summary>
    public class SelecionaItemView : FSelecionaItem
    {
        public SelecionaItemView(string titulo, ExtendedSelectableList itens, int idSelecionado)
            : base(titulo, null, itens.ToList(), false)
        {
            var item = itens.FirstOrDefault(i => i.Id == idSelecionado);
            if (item != null)
                Shown += (s, e) => SelecionaInicial(item);
        }
    }
}
