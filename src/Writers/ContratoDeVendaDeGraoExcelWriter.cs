/*
 * Builds a one-sheet .xlsx report of a grain sale contract, saves it to disk and returns the saved
 * file's path. Write calls a fixed sequence of section exporters and passes one row counter
 * through them. Each exporter takes the next free row, writes its block and returns the row after
 * its last one, and Write adds one more so a blank row separates sections. Every exporter and
 * helper creates styles from the inherited workbook field, so Write must set that field first. The
 * two table sections share CriarCabecalho and CriarLinha, while the label/value blocks go through
 * WriteRow.
 */
using ExcelUtility;
using Presentation.Infra.Context;
using DataTransfer.DTO;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.IO;
using System.Linq;
using NPOI.SS.Util; // Para CellRangeAddress

namespace GarraNo.Writers
{
    public class ContratoDeVendaDeGraoExcelWriter : BasicExcelWriter
    {
        public string Write(ContratoDeVendaDeGraosDTO contrato, string nomeArquivo)
        {
            // A fresh workbook on each call keeps sheets and styles from an earlier contract out
            // of this file.
            workbook = new XSSFWorkbook();
            if (!nomeArquivo.EndsWith(".xlsx"))
            {
                nomeArquivo += ".xlsx";
            }

            var sheet = workbook.CreateSheet("Contrato");

            // Trace for a contract that has observations: header rows 0-3, Resumo 5-7, Comprador
            // 9-14, Vendedor 16-18, Condições 20-24, Observações 26-27 plus a trailing blank, so
            // the Recebimentos title lands on row 30.
            int i = 0;
            i = ExportarCabecalho(sheet, i, contrato);
            i += 1;
            i = ExportarResumo(sheet, i, contrato);
            i += 1;
            i = ExportarComprador(sheet, i, contrato);
            i += 1;
            i = ExportarVendedor(sheet, i, contrato);
            i += 1;
            i = ExportarCondicoes(sheet, i, contrato);
            i += 1;
            i = ExportarObservacoes(sheet, i, contrato);
            i += 1;
            // i is passed as both rowNum and startRowNum; the method returns rowNum unchanged when
            // there are no receipts, and otherwise the row after its last data line.
            i = ExportarRecebimentos(sheet, i, contrato.Recebimentos, i);
            i += 1;
            // This is the last section, so its end row is not needed and the method returns
            // nothing.
            ExportarEntregasRealizadas(sheet, contrato.EntregasRealizadas, i);

            string filename = new ExcelFileNameGenerator().Name();
            // The using block disposes the stream once the workbook is written, so the returned
            // file is complete and closed.
            using (FileStream file = new FileStream(filename, FileMode.Create))
                workbook.Write(file, false);

            return filename;
        }

        private int ExportarCabecalho(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            // The title always goes on row 0, whatever rowNum is, and rowNum is reset to 1
            // afterwards, so this section must run first; the merge over columns A-H matches the
            // eight-column Entregas table.
            var titleRow = sheet.CreateRow(0).CreateCell(0);
            titleRow.SetCellValue(Context.NomeDoAplicativo);
            var titleStyle = workbook.CreateCellStyle();
            var titleFont = workbook.CreateFont();
            titleFont.FontHeightInPoints = 14;
            titleFont.FontName = "Calibri";
            titleFont.IsBold = true;
            titleStyle.SetFont(titleFont);
            titleRow.CellStyle = titleStyle;
            sheet.AddMergedRegion(new CellRangeAddress(0, 0, 0, 7));

            // Product, contract code and date fill rows 1-3, so the method returns 4.
            rowNum = 1;
            var sheetStyle = workbook.CreateCellStyle();
            sheetStyle.SetFont(BoldFont);
            var row = sheet.CreateRow(rowNum++);
            WriteCellValue("Produto: " + contrato.NomeDoProduto, row, 0, sheetStyle);
            row = sheet.CreateRow(rowNum++);
            WriteCellValue("Código do Contrato: " + contrato.Numero, row, 0, sheetStyle);
            row = sheet.CreateRow(rowNum++);
            WriteCellValue($"Data do Contrato: {contrato.DataDoContrato:dd/MM/yyyy}", row, 0, sheetStyle);

            return rowNum;
        }

