using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable
{
    /// <summary>
    /// An option offered to the user: an id, the text shown and the object it stands for.
    /// </summary>
    public class SelectableItem
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public object Objeto { get; set; }
        public bool IsSelected { get; set; }

        public override string ToString() => Caption;
    }

    public class SelectableList : List<SelectableItem>
    {
        public SelectableList Clone()
        {
            var copia = new SelectableList();
            copia.AddRange(this.Select(i => new SelectableItem { Id = i.Id, Caption = i.Caption, Objeto = i.Objeto, IsSelected = i.IsSelected }));
            return copia;
        }

        /// <summary>
        /// Copies the choices of the origin into the destination, which keeps its identity.
        /// </summary>
        public static void Copy(SelectableList origem, SelectableList destino)
        {
            destino.Clear();
            destino.AddRange(origem);
        }
    }

    public class ExtendedSelectableList : SelectableList
    {
        public void AddItem(SelectableItem item) => Add(item);

        public void ApplySelectedIds(IEnumerable<int> ids)
        {
            var selecionados = new HashSet<int>(ids ?? Enumerable.Empty<int>());
            ForEach(i => i.IsSelected = selecionados.Contains(i.Id));
        }

        public void Sort(string propriedade)
        {
            var info = typeof(SelectableItem).GetProperty(propriedade);
            var ordenados = this.OrderBy(i => info.GetValue(i)).ToList();
            Clear();
            AddRange(ordenados);
        }
    }
}
