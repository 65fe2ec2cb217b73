using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Facilities.classes;
using PdfUtility;

namespace GRBase.generico
{
    public partial class GenericFormChild : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Tells the bindings of the form's own properties that one changed.
        /// </summary>
        public void NotifyPropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        /// <summary>
        /// Asks the paper and orientation (landscape offered when paisagem), writes the grid as a
        /// PDF and opens it.
        /// </summary>
        public void exportToPdf(DataGridView grid, string titulo, Dictionary<string, string> filtros, string aplicativo, bool paisagem)
        {
            using (var dialogo = new FConfiguraImpressao())
            {
                dialogo.cbOrientacao.SelectedIndex = paisagem ? 1 : 0;
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return;
                showWaitCursor();
                var pdf = PdfBuilder.Build(dialogo.cbPapel.SelectedIndex, grid, titulo, filtros, aplicativo, dialogo.cbOrientacao.SelectedIndex == 1);
                PdfViewer.View(FileWriter.Write(pdf));
            }
        }

        readonly Dictionary<DataGridView, (string propriedade, bool crescente)> ordens = new Dictionary<DataGridView, (string, bool)>();

        /// <summary>
        /// Sorts the grid's list by a property, the other way round on a second click of the same
        /// column; the last linhasFixas rows (the totals) stay at the end.
        /// </summary>
        public void SortGrid<T>(DataGridView grid, string propriedade, int linhasFixas = 1)
        {
            if (!(grid.DataSource is BindingList<T> lista) || typeof(T).GetProperty(propriedade) == null)
                return;
            var crescente = !(ordens.TryGetValue(grid, out var ordem) && ordem.propriedade == propriedade && ordem.crescente);
            ordens[grid] = (propriedade, crescente);
            var info = typeof(T).GetProperty(propriedade);
            var linhas = lista.Take(lista.Count - linhasFixas).ToList();
            var ordenadas = crescente ? linhas.OrderBy(i => info.GetValue(i)) : linhas.OrderByDescending(i => info.GetValue(i));
            var todas = ordenadas.Concat(lista.Skip(lista.Count - linhasFixas)).ToList();
            lista.RaiseListChangedEvents = false;
            lista.Clear();
            todas.ForEach(lista.Add);
            lista.RaiseListChangedEvents = true;
            lista.ResetBindings();
        }
    }
}
