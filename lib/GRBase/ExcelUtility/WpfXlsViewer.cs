using System;
using System.Collections.Generic;
using System.Linq;
using Facilities.classes;

namespace ExcelUtility
{
    /// <summary>
    /// Exports a WPF grid's visible columns and rows to an Excel workbook, under the title and the
    /// filters in force, and opens it.
    /// </summary>
    public static class WpfXlsViewer
    {
        public static string View(System.Windows.Controls.DataGrid grid, string aplicativo, string titulo, Dictionary<string, string> filtros = null)
        {
            var colunas = CelulasDeDataGrid.Colunas(grid);
            return XlsViewer.View(aplicativo, titulo, filtros, colunas.Select(c => Convert.ToString(c.Header)).ToList(),
                                  CelulasDeDataGrid.Linhas(grid).Select(linha => colunas.Select(c => (CelulasDeDataGrid.Valor(linha, c), CelulasDeDataGrid.Texto(linha, c)))));
        }
    }
}
