using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Infra.Type;

namespace Presentation.Infra.Collections
{
    /// <summary>
    /// An ObservableCollection that sorts by property name (toggling the direction on the same
    /// property) and filters its rows by a text. The int arguments give how many rows at the end
    /// (totals) stay in place.
    /// </summary>
    public class ExtendedObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Every item, shown or hidden; a search filters from here, so rows a previous search hid
        /// are not lost.
        /// </summary>
        List<T> todos = new List<T>();
        /// <summary>
        /// Last property sorted on, which lets a second Sort on the same property flip the
        /// direction.
        /// </summary>
        string ultimaPropriedade;

        public ListSortDirection SortDirection { get; private set; } = ListSortDirection.Ascending;

        public ExtendedObservableCollection() { }

        public ExtendedObservableCollection(IEnumerable<T> itens)
        {
            foreach (var item in itens)
                AddItem(item);
        }

        public int LastIndex => Count - 1;

        public void AddItem(T item) { todos.Add(item); Add(item); }

        public void InsertNewItem(int indice, T item) { todos.Insert(System.Math.Min(indice, todos.Count), item); Insert(indice, item); }

        public new void RemoveItem(int indice) { todos.Remove(this[indice]); RemoveAt(indice); }

        public void RemoveItem(T item) { todos.Remove(item); Remove(item); }

        public void ClearAll() { todos.Clear(); Clear(); }

        public void Replace(IEnumerable<T> itens)
        {
            todos = itens.ToList();
            mostra(todos);
        }

        public void Sort(string propriedade) => Sort(propriedade, 0);

        public void Sort(string propriedade, int linhasFixas)
        {
            // The same property while ascending gives descending, anything else ascending: sorting
            // on Nome three times gives ascending, descending, ascending.
            SortDirection = propriedade == ultimaPropriedade && SortDirection == ListSortDirection.Ascending
                ? ListSortDirection.Descending : ListSortDirection.Ascending;
            ordena(propriedade, SortDirection, linhasFixas);
        }

        public void Sort(string propriedade, ListSortDirection direcao) => ordena(propriedade, direcao, 0);

        /// <summary>
        /// Shows only the rows in which some property's text holds the text searched; an empty
        /// text shows every row again.
        /// </summary>
        public void Search(string texto) => Search(texto, 0);

        public void Search(string texto, int linhasFixas)
            => Search(BuscaPorTexto.Propriedades<T>(), texto, linhasFixas);

        public void Search(List<string> propriedades, string texto) => Search(propriedades, texto, 0);

        void Search(List<string> propriedades, string texto, int linhasFixas)
        {
            mostra(string.IsNullOrEmpty(texto) ? todos : BuscaPorTexto.Filtra(todos, propriedades, texto, linhasFixas));
        }

        void ordena(string propriedade, ListSortDirection direcao, int linhasFixas)
        {
            var info = typeof(T).GetProperty(propriedade);
            // An unknown property name leaves both lists as they were.
            if (info == null)
                return;
            ultimaPropriedade = propriedade;
            SortDirection = direcao;
            var ordenados = BuscaPorTexto.Ordena(this, info, direcao, linhasFixas);
            todos = todos.Except(ordenados).Concat(ordenados).ToList();
            mostra(ordenados);
        }

        void mostra(List<T> itens)
        {
            // Fills the inner Items list directly, which raises no event per item; the three
            // notices after it tell bound views to reload once.
            Items.Clear();
            foreach (var item in itens)
                Items.Add(item);
            OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        }
    }
}
