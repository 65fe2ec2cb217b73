/*
 * Turns a grid's rows into a PDF table held in memory. The WinForms overload gathers the visible
 * columns in display order, with their headers and each row's formatted cell texts. It then hands
 * them to the shared Build, which writes the title, the application's name with the current time,
 * the filters and the table. It returns the stream rewound to its start. PdfViewer opens a written
 * file through FileWriter.Abre.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfUtility
{
    /// <summary>
    /// Writes a grid's visible columns and rows as a PDF table, under the screen's title and the
    /// filters in force.
    /// </summary>
    public static class PdfBuilder
    {
        static readonly Rectangle[] papeis = { PageSize.A4, PageSize.Letter, PageSize.Legal };

        public static MemoryStream Build(int papel, DataGridView grid, string titulo, Dictionary<string, string> filtros,
                                         string aplicativo, bool paisagem, bool totaliza = false)
        {
            // Hidden columns are left out, and DisplayIndex gives the order the user sees, which
            // can differ from the columns' Index.
            var colunas = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).ToList();
            // Each row yields one text per chosen column, read through that column's Index so
            // cells stay under their headers. The rows are read only as the table is filled.
            return Build(papel, titulo, filtros, aplicativo, paisagem, colunas.Select(c => c.HeaderText).ToList(),
                         grid.Rows.Cast<DataGridViewRow>().Select(linha => colunas.Select(c => Convert.ToString(linha.Cells[c.Index].FormattedValue))));
        }

        /// <summary>
        /// The table of the columns' headers and the rows' texts, in the paper (A4, Letter,
        /// Legal) and orientation given; the WinForms and WPF grids both come to this.
        /// </summary>
        internal static MemoryStream Build(int papel, string titulo, Dictionary<string, string> filtros, string aplicativo, bool paisagem,
                                           List<string> cabecalhos, IEnumerable<IEnumerable<string>> linhas)
        {
            // The paper index is clamped to the array: 5 gives Legal and -1 gives A4.
            var pagina = papeis[Math.Max(0, Math.Min(papel, papeis.Length - 1))];
            var documento = new Document(paisagem ? pagina.Rotate() : pagina, 20, 20, 20, 20);
            var conteudo = new MemoryStream();
            // CloseStream false keeps the MemoryStream open after the document closes, so it can
            // still be rewound and returned.
            PdfWriter.GetInstance(documento, conteudo).CloseStream = false;
            documento.Open();
            var normal = FontFactory.GetFont(FontFactory.HELVETICA, 7);
            var negrito = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
            documento.Add(new Paragraph(titulo, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10)));
            documento.Add(new Paragraph(aplicativo + " - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"), normal));
            foreach (var filtro in filtros ?? new Dictionary<string, string>())
                documento.Add(new Paragraph(filtro.Key + ": " + filtro.Value, normal));
            // The table keeps at least one column even with no headers. HeaderRows 1 repeats the
            // header row at the top of each page.
            var tabela = new PdfPTable(Math.Max(1, cabecalhos.Count)) { WidthPercentage = 100, HeaderRows = 1, SpacingBefore = 6 };
            foreach (var cabecalho in cabecalhos)
                tabela.AddCell(new PdfPCell(new Phrase(cabecalho, negrito)) { BackgroundColor = new BaseColor(230, 230, 230) });
            // Cells fill the table left to right and wrap every cabecalhos.Count cells, so a row
            // with more or fewer texts shifts all the cells after it.
            foreach (var linha in linhas)
                foreach (var texto in linha)
                    tabela.AddCell(new Phrase(texto, normal));
            // With no headers, one empty cell fills the single column so the table still has
            // content to write.
            if (cabecalhos.Count == 0)
                tabela.AddCell(string.Empty);
            documento.Add(tabela);
            documento.Close();
            conteudo.Position = 0;
            return conteudo;
        }
    }

    public static class PdfViewer
    {
        public static void View(string caminho) => Facilities.classes.FileWriter.Abre(caminho);
    }
}
