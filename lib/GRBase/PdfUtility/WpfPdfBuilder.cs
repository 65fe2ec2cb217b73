using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facilities.classes;

namespace PdfUtility
{
    /// <summary>
    /// Writes a WPF grid's visible columns and rows as a PDF table, under the screen's title and
    /// the filters in force.
    /// </summary>
    public static class WpfPdfBuilder
    {
        public static MemoryStream Build(int papel, System.Windows.Controls.DataGrid grid, string titulo, Dictionary<string, string> filtros,
                                         string aplicativo, bool paisagem)
        {
            var colunas = CelulasDeDataGrid.Colunas(grid);
            return PdfBuilder.Build(papel, titulo, filtros, aplicativo, paisagem, colunas.Select(c => Convert.ToString(c.Header)).ToList(),
                                    CelulasDeDataGrid.Linhas(grid).Select(linha => colunas.Select(c => CelulasDeDataGrid.Texto(linha, c))));
        }
    }
}
