/*
 * A WinForms modal over a FaturaDTO. A header lists its notes and their total, a discount box and
 * a label show the net value, and a grid edits a list of its installments. Leaving the discount
 * box parses the text into ValorDesconto and refreshes the net value. OK runs Salva, which writes
 * back the non-zero installments and requires their total to equal ValorLiquido. It then saves
 * through Vendas.SalvaFatura and stores the returned id before Fecha(true). Consultation mode
 * applies the base read-only mode and also locks the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using WebserviceClients.Services;

namespace GRBase.faturamento.Views
{
    /// <summary>
    /// The invoice editor of the billing module, in its plainest form: the invoice's notes and
    /// value, its discount and its installments (due date and value). OK saves the invoice when
    /// the installments add up to its net value; in consultation mode only Cancel closes it.
    /// </summary>
    public class FaturaView : GenericFormModal
    {
        readonly FaturaDTO fatura;
        readonly BindingList<FaturaDTO.Duplicata> duplicatas;
        readonly TextBox tbDesconto = new TextBox { Width = 120 };
        readonly Label lbValor = new Label { AutoSize = true };

        public FaturaView(FaturaDTO fatura, bool isModoConsulta)
        {
            this.fatura = fatura;
            // The grid works on a new list holding the same installment objects. Edits to existing
            // rows change those objects at once, but added or removed rows reach fatura.Duplicatas
            // only when Salva replaces it. AllowNew gives the grid a row for adding installments.
            duplicatas = new BindingList<FaturaDTO.Duplicata>(fatura.Duplicatas.ToList()) { AllowNew = true };
            Text = fatura.Id == 0 ? "Nova fatura" : $"Fatura {fatura.Id}";
            ClientSize = new Size(460, 360);

            var notas = new Label
            {
                Dock = DockStyle.Top, AutoSize = true, Padding = new Padding(6),
                Text = "Notas: " + string.Join(", ", fatura.Notas.Select(n => $"{n.NumeroNotaFiscal}/{n.SerieNotaFiscal}")) +
                       $"\nValor das notas: {fatura.ValorDasNotas:N2}"
            };
            var desconto = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            tbDesconto.Text = fatura.ValorDesconto.ToString("N2");
            // A text that does not parse in the current culture, an empty box included, becomes a
            // discount of 0. The box keeps the text as typed.
            tbDesconto.Leave += (s, e) => { fatura.ValorDesconto = LeValor(tbDesconto.Text); mostraValor(); };
            desconto.Controls.AddRange(new Control[] { new Label { Text = "Desconto", AutoSize = true }, tbDesconto, lbValor });
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, DataSource = duplicatas };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DataDeVencimento", HeaderText = "Vencimento", Width = 120 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Valor", HeaderText = "Valor", Width = 120, DefaultCellStyle = { Format = "N2" } });
            grid.CellEndEdit += (s, e) => mostraValor();

            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            var cancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) => { if (Salva()) Fecha(true); };
            botoes.Controls.Add(cancelar);
            botoes.Controls.Add(ok);
            Controls.Add(grid);
            Controls.Add(desconto);
            Controls.Add(notas);
            // Docked controls are laid out in reverse order of addition. The buttons, notes and
            // discount therefore take their edges first, and the Fill grid gets the rest.
            Controls.Add(botoes);
            AcceptButton = ok;
            CancelButton = cancelar;
            mostraValor();
            if (isModoConsulta)
            {
                AplicaModoConsulta();
                grid.ReadOnly = true;
            }
        }

        /// <summary>
        /// Stores the invoice with the installments shown, which must add up to its net value;
        /// answers whether it was stored, telling the user why not.
        /// </summary>
        public bool Salva()
        {
            try
            {
                // Rows left at 0, including a blank new row, are dropped before the check.
                // Installments of 600, 0 and 400 are stored as two.
                fatura.Duplicatas = duplicatas.Where(d => d.Valor != 0).ToList();
                // The totals must match exactly. With a net value of 1.000,00, installments of
                // 600,00 and 399,99 are refused, and the message shows both totals.
                if (fatura.ValorTotalDasDuplicatas != fatura.ValorLiquido)
                    throw new Exception($"O total das duplicatas ({fatura.ValorTotalDasDuplicatas:N2}) difere do valor da fatura ({fatura.ValorLiquido:N2})!");
                showWaitCursor();
                fatura.Id = Vendas.SalvaFatura(Login.SessionId, fatura).Id;
                return true;
            }
            catch (Exception ex)
            {
                showMessage(ex);
                return false;
            }
            finally
            {
                // The cursor goes back to default whether the save succeeded or threw.
                showDefaultCursor();
            }
        }

        void mostraValor() => lbValor.Text = $"Valor da fatura: {fatura.ValorLiquido:N2}";

        static decimal LeValor(string texto)
            => decimal.TryParse(texto, NumberStyles.Number, CultureInfo.CurrentCulture, out var valor) ? valor : 0;
    }
}
