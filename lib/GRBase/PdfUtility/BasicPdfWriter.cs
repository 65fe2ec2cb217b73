using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Presentation.Infra.Context;

namespace PdfUtility
{
    /// <summary>
    /// Base of the PDF writers: the document written to memory, a header with the report's title
    /// on every page, the fonts, and the cells of the table being built.
    /// </summary>
    public class BasicPdfWriter
    {
        protected static readonly Font ARIAL_8_NORMAL = FontFactory.GetFont(FontFactory.HELVETICA, 8);
        protected static readonly Font ARIAL_8_BOLD = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
        protected static readonly Font ARIAL_10_BOLD = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 10);
        protected static readonly Font ARIAL_7_NORMAL = FontFactory.GetFont(FontFactory.HELVETICA, 7);
        protected static readonly Font ARIAL_7_BOLD = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 7);
        protected static readonly BaseColor TABLE_HEADER_BORDER_LIGHT_GRAY = new BaseColor(200, 200, 200);
        protected static readonly BaseColor TABLE_HEADER_BACKGROUND_COLOR = new BaseColor(235, 235, 235);
        public static readonly int HORIZONTAL_ALIGN_LEFT = Element.ALIGN_LEFT;
        public static readonly int HORIZONTAL_ALIGN_CENTER = Element.ALIGN_CENTER;
        public static readonly int HORIZONTAL_ALIGN_RIGHT = Element.ALIGN_RIGHT;
        public static readonly int VERTICAL_ALIGN_CENTER = Element.ALIGN_MIDDLE;

        protected Document document;
        protected PdfPTable table;
        protected Font currentFont = ARIAL_8_NORMAL;
        protected string reportTitle;

        readonly MemoryStream stream = new MemoryStream();
        PdfWriter writer;

        protected void initDocument(Rectangle pagina, float esquerda, float direita, float topo, float base_)
        {
            document = new Document(pagina, esquerda, direita, topo + 30, base_);
            writer = PdfWriter.GetInstance(document, stream);
            writer.CloseStream = false;
        }

        /// <summary>
        /// Writes the title and the program's name at the top of each page.
        /// </summary>
        protected void initPageHeader() => writer.PageEvent = new Cabecalho(reportTitle);

        /// <summary>
        /// Adds a cell with the current font (or the one given); alinhamento is iText's: 0 left,
        /// 1 centre, 2 right. Each border may be left out.
        /// </summary>
        protected void AddCell(string texto, int alinhamento = 0, Font fonte = null, bool bordaSuperior = true, bool bordaInferior = true, bool bordaEsquerda = true, bool bordaDireita = true)
        {
            var celula = new PdfPCell(new Phrase(texto ?? string.Empty, fonte ?? currentFont)) { HorizontalAlignment = alinhamento };
            celula.Border = (bordaSuperior ? Rectangle.TOP_BORDER : 0) | (bordaInferior ? Rectangle.BOTTOM_BORDER : 0)
                          | (bordaEsquerda ? Rectangle.LEFT_BORDER : 0) | (bordaDireita ? Rectangle.RIGHT_BORDER : 0);
            table.AddCell(celula);
        }

        /// <summary>
        /// The written PDF, from its start; call after the document is closed.
        /// </summary>
        public MemoryStream GetMemoryStream()
        {
            stream.Position = 0;
            return stream;
        }

        class Cabecalho : PdfPageEventHelper
        {
            readonly string titulo;

            public Cabecalho(string titulo) { this.titulo = titulo; }

            public override void OnStartPage(PdfWriter writer, Document document)
            {
                var topo = document.PageSize.Height - 20;
                ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_LEFT, new Phrase(titulo, ARIAL_10_BOLD), document.LeftMargin, topo - 10, 0);
                ColumnText.ShowTextAligned(writer.DirectContent, Element.ALIGN_RIGHT, new Phrase(Context.NomeDoAplicativo, ARIAL_8_NORMAL), document.PageSize.Width - document.RightMargin, topo - 10, 0);
            }
        }
    }
}
