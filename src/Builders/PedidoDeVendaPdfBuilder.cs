/*
 * Renders a sales order as an A4 PDF and returns it as a memory stream. The static entry point
 * creates a fresh builder, and write runs four block writers in a fixed order: title, header, item
 * table and total. Each writer builds its own table in the shared table field and adds it to the
 * open document. The font and cell defaults are shared as well, and each is set just before the
 * cells it styles. A missing order, nested record or item prints as a dash or zero instead of
 * failing.
 */
using System;
using System.IO;
using DataTransfer.DTO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Presentation.Infra.Context;
using Color = iTextSharp.text.BaseColor;
using Font = iTextSharp.text.Font;
using Paragraph = iTextSharp.text.Paragraph;
using PdfUtility;

namespace GarraNo.Builders
{
    public class PedidoDeVendaPdfBuilder : BasicPdfWriter
    {
        /// <summary>
        /// A new instance per call keeps the document, table and font state of one order apart from
        /// any other.
        /// </summary>
        public static MemoryStream Write(PedidoDeVendaDTO pedido)
        {
            return new PedidoDeVendaPdfBuilder().write(pedido);
        }

        private MemoryStream write(PedidoDeVendaDTO pedido)
        {
            // Margins are 20 points on each side. The document has to be set up and opened before
            // any block adds a table.
            base.initDocument(PageSize.A4, 20, 20, 20, 20);
            document.Open();
            document.AddAuthor(Context.NomeDoAplicativo);

            writeTitulo();
            writeCabecalho(pedido);
            writeItens(pedido);
            writeTotal(pedido);

            // Closing the document finishes the PDF, so it has to come after the last block and
            // before the stream is taken.
            document.Close();
            return base.GetMemoryStream();
        }

        private void writeTitulo()
        {
            currentFont = ARIAL_10_BOLD;
            float[] widths = { 100f };
            // A single full-width column with no border makes the title a centred line of text
            // rather than a visible table.
            table = new PdfPTable(widths) { WidthPercentage = 100, HeaderRows = 0 };
            table.DefaultCell.BorderWidth = 0;
            table.DefaultCell.HorizontalAlignment = HORIZONTAL_ALIGN_CENTER;
            table.DefaultCell.VerticalAlignment = VERTICAL_ALIGN_CENTER;
            table.DefaultCell.BackgroundColor = Color.White;

            base.AddCell("PEDIDO DE VENDA");
            document.Add(table);
            // The blank paragraph leaves a line of space before the next block, and each block
            // ends the same way.
            document.Add(new Paragraph(" "));
        }

        private void writeCabecalho(PedidoDeVendaDTO pedido)
        {
            currentFont = ARIAL_8_BOLD;

            // Relative widths 25:75 give a label column and a value column. Cells fill left to
            // right, so each label/value pair makes one row.
            float[] widths = { 25f, 75f };
            table = new PdfPTable(widths) { WidthPercentage = 100, HeaderRows = 0 };

            table.DefaultCell.BorderWidth = 0.5f;
            table.DefaultCell.BorderColor = TABLE_HEADER_BORDER_LIGHT_GRAY;
            table.DefaultCell.BackgroundColor = TABLE_HEADER_BACKGROUND_COLOR;
            table.DefaultCell.VerticalAlignment = PdfUtility.BasicPdfWriter.VERTICAL_ALIGN_CENTER;
            table.DefaultCell.FixedHeight = 14f;

            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            base.AddCell("Empresa:");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            currentFont = ARIAL_8_NORMAL;
            base.AddCell(pedido?.InfoEmpresa?.Nome ?? "-");

            currentFont = ARIAL_8_BOLD;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            base.AddCell("Número:");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            currentFont = ARIAL_8_NORMAL;
            // A null, empty or blank order number prints as a dash.
            base.AddCell(string.IsNullOrWhiteSpace(pedido?.NumeroDoPedido) ? "-" : pedido.NumeroDoPedido);

            currentFont = ARIAL_8_BOLD;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            base.AddCell("Data de emissão:");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            currentFont = ARIAL_8_NORMAL;
            // An unset date, which is the DateTime default and equals MinValue, prints as a dash
            // instead of that year-one value.
            string data = pedido != null && pedido.DataDeEmissao > DateTime.MinValue
                ? pedido.DataDeEmissao.ToString("dd/MM/yyyy")
                : "-";
            base.AddCell(data);

            currentFont = ARIAL_8_BOLD;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            base.AddCell("Cliente:");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            currentFont = ARIAL_8_NORMAL;
            base.AddCell(pedido?.InfoCliente?.Nome ?? "-");

            document.Add(table);
            document.Add(new Paragraph(" "));
        }