        private int ExportarResumo(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            var titleRow = sheet.CreateRow(rowNum++);
            var resumoStyle = workbook.CreateCellStyle();
            resumoStyle.SetFont(BoldFont);
            WriteCellValue("Resumo", titleRow, 0, resumoStyle);

            var row = sheet.CreateRow(rowNum++);
            // Quantity, price and gross total share this one row in columns A, B and C; the #,##0
            // formats use the current culture's group and decimal separators.
            WriteCellValue($"Quantidade: {contrato.VolumeNegociado:#,##0} Kg ({contrato.VolumeNegociadoSacas:#,##0.00} sacas)", row, 0);

            // PrecoAFixar contracts print fixed text in place of PrecoDeVenda.
            var preco = contrato.Tipo == Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar
                ? "PREÇO A FIXAR"
                : $"{contrato.PrecoDeVenda:#,##0.00} R$/saca";

            WriteCellValue($"Preço: " + preco, row, 1);
            WriteCellValue($"Valor Total Bruto: {contrato.ValorNegociado:#,##0.00} R$", row, 2);

            row = sheet.CreateRow(rowNum++);
            WriteCellValue($"Situação: " + contrato.Situacao, row, 0);

            return rowNum;
        }

        private int ExportarComprador(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            var titleRow = sheet.CreateRow(rowNum++);
            var compradorStyle = workbook.CreateCellStyle();
            compradorStyle.SetFont(BoldFont);
            WriteCellValue("Comprador", titleRow, 0, compradorStyle);

            // The CNPJ is shown whenever it is non-null, even if it is empty; the CPF appears only
            // when the CNPJ is null.
            WriteRow(sheet, ref rowNum, "CNPJ/CPF", contrato.CnpjDoCliente ?? contrato.CpfDoCliente);
            WriteRow(sheet, ref rowNum, "Razão Social", contrato.NomeDoCliente);
            WriteRow(sheet, ref rowNum, "Nome Fantasia", contrato.NomeFantasiaDoCliente);
            WriteRow(sheet, ref rowNum, "E-mail para NF-e", contrato.EmailNFe);
            WriteRow(sheet, ref rowNum, "Local de Entrega", contrato.LocalDeEntrega);

            return rowNum;
        }

        private int ExportarVendedor(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            var titleRow = sheet.CreateRow(rowNum++);
            var vendedorStyle = workbook.CreateCellStyle();
            vendedorStyle.SetFont(BoldFont);
            WriteCellValue("Vendedor", titleRow, 0, vendedorStyle);

            WriteRow(sheet, ref rowNum, "Razão Social", contrato.NomeDaEmpresa);
            WriteRow(sheet, ref rowNum, "Unidade de Negócio", contrato.NomeDaUnidadeDeNegocio);

            return rowNum;
        }

