/*
 * A WinForms form that shows an authorisation's header and edits its installments in a grid. The
 * grid is bound to a BindingList wrapped around the DTO's own Parcelas list, so rows added or
 * edited in the grid change the DTO directly. OK checks that the installments add up exactly to
 * the authorised value and records their count. It then saves through the finance service and
 * stores the returned Id before closing with OK. Errors are shown, and the form stays open.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using WebserviceClients.Services;

namespace GRPecuaria.Views
{
    /// <summary>
    /// Shows an authorisation to pay a supplier for services, lets its installments' due dates and
    /// values be changed, and on OK saves it (the finance module creates its accounts payable) and
    /// writes the new id into the DTO.
    /// </summary>
    public class AutorizacaoDePagamentoDeServicosView : Form
    {
        readonly AutorizacaoDePagamentoDeServicosDTO autorizacao;
        readonly BindingList<AutorizacaoDePagamentoDeServicosDTO.Parcela> parcelas;

        public AutorizacaoDePagamentoDeServicosView(AutorizacaoDePagamentoDeServicosDTO autorizacao)
        {
            this.autorizacao = autorizacao;
            // BindingList wraps the given list rather than copying it, so grid edits land in
            // autorizacao.Parcelas.
            parcelas = new BindingList<AutorizacaoDePagamentoDeServicosDTO.Parcela>(autorizacao.Parcelas);
            Text = "Autorização de pagamento de serviços";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 320);
            var dados = new Label
            {
                Dock = DockStyle.Top,
                Height = 80,
                Text = $"Empresa: {autorizacao.NomeDaEmpresa}\nFornecedor: {autorizacao.NomeDoFornecedor}\nServiço: {autorizacao.TipoDeServico}\n" +
                       $"Valor autorizado: {autorizacao.ValorAutorizado:#,##0.00}\nForma de cobrança: {autorizacao.FormaDeCobranca}"
            };
            // Columns are declared by hand, so only number, due date and value are shown.
            var grid = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, DataSource = parcelas, AllowUserToAddRows = true };
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "NumeroParcela", HeaderText = "Parcela", ReadOnly = true });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "DataVencimento", HeaderText = "Vencimento", DefaultCellStyle = { Format = "dd/MM/yyyy" } });
            grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = "Valor", HeaderText = "Valor", DefaultCellStyle = { Format = "#,##0.00" } });
            // A new row is numbered after the current count and defaults to today's due date. With
            // three installments, for example, the new one is 4. Deleting a row does not renumber
            // the others.
            parcelas.AddingNew += (s, e) => e.NewObject = new AutorizacaoDePagamentoDeServicosDTO.Parcela { NumeroParcela = parcelas.Count + 1, DataVencimento = DateTime.Today };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom };
            ok.Click += (s, e) => Salva();
            // Docking follows the reverse of the order added: ok docks at the bottom, dados at the
            // top, and the grid fills what is left.
            Controls.Add(grid);
            Controls.Add(dados);
            Controls.Add(ok);
        }

        /// <summary>
        /// The installments must add up to the value authorised.
        /// </summary>
        void Salva()
        {
            try
            {
                // Uses exact decimal equality. For example, 1000.00 authorised as three
                // installments of 333.33 sums to 999.99 and is refused. An empty list is refused
                // too.
                if (parcelas.Count == 0 || parcelas.Sum(p => p.Valor) != autorizacao.ValorAutorizado)
                    throw new Exception("A soma das parcelas difere do valor autorizado!");
                autorizacao.NumeroDeParcelas = parcelas.Count;
                // Only the Id is taken from the saved result.
                autorizacao.Id = Financeiro.SalvaAutorizacaoDePagamentoDeServicos(Login.SessionId, autorizacao).Id;
                // Setting DialogResult closes the form when it was opened modally.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Both the sum check and any service error show here, and the form stays open.
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
