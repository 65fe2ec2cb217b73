using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Facilities.classes;
using NPOI.XSSF.UserModel;

namespace ExcelUtility
{
    /// <summary>
    /// Exports a grid's visible columns and rows to an Excel workbook and opens it.
    /// </summary>
    public static class XlsViewer
    {
        /// <summary>
        /// The grid's screen (its form's title) as the workbook's title; the flag is kept for the
        /// callers that pass it (the columns shown are always the visible ones).
        /// </summary>
        public static string View(DataGridView grid, bool apenasColunasVisiveis)
            => View(grid, Presentation.Infra.Context.Context.NomeDoAplicativo, grid.FindForm()?.Text);

        public static string View(DataGridView grid, string aplicativo, string titulo)
        {
            var colunas = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            return View(aplicativo, titulo, null, colunas.Select(c => c.HeaderText).ToList(),
                        grid.Rows.Cast<DataGridViewRow>().Select(linha => colunas.Select(c => (linha.Cells[c.Index].Value, Convert.ToString(linha.Cells[c.Index].FormattedValue)))));
        }

        /// <summary>
        /// The workbook of the columns' headers and the rows' cells, under the title and the
        /// filters; a number is written as a number, anything else as its text. The WinForms and
        /// WPF grids both come to this.
        /// </summary>
        internal static string View(string aplicativo, string titulo, Dictionary<string, string> filtros, List<string> cabecalhos,
                                    IEnumerable<IEnumerable<(object valor, string texto)>> linhas)
        {
            var workbook = new XSSFWorkbook();
            var planilha = workbook.CreateSheet("Planilha1");
            planilha.CreateRow(0).CreateCell(0).SetCellValue(titulo);
            planilha.CreateRow(1).CreateCell(0).SetCellValue(aplicativo + " - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            var r = 2;
            foreach (var filtro in filtros ?? new Dictionary<string, string>())
                planilha.CreateRow(r++).CreateCell(0).SetCellValue(filtro.Key + ": " + filtro.Value);
            var cabecalho = planilha.CreateRow(++r);
            for (int c = 0; c < cabecalhos.Count; c++)
                cabecalho.CreateCell(c).SetCellValue(cabecalhos[c]);
            foreach (var celulas in linhas)
            {
                var linha = planilha.CreateRow(++r);
                var c = 0;
                foreach (var (valor, texto) in celulas)
                {
                    if (valor is decimal || valor is int || valor is double || valor is long)
                        linha.CreateCell(c++).SetCellValue(Convert.ToDouble(valor));
                    else
                        linha.CreateCell(c++).SetCellValue(texto);
                }
            }
            var conteudo = new MemoryStream();
            workbook.Write(conteudo, true);
            var caminho = FileWriter.Write(conteudo, null, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xlsx");
            FileWriter.Abre(caminho);
            return caminho;
        }
    }
}
