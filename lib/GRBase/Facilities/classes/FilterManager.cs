/*
 * Keeps the full rows apart from FilteredData and keeps a list of options for each property.
 * ApplyFilters rebuilds FilteredData from the full rows. SetItem, Insert and Remove edit both
 * lists so that they stay in step. A property is filtered only after GetOptions creates its
 * options, and ticks take effect only when ApplyFilters is called.
 */
using System.Collections.Generic;
using System.Linq;
using Domain.selectable;
using Infra.Type;

namespace Facilities.classes
{
    /// <summary>
    /// The auto-filter of a list: for each property filtered, the distinct values of the original
    /// data as options; FilteredData holds the rows whose values are all among the options chosen.
    /// </summary>
    public class FilterManager<T>
    {
        List<T> originais;
        readonly Dictionary<string, SelectableList> opcoes = new Dictionary<string, SelectableList>();

        public ExtendedBindingList<T> FilteredData { get; } = new ExtendedBindingList<T>();

        public FilterManager() : this(new List<T>()) { }

        public FilterManager(List<T> dados) => ReplaceOriginalData(dados);

        /// <summary>
        /// New data keeps the filters chosen: values not seen before are shown.
        /// </summary>
        public void ReplaceOriginalData(IEnumerable<T> dados)
        {
            originais = dados.ToList();
            foreach (var propriedade in opcoes.Keys.ToList())
            {
                var anteriores = opcoes[propriedade];
                // Old ticks carry over by caption and new captions start ticked: if A was unticked
                // and B ticked, new data A, B, C leaves only A unticked.
                opcoes[propriedade] = criaOpcoes(propriedade);
                foreach (var opcao in opcoes[propriedade])
                    opcao.IsSelected = anteriores.FirstOrDefault(a => a.Caption == opcao.Caption)?.IsSelected ?? true;
            }
            ApplyFilters();
        }

        public SelectableList GetOptions(string propriedade)
        {
            if (!opcoes.ContainsKey(propriedade))
                opcoes[propriedade] = criaOpcoes(propriedade);
            return opcoes[propriedade];
        }

        public bool IsFiltered(string propriedade)
            => propriedade != null && opcoes.ContainsKey(propriedade) && opcoes[propriedade].Any(o => !o.IsSelected);

        /// <summary>
        /// A row passes when, for every property with options, a ticked option's caption equals the
        /// row's text; with no options every row passes.
        /// </summary>
        public void ApplyFilters()
            => FilteredData.Replace(originais.Where(item => opcoes.All(o => o.Value.Any(v => v.IsSelected && v.Caption == texto(item, o.Key)))));

        public void SetItem(int indice, T item)
        {
            // indice points into FilteredData, so IndexOf finds the same row in the full list by
            // equality.
            var original = originais.IndexOf(FilteredData[indice]);
            if (original >= 0)
                originais[original] = item;
            FilteredData[indice] = item;
        }

        public void Insert(int indice, T item)
        {
            // The row is added at the end of the full list but at indice of the visible one.
            originais.Add(item);
            FilteredData.Insert(indice, item);
        }

        public void Remove(T item)
        {
            originais.Remove(item);
            FilteredData.Remove(item);
        }

        SelectableList criaOpcoes(string propriedade)
        {
            var lista = new SelectableList();
            lista.AddRange(originais.Select(i => texto(i, propriedade)).Distinct().OrderBy(v => v)
                .Select((v, i) => new SelectableItem { Id = i + 1, Caption = v, IsSelected = true }));
            return lista;
        }

        static string texto(T item, string propriedade)
            => item == null ? string.Empty : System.Convert.ToString(typeof(T).GetProperty(propriedade)?.GetValue(item)) ?? string.Empty;
    }
}
