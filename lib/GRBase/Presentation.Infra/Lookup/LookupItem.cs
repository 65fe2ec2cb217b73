using System.Collections.Generic;
using System.Linq;

namespace Presentation.Infra.Lookup
{
    /// <summary>
    /// One option of a lookup box: an id and the text shown.
    /// </summary>
    public class LookupItem
    {
        public LookupItem(int id, string descricao)
        {
            Id = id;
            Descricao = descricao;
        }

        public int Id { get; }
        public string Descricao { get; }

        /// <summary>
        /// The record the option stands for, when it was built from one.
        /// </summary>
        public object Data { get; set; }

        public override string ToString() => Descricao;
    }

    /// <summary>
    /// Builds the options of a lookup box from records with an Id and a Nome (or a Descricao, or a Numero).
    /// </summary>
    public class LookupItemsFactory
    {
        public List<LookupItem> Cria<T>(IEnumerable<T> registros)
        {
            var tipo = typeof(T);
            var id = tipo.GetProperty("Id");
            var texto = tipo.GetProperty("Nome") ?? tipo.GetProperty("Descricao") ?? tipo.GetProperty("Numero");
            return registros.Select(r => new LookupItem((int)id.GetValue(r), texto.GetValue(r)?.ToString()) { Data = r }).ToList();
        }
    }
}
