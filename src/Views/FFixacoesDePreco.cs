using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.generico;

namespace GarraNo.Views
{
    /// <summary>
    /// The price fixings of a contract with price to fix. Such a contract gets its price in parts:
    /// each instalment given a value fixes the price of its kilograms. The dialog lists them with
    /// the price per 60 kg bag, and tells how much of the negotiated volume is fixed and how much
    /// is still to fix.
    /// </summary>
    public class FFixacoesDePreco : GenericFormModal
    {
        public class Fixacao
        {
            public DateTime? Data { get; set; }
            public int Quantidade { get; set; }
            public decimal Sacas => decimal.Round((decimal)Quantidade / 60, 2);
            public decimal Valor { get; set; }
            public decimal Preco => Sacas == 0 ? 0 : decimal.Round(Valor / Sacas, 2);
        }

        /// <summary>
        /// The fixings in date order, then a totals row (no date) whose price is the average.
        /// </summary>
        public static List<Fixacao> Fixacoes(ContratoDeVendaDeGraosDTO contrato)
        {
            var fixacoes = contrato.Parcelas.Where(p => !p.IsSummary && p.ValorEstimado > 0).OrderBy(p => p.Data)
                .Select(p => new Fixacao { Data = p.Data, Quantidade = p.Quantidade, Valor = p.ValorEstimado }).ToList();
            fixacoes.Add(new Fixacao { Quantidade = fixacoes.Sum(f => f.Quantidade), Valor = fixacoes.Sum(f => f.Valor) });
            return fixacoes;
        }

        public FFixacoesDePreco(ContratoDeVendaDeGraosDTO contrato)
        {
            Text = "044 - Fixações de preço do contrato " + contrato.Caption;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(560, 320);
            var fixacoes = Fixacoes(contrato);
            var fixado = fixacoes.Last().Quantidade;
            var grid = new DataGridView
            {
                Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
                BackgroundColor = SystemColors.Window, DataSource = fixacoes
            };
            grid.DataBindingComplete += (s, e) =>
            {
                Formata(grid, nameof(Fixacao.Data), "Data", "dd/MM/yyyy");
                Formata(grid, nameof(Fixacao.Quantidade), "Quantidade (kg)", "#,##0");
                Formata(grid, nameof(Fixacao.Sacas), "Sacas", "#,##0.00");
                Formata(grid, nameof(Fixacao.Valor), "Valor (R$)", "#,##0.00");
                Formata(grid, nameof(Fixacao.Preco), "Preço (R$/sc)", "#,##0.00");
                grid.Rows[grid.Rows.Count - 1].DefaultCellStyle.Font = new Font(Font, FontStyle.Bold);
            };
            var resumo = new Label
            {
                Dock = DockStyle.Bottom, Height = 40, Padding = new Padding(6),
                Text = $"Negociado: {contrato.VolumeNegociado:#,##0} kg    Fixado: {fixado:#,##0} kg    A fixar: {contrato.VolumeNegociado - fixado:#,##0} kg"
            };
            var btFechar = new Button { Text = "&Fechar", Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(grid);
            Controls.Add(resumo);
            Controls.Add(btFechar);
            CancelButton = btFechar;
        }

        internal static void Formata(DataGridView grid, string coluna, string titulo, string formato)
        {
            grid.Columns[coluna].HeaderText = titulo;
            grid.Columns[coluna].DefaultCellStyle.Format = formato;
            grid.Columns[coluna].DefaultCellStyle.Alignment = formato.StartsWith("#") ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleCenter;
        }
    }
}
