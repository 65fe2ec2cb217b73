using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Infra.Type
{
    public enum ColumnSortOrder { Ascending, Descending }

    /// <summary>
    /// A BindingList that sorts by property name (toggling the direction on the same property)
    /// and searches the rows' text.
    /// </summary>
    public class ExtendedBindingList<T> : BindingList<T>
    {
        string ultimaPropriedade;
        ListSortDirection direcao;
        // Every row while a search hides some of them; null when none is hidden.
        List<T> todos;

        public ExtendedBindingList() { }

        public ExtendedBindingList(IList<T> itens) : base(new List<T>(itens)) { }

        public int LastIndex => Count - 1;

        public void AddItem(T item) => Add(item);

        public void InsertNewItem(int indice, T item) => InsertItem(indice, item);

        public new void RemoveItem(int indice) => RemoveAt(indice);

        public void RemoveItem(T item) => Remove(item);

        public void ClearAll() => Clear();

        public void Replace(IEnumerable<T> itens)
        {
            var ativo = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            Clear();
            foreach (var item in itens)
                Add(item);
            RaiseListChangedEvents = ativo;
            ResetBindings();
        }

        /// <summary>
        /// Shows only the rows in which some property's text holds the text searched; an empty
        /// text shows every row again. Rows added meanwhile are kept for the next search.
        /// </summary>
        public void Search(string texto) => Search(texto, 0);

        /// <summary>
        /// The same, the rows at the end given by linhasFixas (totals) always shown, last.
        /// </summary>
        public void Search(string texto, int linhasFixas) => Search(BuscaPorTexto.Propriedades<T>(), texto, linhasFixas);

        /// <summary>
        /// The same, the rows found kept in the order given of the column sorted last.
        /// </summary>
        public void Search(string texto, ColumnSortOrder ordem)
        {
            Search(texto);
            if (ultimaPropriedade != null)
                Sort(ultimaPropriedade, ordem);
        }

        /// <summary>
        /// The same, looking only at the properties named.
        /// </summary>
        public void Search(List<string> propriedades, string texto) => Search(propriedades, texto, 0);

        void Search(List<string> propriedades, string texto, int linhasFixas)
        {
            if (todos == null)
                todos = this.ToList();
            var mostrados = string.IsNullOrEmpty(texto) ? todos : BuscaPorTexto.Filtra(todos, propriedades, texto, linhasFixas);
            Items.Clear();
            foreach (var item in mostrados)
                Items.Add(item);
            if (string.IsNullOrEmpty(texto))
                todos = null;
            if (RaiseListChangedEvents)
                ResetBindings();
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            todos?.Add(item);
        }

        protected override void ClearItems()
        {
            todos = null;
            base.ClearItems();
        }

        public void Sort(string propriedade) => Sort(propriedade, 0);

        public void Sort(string propriedade, int linhasFixas)
        {
            direcao = propriedade == ultimaPropriedade && direcao == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            Sort(propriedade, direcao, linhasFixas);
        }

        public void Sort(string propriedade, ColumnSortOrder ordem)
            => Sort(propriedade, ordem == ColumnSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);

        public void Sort(string propriedade, ListSortDirection direcao) => Sort(propriedade, direcao, 0);

        /// <summary>
        /// The same, the rows at the end given by linhasFixas (totals) staying in place.
        /// </summary>
        public void Sort(string propriedade, ListSortDirection direcao, int linhasFixas)
        {
            var info = typeof(T).GetProperty(propriedade);
            if (info == null)
                return;
            ultimaPropriedade = propriedade;
            this.direcao = direcao;
            Replace(BuscaPorTexto.Ordena(this, info, direcao, linhasFixas));
        }
    }
}
