/*
 * Renders a grain sales contract as an A4 PDF and returns it as an in-memory stream. Write creates
 * a writer instance that holds the contract, sets up the inherited document, title and page
 * header, and then calls the section methods in a fixed order, so the sections appear on the page
 * in that sequence. Every section method appends to the same inherited document. The two tabular
 * sections also reuse the inherited table and currentFont fields, and each replaces the table
 * before filling it. All printed data comes from the one DTO passed in, except the application
 * name used as author.
 */
using DataTransfer.DTO;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PdfUtility;
using Presentation.Infra.Context;
using System.IO;
using System.Linq;

namespace GarraNo.Writers
{
    /// <summary>
    /// The section methods depend on Write having set contrato and opened the document;
    /// constructing an instance directly does neither.
    /// </summary>
    public class ContratoDeVendaDeGraosPdfWriter : BasicPdfWriter
    {
        /// <summary>
        /// The contract being rendered, assigned in Write's object initializer before any section
        /// method runs.
        /// </summary>
        private ContratoDeVendaDeGraosDTO contrato;

        /// <summary>
        /// A null contract fails at the title assignment, because contrato.Caption is the first
        /// member read.
        /// </summary>
        public static MemoryStream Write(ContratoDeVendaDeGraosDTO contrato)
        {
            var processor = new ContratoDeVendaDeGraosPdfWriter
            {
                contrato = contrato
            };

            // Creates the A4 document with 20-unit margins; every later use of processor.document
            // depends on this call having run first.
            processor.initDocument(PageSize.A4, 20, 20, 20, 20);

            processor.reportTitle = "Contrato de Venda de Grãos - " + contrato.Caption;

            processor.initPageHeader();

            // iText accepts content only after Open, so every section call must stay below this
            // line.
            processor.document.Open();

            processor.document.AddAuthor(Context.NomeDoAplicativo);

            // The call order below is the order of sections on the page; Observações may be
            // skipped entirely when empty.
            processor.escreveDadosGeraisDoContrato();

            processor.escreveVolumeNegociado();

            processor.escrevePrecoNegociado();

            processor.escreveDadosDoComprador();

            processor.escreveDadosDoVendedor();

            processor.escreveCondicoes();

            processor.escreveObservacoes();

            processor.escreveRecebimentos();

            processor.escreveEntregas();

            // Close finishes writing the PDF, so the stream is fetched only afterwards.
            processor.document.Close();

            return processor.GetMemoryStream();
        }

        /// <summary>
        /// Each section follows the same pattern: a blank paragraph as a spacer, a 10-point bold
        /// heading, then 8-point lines.
        /// </summary>
        private void escreveDadosGeraisDoContrato()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Dados do Contrato", ARIAL_10_BOLD));
            document.Add(new Paragraph("Número: " + contrato.Numero, ARIAL_8_NORMAL));
            document.Add(new Paragraph($"Data: {contrato.DataDoContrato:dd/MM/yyyy}", ARIAL_8_NORMAL));
            document.Add(new Paragraph("Tipo: " + contrato.Tipo, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Safra: " + contrato.NomeDoAnoAgricola, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Produto: " + contrato.NomeDoProduto + " (" + contrato.NomeDoItemDeEstoque + ")", ARIAL_8_NORMAL));
            document.Add(new Paragraph("Situação: " + contrato.Situacao, ARIAL_8_NORMAL));
        }

