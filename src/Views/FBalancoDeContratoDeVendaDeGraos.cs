/*
 * Builds a three-tab read-only dialog. One tab holds a balance computed by Balanco from the
 * contract's deliveries and receipts, and the other two show those lists as they come. Aba wraps
 * each list in a grid whose columns are generated from its properties. FFixacoesDePreco.Formata
 * then titles and formats those columns once binding completes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Views
{
    /// <summary>
    /// The balance of a grain sale contract: what was negotiated, delivered (confirmed), invoiced
    /// and received, and what is still open; with the deliveries and receipts behind the figures.
    /// </summary>
    public class FBalancoDeContratoDeVendaDeGraos : GenericFormModal
    {
        /// <summary>
        /// One row of the balance. Quantidade is in kilograms and stays null on the rows that carry
        /// only a value.
        /// </summary>
        public class Linha
        {
            public string Descricao { get; set; }
            public int? Quantidade { get; set; }
            /// <summary>
            /// Converts kilograms to 60 kg bags, rounded to 2 places: 1000 kg gives 16.67. The
            /// decimal cast avoids integer division, which would give 16. A null quantity leaves
            /// the bags blank.
            /// </summary>
            public decimal? Sacas => Quantidade.HasValue ? decimal.Round((decimal)Quantidade.Value / 60, 2) : (decimal?)null;
            public decimal? Valor { get; set; }
        }

        public static List<Linha> Balanco(ContratoDeVendaDeGraosDTO contrato)
        {
            // Delivered figures use the confirmed quantity and value of every delivery.
            var entregue = contrato.EntregasRealizadas.Sum(e => e.QuantidadeConfirmada);
            var valorEntregue = contrato.EntregasRealizadas.Sum(e => e.ValorConfirmado);
            // Only deliveries with an invoice id count as invoiced, and their note quantity and
            // value are used, not the confirmed ones.
            var faturadas = contrato.EntregasRealizadas.Where(e => e.IdFatura != null).ToList();
            var recebido = contrato.Recebimentos.Sum(r => r.Valor);
            return new List<Linha>
            {
                new Linha { Descricao = "Negociado", Quantidade = contrato.VolumeNegociado, Valor = contrato.ValorNegociado },
                new Linha { Descricao = "Entregue", Quantidade = entregue, Valor = valorEntregue },
                new Linha { Descricao = "Faturado", Quantidade = faturadas.Sum(e => e.QuantidadeNota), Valor = faturadas.Sum(e => e.ValorNota) },
                new Linha { Descricao = "Recebido", Valor = recebido },
                new Linha { Descricao = "Saldo a entregar", Quantidade = contrato.VolumeNegociado - entregue, Valor = contrato.ValorNegociado - valorEntregue },
                new Linha { Descricao = "Saldo a receber", Valor = contrato.ValorNegociado - recebido }
            };
        }

        public FBalancoDeContratoDeVendaDeGraos(ContratoDeVendaDeGraosDTO contrato)
        {
            Text = "044 - Balanço do contrato " + contrato.Caption;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(640, 360);
            var abas = new TabControl { Dock = DockStyle.Fill };
            // The names passed to Formata must match generated columns. The description column
            // gets an empty header.
            abas.TabPages.Add(Aba("Balanço", Balanco(contrato), g =>
            {
                FFixacoesDePreco.Formata(g, nameof(Linha.Descricao), "", "");
                FFixacoesDePreco.Formata(g, nameof(Linha.Quantidade), "Quantidade (kg)", "#,##0");
                FFixacoesDePreco.Formata(g, nameof(Linha.Sacas), "Sacas", "#,##0.00");
                FFixacoesDePreco.Formata(g, nameof(Linha.Valor), "Valor (R$)", "#,##0.00");
            }));
            // Columns here are named by string, so each must equal a property of the delivery
            // items. A name that matches no column makes the Columns lookup return null and the
            // call fail.
            abas.TabPages.Add(Aba("Entregas realizadas", contrato.EntregasRealizadas, g =>
            {
                FFixacoesDePreco.Formata(g, "Data", "Data", "dd/MM/yyyy");
                FFixacoesDePreco.Formata(g, "NumeroDoDocumento", "Documento", "");
                FFixacoesDePreco.Formata(g, "IdFatura", "Fatura", "");
                FFixacoesDePreco.Formata(g, "QuantidadeNota", "Qtde. nota (kg)", "#,##0");
                FFixacoesDePreco.Formata(g, "QuantidadeConfirmada", "Qtde. confirmada (kg)", "#,##0");
                FFixacoesDePreco.Formata(g, "ValorNota", "Valor nota (R$)", "#,##0.00");
                FFixacoesDePreco.Formata(g, "ValorConfirmado", "Valor confirmado (R$)", "#,##0.00");
            }));
            abas.TabPages.Add(Aba("Recebimentos", contrato.Recebimentos, g =>
            {
                FFixacoesDePreco.Formata(g, "Data", "Data", "dd/MM/yyyy");
                FFixacoesDePreco.Formata(g, "Origem", "Origem", "");
                FFixacoesDePreco.Formata(g, "NomeDaContaCorrente", "Conta corrente", "");
                FFixacoesDePreco.Formata(g, "Valor", "Valor (R$)", "#,##0.00");
            }));
            // The DialogResult closes the modal form, and CancelButton lets Esc do the same.
            var btFechar = new Button { Text = "&Fechar", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(abas);
            Controls.Add(btFechar);
            CancelButton = btFechar;
        }

        /// <summary>
        /// Works for any list type: the grid binds it directly and fills the tab.
        /// </summary>
        static TabPage Aba<T>(string titulo, List<T> linhas, System.Action<DataGridView> formata)
        {
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window, DataSource = linhas
            };
            // Formatting waits for DataBindingComplete because the columns exist only after
            // binding generates them. Formata only sets properties, so it can run again if the
            // event repeats.
            grid.DataBindingComplete += (s, e) => formata(grid);
            var aba = new TabPage(titulo);
            aba.Controls.Add(grid);
            return aba;
        }
    }
}
