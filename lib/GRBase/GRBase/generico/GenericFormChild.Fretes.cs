/*
 * Displays an accounting entry in a modal window: a grid of its lines with fixed columns, and a
 * footer with date, history and the summed debits and credits. It also re-applies the last sort of
 * a grid, sharing the ordens map with the other SortGrid overload.
 */
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        /// <summary>
        /// Shows the entry's lines (account, debit, credit) and their totals.
        /// </summary>
        public void ApresentaLancamentoContabil(LancamentoContabilDTO lancamento)
        {
            using (var dialogo = new Form { Text = $"Lançamento contábil {lancamento.Id} - {lancamento.NumeroDocumento}", StartPosition = FormStartPosition.CenterParent, Width = 640, Height = 320 })
            {
                // AutoGenerateColumns is off, so only the four columns added below appear, each
                // bound by property name to the items of Partidas.
                var grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AutoGenerateColumns = false, DataSource = lancamento.Partidas, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NomeDaContaContabil", HeaderText = "Conta" });
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NomeDoClienteFornecedor", HeaderText = "Cliente/fornecedor" });
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValorDebito", HeaderText = "Débito", DefaultCellStyle = { Format = "#,##0.00" } });
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "ValorCredito", HeaderText = "Crédito", DefaultCellStyle = { Format = "#,##0.00" } });
                dialogo.Controls.Add(grid);
                dialogo.Controls.Add(new Label
                {
                    Dock = DockStyle.Bottom,
                    Text = $"{lancamento.DataReferencia:dd/MM/yyyy}  {lancamento.Historico}   Débitos: {lancamento.Partidas.Sum(p => p.ValorDebito):#,##0.00}   Créditos: {lancamento.Partidas.Sum(p => p.ValorCredito):#,##0.00}"
                });
                dialogo.ShowDialog(this);
            }
        }

        /// <summary>
        /// Sorts the grid again by the column last chosen, in the same direction (after a reload or
        /// a filter); nothing when no column was chosen yet.
        /// </summary>
        public void SortGrid<T>(DataGridView grid, int linhasFixas)
        {
            if (!ordens.TryGetValue(grid, out var ordem))
                return;
            // Inverting the stored direction cancels the toggle in the other overload: stored
            // (Nome, true) becomes (Nome, false), and that overload then computes crescente =
            // !(true && false) = true, the same direction as before.
            ordens[grid] = (ordem.propriedade, !ordem.crescente);
            SortGrid<T>(grid, ordem.propriedade, linhasFixas);
        }
    }
}