        private void escreveVolumeNegociado()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Valor Negociado", ARIAL_10_BOLD));
            // Kilograms are printed without decimals and sacks with up to two, using the current
            // culture's separators; for example, 60000 kg and 1000 sacks give "60,000 Kg (1,000
            // Sacas)" in an invariant-style culture.
            document.Add(new Paragraph($"{contrato.VolumeNegociado:#,##0} Kg ({contrato.VolumeNegociadoSacas:#,##0.##} Sacas)", ARIAL_8_NORMAL));
        }

        private void escrevePrecoNegociado()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Preço Negociado", ARIAL_10_BOLD));
            document.Add(new Paragraph(contrato.TextoPreco + " por saca", ARIAL_8_NORMAL));
            // The price text is always printed, but the estimated total appears only when
            // ValorNegociado has a value.
            if (contrato.ValorNegociado.HasValue)
            {
                document.Add(new Paragraph($"Valor Total Estimado: {contrato.ValorNegociado.Value:#,##0.00}", ARIAL_8_NORMAL));
            }
        }

        private void escreveDadosDoComprador()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Comprador", ARIAL_10_BOLD));
            // The CNPJ is used when it is not null, otherwise the CPF. If both are null, the line
            // shows only the label, because concatenating null yields an empty string.
            document.Add(new Paragraph("CNPJ/CPF: " + (contrato.CnpjDoCliente ?? contrato.CpfDoCliente), ARIAL_8_NORMAL));
            // The trade name is added in parentheses only when it is non-empty.
            document.Add(new Paragraph("Razão social: " + contrato.NomeDoCliente + " " + (string.IsNullOrEmpty(contrato.NomeFantasiaDoCliente) ? "" : "(" + contrato.NomeFantasiaDoCliente + ")"), ARIAL_8_NORMAL));
            document.Add(new Paragraph("E-mail NF-e: " + contrato.EmailNFe, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Local de Entrega: " + contrato.LocalDeEntrega, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Corretor: " + contrato.NomeDoCorretor, ARIAL_8_NORMAL));
        }

        private void escreveDadosDoVendedor()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Vendedor", ARIAL_10_BOLD));
            document.Add(new Paragraph("Razão social: " + contrato.NomeDaEmpresa, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Unidade de Negócio: " + contrato.NomeDaUnidadeDeNegocio, ARIAL_8_NORMAL));
        }

        private void escreveCondicoes()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Condições", ARIAL_10_BOLD));
            document.Add(new Paragraph("Peso e Classificação: " + contrato.Criterio, ARIAL_8_NORMAL));
            document.Add(new Paragraph("Responsabilidade do Frete: " + contrato.ResponsabilidadeDoFrete, ARIAL_8_NORMAL));
            // Only the first entry of Entregas supplies the delivery period, and later entries are
            // ignored. A null or empty list prints "Não Informado" instead.
            if (contrato.Entregas != null && contrato.Entregas.Any())
            {
                document.Add(new Paragraph($"Período de Entrega: {contrato.Entregas[0].DataInicial:dd/MM/yyyy} a {contrato.Entregas[0].DataFinal:dd/MM/yyyy}", ARIAL_8_NORMAL));
            }
            else
            {
                document.Add(new Paragraph("Período de Entrega: Não Informado", ARIAL_8_NORMAL));
            }
            // As with deliveries, only the first installment's date is shown as the due date.
            if (contrato.Parcelas != null && contrato.Parcelas.Any())
            {
                document.Add(new Paragraph($"Vencimento: {contrato.Parcelas[0].Data:dd/MM/yyyy}", ARIAL_8_NORMAL));
            }
            else
            {
                document.Add(new Paragraph("Vencimento: Não Informado", ARIAL_8_NORMAL));
            }
        }

        private void escreveObservacoes()
        {
            // With no observations, the spacer and heading are omitted as well, so the section
            // leaves no trace.
            if (string.IsNullOrEmpty(contrato.Observacoes)) return;
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Observações", ARIAL_10_BOLD));
            document.Add(new Paragraph(contrato.Observacoes, ARIAL_8_NORMAL));
        }

        private void escreveRecebimentos()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Recebimentos", ARIAL_10_BOLD));

            // With no receipts, a message replaces the table and no table is added to the
            // document.
            if (contrato?.Recebimentos == null || !contrato.Recebimentos.Any())
            {
                document.Add(new Paragraph("Nenhum recebimento para este contrato", ARIAL_8_NORMAL));
                return;
            }

            // These are relative widths summing to 100, so the account column takes 65% of the
            // table width.
            System.Collections.Generic.List<float> widths =
                new System.Collections.Generic.List<float>(new float[] { 8, 15, 65, 12 });

            // HeaderRows = 1 makes iText repeat the first row at the top of every page the table
            // spans. WidthPercentage = 100 fills the width between the margins.
            table = new PdfPTable(widths.ToArray())
            {
                HeaderRows = 1,
                WidthPercentage = 100,
                DefaultCell = { VerticalAlignment = 1, HorizontalAlignment = 1 }
            };

            // The value cells below pass no font argument, so currentFont is set before any of
            // them are added.
            currentFont = ARIAL_8_NORMAL;
            document.Add(new Paragraph(" "));
            AddCell("Data", 1, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Origem", 0, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Conta Corrente", 0, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Valor (R$)", 2, ARIAL_8_BOLD, false, false, false, false);

            // Each receipt adds four cells, one per column, so each receipt fills exactly one row.
            // The date here uses a two-digit year, unlike the rest of the document.
            foreach (var recebimento in contrato.Recebimentos)
            {
                AddCell(recebimento.Data.ToString("dd/MM/yy"), 1);
                AddCell(recebimento.Origem);
                AddCell(recebimento.NomeDaContaCorrente);
                AddCell(recebimento.Valor.ToString("#,##0.00"), 2);
            }

            // The table is added to the document only after all of its rows are built.
            document.Add(table);
        }

        private void escreveEntregas()
        {
            document.Add(new Paragraph(" "));
            document.Add(new Paragraph("Entregas Realizadas", ARIAL_10_BOLD));

            if (contrato?.EntregasRealizadas == null || !contrato.EntregasRealizadas.Any())
            {
                document.Add(new Paragraph("Nenhuma entrega realizada para este contrato", ARIAL_8_NORMAL));
                return;
            }

            System.Collections.Generic.List<float> widths =
                new System.Collections.Generic.List<float>(new float[] { 10, 20, 15, 15, 20, 20 });

            table = new PdfPTable(widths.ToArray())
            {
                HeaderRows = 1,
                WidthPercentage = 100,
                DefaultCell = { VerticalAlignment = 1, HorizontalAlignment = 1 }
            };

            currentFont = ARIAL_8_NORMAL;
            document.Add(new Paragraph(" "));
            AddCell("Data", 1, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Documento", 1, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Qtde. Nota", 1, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Qtde. Conf.", 1, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Valor Nota (R$)", 2, ARIAL_8_BOLD, false, false, false, false);
            AddCell("Valor Conf. (R$)", 2, ARIAL_8_BOLD, false, false, false, false);

            // Running totals for the footer row: quantities accumulate as int and monetary values
            // as decimal.
            int somaQtd = 0;
            int somaQtdC = 0;
            decimal somaVlr = 0;
            decimal somaVlrC = 0;
            // Each delivery adds six cells, matching the six column widths. For example, two
            // deliveries with QuantidadeNota 30000 and 27500 leave somaQtd at 57500.
            foreach (var entrega in contrato.EntregasRealizadas)
            {
                AddCell(entrega.Data.ToString("dd/MM/yyyy"), 1);
                AddCell(entrega.NumeroDoDocumento, 1);
                AddCell(entrega.QuantidadeNota.ToString("#,##0"), 1);
                AddCell(entrega.QuantidadeConfirmada.ToString("#,##0"), 1);
                AddCell(entrega.ValorNota.ToString("#,##0.00"), 2);
                AddCell(entrega.ValorConfirmado.ToString("#,##0.00"), 2);
                somaQtd += entrega.QuantidadeNota;
                somaQtdC += entrega.QuantidadeConfirmada;
                somaVlr += entrega.ValorNota;
                somaVlrC += entrega.ValorConfirmado;
            }

            // The totals row also has six cells, with a blank cell under Documento, so the row is
            // complete. Continuing the example, it prints 57,500 under Qtde. Nota.
            AddCell("Total", 1, ARIAL_8_BOLD);
            AddCell("", 1, ARIAL_8_BOLD);
            AddCell(somaQtd.ToString("#,##0"), 1, ARIAL_8_BOLD);
            AddCell(somaQtdC.ToString("#,##0"), 1, ARIAL_8_BOLD);
            AddCell(somaVlr.ToString("#,##0.00"), 2, ARIAL_8_BOLD);
            AddCell(somaVlrC.ToString("#,##0.00"), 2, ARIAL_8_BOLD);

            // Added only after the totals row, so the table always ends with the totals.
            document.Add(table);
        }
    }
}
