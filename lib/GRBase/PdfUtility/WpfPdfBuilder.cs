using System;
using System.Collections.Generic;
using System.IO;
using Facilities.classes;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace PdfUtility
{
    /// <summary>
    /// Writes a WPF grid's visible columns and rows as a PDF table, under the screen's title and
    /// the filters in force.
    /// </summary>
    public static class WpfPdfBuilder
    {
        static readonly Rectangle[] papeis = { PageSize.A4, PageSize.Letter, PageSize.Legal };

        public static MemoryStream Build(int papel, System.Windows.Controls.DataGrid grid, string titulo, Dictionary<string, string> filtros,
                                         string aplicativo, bool paisagem)
        {
            var colunas = CelulasDeDataGrid.Colunas(grid);
            var pagina = papeis[Math.Max(0, Math.Min(papel, papeis.Length - 1))];
            var documento = new Document(paisagem ? pagina.Rotate() : pagina, 20, 20, 20, 20);
            var conteudo = new MemoryStream();
            PdfWriter.GetInstance(documento, conteudo).CloseStream = false;
            documento.Open();
            var normal = FontFactory.GetFont(FontFactory.HELVETICA, 7);
            var negrito = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
            documento.Add(new Paragraph(titulo, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10)));
            documento.Add(new Paragraph(aplicativo + " - " + DateTime.Now.ToString("dd/MM/yyyy HH:mm"), normal));
            foreach (var filtro in filtros ?? new Dictionary<string, string>())
                documento.Add(new Paragraph(filtro.Key + ": " + filtro.Value, normal));
            var tabela = new PdfPTable(Math.Max(1, colunas.Count)) { WidthPercentage = 100, HeaderRows = 1, SpacingBefore = 6 };
            foreach (var coluna in colunas)
                tabela.AddCell(new PdfPCell(new Phrase(Convert.ToString(coluna.Header), negrito)) { BackgroundColor = new BaseColor(230, 230, 230) });
            foreach (var linha in CelulasDeDataGrid.Linhas(grid))
                foreach (var coluna in colunas)
                    tabela.AddCell(new Phrase(CelulasDeDataGrid.Texto(linha, coluna), normal));
            if (colunas.Count == 0)
                tabela.AddCell(string.Empty);
            documento.Add(tabela);
            documento.Close();
            conteudo.Position = 0;
            return conteudo;
        }
    }
}
