using System.Collections.Generic;
using System.Linq;

namespace Domain.selectable
{
    /// <summary>
    /// Builds the options of a list of records: the id is the record's Id, the caption its
    /// Caption, Nome or Descricao (the first it has), the object the record itself.
    /// </summary>
    public class ExtendedSelectableListFactory
    {
        public ExtendedSelectableList Create<T>(IEnumerable<T> registros, IEnumerable<int> idsSelecionados = null)
        {
            var tipo = typeof(T);
            var id = tipo.GetProperty("Id");
            var legenda = new[] { "Caption", "Nome", "Descricao" }.Select(tipo.GetProperty).FirstOrDefault(p => p != null);
            var lista = new ExtendedSelectableList();
            foreach (var registro in registros)
                lista.AddItem(new SelectableItem
                {
                    Id = (int)id.GetValue(registro),
                    Caption = legenda == null ? registro.ToString() : legenda.GetValue(registro)?.ToString(),
                    Objeto = registro
                });
            lista.ApplySelectedIds(idsSelecionados);
            return lista;
        }
    }
}