        private void writeItens(PedidoDeVendaDTO pedido)
        {
            // The five relative widths sum to 100, so the product name gets half the row and the
            // other four columns about an eighth each.
            float[] widths = { 50f, 12f, 12f, 13f, 13f };
            // HeaderRows = 1 marks the first five cells as the header row, which iTextSharp
            // repeats at the top of each page when the items run past a page break.
            table = new PdfPTable(widths) { WidthPercentage = 100, HeaderRows = 1 };

            table.DefaultCell.BorderWidth = 0.5f;
            table.DefaultCell.BorderColor = TABLE_HEADER_BORDER_LIGHT_GRAY;
            table.DefaultCell.BackgroundColor = TABLE_HEADER_BACKGROUND_COLOR;
            table.DefaultCell.VerticalAlignment = PdfUtility.BasicPdfWriter.VERTICAL_ALIGN_CENTER;
            table.DefaultCell.FixedHeight = 14f;

            currentFont = ARIAL_7_BOLD;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            base.AddCell("Produto");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
            base.AddCell("Unidade");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
            base.AddCell("Qtde");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
            base.AddCell("Preço");
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            base.AddCell("Valor");

            currentFont = ARIAL_7_NORMAL;
            if (pedido?.Itens != null)
            {
                foreach (var item in pedido.Itens)
                {
                    string produto = item?.InfoItemDeEstoque?.Nome ?? "-";
                    string unidade = item?.InfoItemDeEstoque?.InfoUnidadeDeMedida?.Abreviatura ?? "-";
                    // Numbers use the current culture's N2 format, so 1234.5 prints as 1,234.50
                    // under an English culture or 1.234,50 under a Brazilian one. A null item
                    // shows 0.00 in all three numeric columns.
                    string qtde = (item != null ? item.Quantidade : 0).ToString("N2");
                    string preco = (item != null ? item.PrecoUnitario : 0).ToString("N2");
                    string valor = (item != null ? item.Valor : 0).ToString("N2");

                    table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
                    base.AddCell(produto);
                    table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
                    base.AddCell(unidade);
                    table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
                    base.AddCell(qtde);
                    table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_CENTER;
                    base.AddCell(preco);
                    table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
                    base.AddCell(valor);
                }
            }

            document.Add(table);
            document.Add(new Paragraph(" "));
        }

        private void writeTotal(PedidoDeVendaDTO pedido)
        {
            float[] widths = { 75f, 25f };
            table = new PdfPTable(widths) { WidthPercentage = 100, HeaderRows = 0 };

            table.DefaultCell.BorderWidth = 0.5f;
            table.DefaultCell.BorderColor = TABLE_HEADER_BORDER_LIGHT_GRAY;
            table.DefaultCell.BackgroundColor = Color.White;
            table.DefaultCell.FixedHeight = 16f;
            table.DefaultCell.VerticalAlignment = PdfUtility.BasicPdfWriter.VERTICAL_ALIGN_CENTER;

            currentFont = ARIAL_8_NORMAL;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_LEFT;
            // The blank left cell fills the wide column, so the total sits alone and right-aligned
            // in the 25% column at the end of the row.
            base.AddCell(" ");

            currentFont = ARIAL_8_BOLD;
            table.DefaultCell.HorizontalAlignment = PdfUtility.BasicPdfWriter.HORIZONTAL_ALIGN_RIGHT;
            // The total sums each item's Valor rather than recomputing quantity times price, so it
            // agrees with the printed Valor column, and null items add zero. For example, items
            // valued 10.00 and 2.50 give Total: 12.50, and an empty or null list gives Total:
            // 0.00.
            decimal total = 0;
            if (pedido?.Itens != null)
            {
                foreach (var item in pedido.Itens)
                {
                    total += item?.Valor ?? 0;
                }
            }
            base.AddCell("Total: " + total.ToString("N2"));

            document.Add(table);
            document.Add(new Paragraph(" "));
        }
    }
}
