using System;
using System.IO;
using Facilities.classes;
using NPOI.SS.UserModel;

namespace ExcelUtility
{
    /// <summary>
    /// Base of the Excel writers: the workbook, its bold font and the writing of a cell.
    /// </summary>
    public class BasicExcelWriter
    {
        protected IWorkbook workbook;
        IFont boldFont;

        protected IFont BoldFont
        {
            get
            {
                if (boldFont != null)
                    return boldFont;
                boldFont = workbook.CreateFont();
                boldFont.IsBold = true;
                return boldFont;
            }
        }

        protected void WriteCellValue(string valor, IRow linha, int coluna, ICellStyle estilo = null)
        {
            var celula = linha.CreateCell(coluna);
            celula.SetCellValue(valor);
            if (estilo != null)
                celula.CellStyle = estilo;
        }
    }

    /// <summary>
    /// A new .xlsx file name in the folder of the files made for the user.
    /// </summary>
    public class ExcelFileNameGenerator
    {
        public string Name()
        {
            Directory.CreateDirectory(FileWriter.Pasta);
            return Path.Combine(FileWriter.Pasta, DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".xlsx");
        }
    }
}
