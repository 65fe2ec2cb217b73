using System;
using System.Collections.Generic;
using System.IO;
using Facilities.classes;
using NPOI.XSSF.UserModel;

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
            var workbook = new XSSFWorkbook();
            var planilha = workbook.CreateSheet("Planilha1");
            planilha.CreateRow(0).CreateCell(0).SetCellValue(titulo);
            planilha.CreateRow(1).CreateCell(0).SetCellValue(aplicativo + " - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
            var r = 2;
            foreach (var filtro in filtros ?? new Dictionary<string, string>())
                planilha.CreateRow(r++).CreateCell(0).SetCellValue(filtro.Key + ": " + filtro.Value);
            var cabecalho = planilha.CreateRow(++r);
            for (int c = 0; c < colunas.Count; c++)
                cabecalho.CreateCell(c).SetCellValue(Convert.ToString(colunas[c].Header));
            foreach (var item in CelulasDeDataGrid.Linhas(grid))
            {
                var linha = planilha.CreateRow(++r);
                for (int c = 0; c < colunas.Count; c++)
                {
                    var valor = CelulasDeDataGrid.Valor(item, colunas[c]);
                    if (valor is decimal || valor is int || valor is double || valor is long)
                        linha.CreateCell(c).SetCellValue(Convert.ToDouble(valor));
                    else
                        linha.CreateCell(c).SetCellValue(CelulasDeDataGrid.Texto(item, colunas[c]));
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
