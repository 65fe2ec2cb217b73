using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Facilities.classes
{
    /// <summary>
    /// Reads what a WPF grid shows, for the exports: its visible columns in screen order, its rows
    /// (as filtered and sorted) and each cell's value through the column's bound property.
    /// </summary>
    internal static class CelulasDeDataGrid
    {
        public static List<DataGridColumn> Colunas(DataGrid grid)
            => grid.Columns.Where(c => c.Visibility == Visibility.Visible).OrderBy(c => c.DisplayIndex).ToList();

        public static List<object> Linhas(DataGrid grid)
            => grid.Items.Cast<object>().Where(i => i != CollectionView.NewItemPlaceholder).ToList();

        public static object Valor(object linha, DataGridColumn coluna)
        {
            var binding = (coluna as DataGridBoundColumn)?.Binding as Binding;
            var caminho = binding?.Path?.Path ?? coluna.SortMemberPath;
            if (string.IsNullOrEmpty(caminho))
                return null;
            object valor = linha;
            try
            {
                foreach (var parte in caminho.Split('.'))
                    valor = valor?.GetType().GetProperty(parte)?.GetValue(valor);
            }
            catch (System.Reflection.TargetInvocationException)
            {
                // A property that fails to read shows an empty cell in the grid; so in the export.
                return null;
            }
            return valor;
        }

        public static string Texto(object linha, DataGridColumn coluna)
        {
            var valor = Valor(linha, coluna);
            var formato = ((coluna as DataGridBoundColumn)?.Binding as Binding)?.StringFormat;
            if (valor is IFormattable formatavel && !string.IsNullOrEmpty(formato))
                return formato.Contains("{") ? string.Format(formato, valor) : formatavel.ToString(formato, null);
            if (valor is DateTime data)
                return data.TimeOfDay == TimeSpan.Zero ? data.ToString("dd/MM/yyyy") : data.ToString("dd/MM/yyyy HH:mm");
            return Convert.ToString(valor);
        }
    }
}