        private int ExportarCondicoes(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            var titleRow = sheet.CreateRow(rowNum++);
            var condicoesStyle = workbook.CreateCellStyle();
            condicoesStyle.SetFont(BoldFont);
            WriteCellValue("Condições", titleRow, 0, condicoesStyle);

            WriteRow(sheet, ref rowNum, "Peso e Classificação", contrato.Criterio);
            WriteRow(sheet, ref rowNum, "Responsável pelo frete", contrato.ResponsabilidadeDoFrete);

            // The period runs from the earliest DataInicial to the latest DataFinal over all
            // Entregas, and the two dates may come from different entries. With a null or empty
            // list the label is still written with an empty value, so this section always takes
            // the same number of rows.
            if (contrato.Entregas != null && contrato.Entregas.Any())
            {
                var inicio = contrato.Entregas.Min(e => e.DataInicial).ToString("dd/MM/yyyy");
                var fim = contrato.Entregas.Max(e => e.DataFinal).ToString("dd/MM/yyyy");
                WriteRow(sheet, ref rowNum, "Período de Entrega", $"{inicio} - {fim}");
            }
            else
            {
                WriteRow(sheet, ref rowNum, "Período de Entrega", "");
            }

            // Only the earliest parcel date is shown, even when there are several parcels.
            if (contrato.Parcelas != null && contrato.Parcelas.Any())
            {
                WriteRow(sheet, ref rowNum, "Vencimento", contrato.Parcelas.Min(p => p.Data).ToString("dd/MM/yyyy"));
            }
            else
            {
                WriteRow(sheet, ref rowNum, "Vencimento", "");
            }

            return rowNum;
        }

        private int ExportarObservacoes(ISheet sheet, int rowNum, ContratoDeVendaDeGraosDTO contrato)
        {
            // Null or empty observations write nothing and return rowNum unchanged. Otherwise the
            // title row, the text row and one extra blank row are used, and with Write's spacer
            // that leaves two blank rows before the next section.
            if (!string.IsNullOrEmpty(contrato.Observacoes))
            {
                var style = workbook.CreateCellStyle();
                style.SetFont(BoldFont);
                IRow titleRow2 = sheet.CreateRow(rowNum++);
                WriteCellValue("Observações", titleRow2, 0, style);

                IRow row = sheet.CreateRow(rowNum++);
                WriteCellValue(contrato.Observacoes, row, 0, null);
                rowNum++;
            }

            return rowNum;
        }

        private int ExportarRecebimentos(ISheet sheet, int rowNum, System.Collections.Generic.List<ContratoDeVendaDeGraosDTO.Recebimento> recebimentos, int startRowNum)
        {
            var style = workbook.CreateCellStyle();
            style.SetFont(BoldFont);

            // With no receipts the whole section, title included, is left out.
            if (recebimentos == null || !recebimentos.Any())
            {
                return rowNum;
            }

            // The title takes the first row, merged over A-E to match the five table columns, and
            // the header takes the next row. CriarCabecalho only advances its local copy
            // headerRow, so startRowNum has to be incremented here for the data rows to start
            // below the header.
            int titleRow = startRowNum++;
            IRow titleRowObj = sheet.CreateRow(titleRow);
            WriteCellValue("Recebimentos", titleRowObj, 0, style);
            sheet.AddMergedRegion(new CellRangeAddress(titleRow, titleRow, 0, 4));

            // Cabeçalho
            int headerRow = startRowNum++;
            CriarCabecalho(sheet, ref headerRow, new[] { "Data", "Tipo", "Conta Corrente", "Valor (R$)", "Quantidade (Kg)" });

            // Dados
            foreach (var rec in recebimentos)
            {
                string data = rec.Data.ToString("dd/MM/yyyy");
                string tipo = rec.Origem;
                string conta = rec.NomeDaContaCorrente;
                decimal valor = rec.Valor;

                // The date is already text, so CriarLinha's DateTime branch is not used here;
                // Valor stays a decimal and becomes a numeric cell, and the quantity column is
                // written as empty text.
                CriarLinha(sheet, ref startRowNum, new object[] { data, tipo, conta, valor, "" });
            }

            return startRowNum;
        }

