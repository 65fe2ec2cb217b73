using System;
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
            var workbook = new XSSFWorkbook();
            var planilha = workbook.CreateSheet("Planilha1");
            planilha.CreateRow(0).CreateCell(0).SetCellValue(titulo);
            planilha.CreateRow(1).CreateCell(0).SetCellValue(aplicativo + " - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            var cabecalho = planilha.CreateRow(3);
            for (int c = 0; c < colunas.Count; c++)
                cabecalho.CreateCell(c).SetCellValue(colunas[c].HeaderText);
            for (int r = 0; r < grid.Rows.Count; r++)
            {
                var linha = planilha.CreateRow(4 + r);
                for (int c = 0; c < colunas.Count; c++)
                {
                    var celula = grid.Rows[r].Cells[colunas[c].Index];
                    var valor = celula.Value;
                    if (valor is decimal || valor is int || valor is double || valor is long)
                        linha.CreateCell(c).SetCellValue(Convert.ToDouble(valor));
                    else
                        linha.CreateCell(c).SetCellValue(Convert.ToString(celula.FormattedValue));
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