        private void ExportarEntregasRealizadas(ISheet sheet, System.Collections.Generic.List<ContratoDeVendaDeGraosDTO.EntregaRealizada> entregas, int startRowNum)
        {
            var style = workbook.CreateCellStyle();
            style.SetFont(BoldFont);

            if (entregas == null || !entregas.Any())
            {
                return;
            }

            int titleRow = startRowNum++;
            IRow titleRowObj = sheet.CreateRow(titleRow);
            WriteCellValue("Entregas Realizadas", titleRowObj, 0, style);
            // The merge over A-H matches the eight table columns below.
            sheet.AddMergedRegion(new CellRangeAddress(titleRow, titleRow, 0, 7));

            // Cabeçalho
            int headerRow = startRowNum++;
            CriarCabecalho(sheet, ref headerRow, new[] { "Data", "Doc", "Fatura", "Valor NF (R$)", "Valor Confirmado (R$)", "Qtde NF (Kg)", "Qtde Confirmada (Kg)", "Diferença (Kg)" });

            // Dados
            foreach (var entrega in entregas)
            {
                string data = entrega.Data.ToString("dd/MM/yyyy");
                string doc = entrega.NumeroDoDocumento;
                // A null IdFatura becomes an empty text cell.
                string fatura = entrega.IdFatura?.ToString() ?? "";
                decimal valorNota = entrega.ValorNota;
                decimal valorConfirmado = entrega.ValorConfirmado;
                int qtdNota = entrega.QuantidadeNota;
                int qtdConfirmada = entrega.QuantidadeConfirmada;
                // A positive difference means less was confirmed than invoiced, for example 30000
                // on the NF and 29850 confirmed gives 150; a negative value means more was
                // confirmed.
                int diferenca = entrega.QuantidadeNota - entrega.QuantidadeConfirmada;

                CriarLinha(sheet, ref startRowNum, new object[] { data, doc, fatura, valorNota, valorConfirmado, qtdNota, qtdConfirmada, diferenca });
            }
        }

        // Métodos auxiliares (evitam repetição de código)
        private void WriteRow(ISheet sheet, ref int rowNum, string label, string value)
        {
            // The bold "label:" goes in column A and the value in column B of a new row, and the
            // caller's counter moves down one through ref. Each call adds another cell style to
            // the workbook.
            var row = sheet.CreateRow(rowNum++);
            var style = workbook.CreateCellStyle();
            style.SetFont(BoldFont);
            WriteCellValue(label + ":", row, 0, style);
            WriteCellValue(value, row, 1);
        }

        private void CriarCabecalho(ISheet sheet, ref int rowNum, string[] titulos)
        {
            // One bold header cell per title, left to right from column A, on row rowNum; rowNum
            // then moves down one.
            var headerRow = sheet.CreateRow(rowNum);
            var headerStyle = workbook.CreateCellStyle();
            headerStyle.SetFont(BoldFont);

            for (int i = 0; i < titulos.Length; i++)
            {
                var cell = headerRow.CreateCell(i);
                cell.SetCellValue(titulos[i]);
                cell.CellStyle = headerStyle;
            }
            rowNum++;
        }

        /// <summary>
        /// The runtime type of each value decides the cell kind. Decimal, double and int values
        /// become numeric double cells, so they can be summed in the sheet. A DateTime becomes
        /// dd/MM/yyyy text, and anything else goes through ToString, with null passed on as a null
        /// string.
        /// </summary>
        private void CriarLinha(ISheet sheet, ref int rowNum, object[] valores)
        {
            var row = sheet.CreateRow(rowNum++);
            for (int i = 0; i < valores.Length; i++)
            {
                var cell = row.CreateCell(i);
                var valor = valores[i];

                if (valor is DateTime)
                {
                    cell.SetCellValue(((DateTime)valor).ToString("dd/MM/yyyy"));
                }
                else if (valor is decimal)
                {
                    // Decimals are converted to double because the numeric cell value is a double.
                    cell.SetCellValue(System.Convert.ToDouble(valor));
                }
                else if (valor is double dValor)
                {
                    cell.SetCellValue(dValor);
                }
                else if (valor is int iValor)
                {
                    // The int is widened to double, so the cell is numeric like the decimal and
                    // double cases.
                    cell.SetCellValue((double)iValor);
                }
                else
                {
                    cell.SetCellValue(valor?.ToString());
                }
            }
        }
    }
}
