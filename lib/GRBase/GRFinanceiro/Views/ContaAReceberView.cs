/*
 * A WinForms modal that edits a receivable in place. The constructor lays out label/field pairs
 * and fills the fields from the receivable. Salvar checks the due date and amount, writes the five
 * fields back into the same object, sends it to the server and closes with a positive result. Any
 * validation or server error is shown, and the form stays open. In consultation mode, the base
 * form's consultation handling runs after the fields are filled.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Domain.entity;
using Facilities.classes;
using GRBase.components;
using GRBase.generico;
using Infra.TypeExtension;
using WebserviceClients.Services;

namespace GRFinanceiro.Views
{
    /// <summary>
    /// The finance module's editor of a receivable: due date, type, document, instalment and
    /// principal. It saves through the server and writes the values into the receivable given.
    /// </summary>
    public class ContaAReceberView : GenericFormModal
    {
        readonly ContaAReceber contaAReceber;
        readonly DateTextBox tbVencimento = new DateTextBox { Width = 100, Height = 21 };
        readonly TextBox tbTipo = new TextBox { Width = 160 };
        readonly TextBox tbDocumento = new TextBox { Width = 160 };
        readonly TextBox tbParcela = new TextBox { Width = 80 };
        /// <summary>
        /// Two decimals and a group separator, matching the "#,##0.00" text the constructor writes
        /// into it.
        /// </summary>
        readonly NumericTextBox tbValor = new NumericTextBox { Width = 120, AllowedDecimalPlaces = 2, AllowGroupSeparator = true };

        public ContaAReceberView(ContaAReceber contaAReceber, bool isModoConsulta)
        {
            this.contaAReceber = contaAReceber;
            Text = "Conta a receber " + contaAReceber.Id;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(320, 190);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            // With two columns, the panel places the controls in pairs, so each label lands to the
            // left of its field and the order here sets the rows.
            painel.Controls.AddRange(new Control[] { new Label { Text = "Vencimento: *", AutoSize = true }, tbVencimento,
                new Label { Text = "Tipo:", AutoSize = true }, tbTipo, new Label { Text = "Documento:", AutoSize = true }, tbDocumento,
                new Label { Text = "Parcela:", AutoSize = true }, tbParcela, new Label { Text = "Valor (R$): *", AutoSize = true }, tbValor });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btSalvar.Click += btSalvar_Click;
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
            // A fixed day/month/year text, which FormatAndParse reads back on save.
            tbVencimento.TextBox.Text = contaAReceber.DataVencimento.ToString("dd/MM/yyyy");
            tbTipo.Text = contaAReceber.Tipo;
            tbDocumento.Text = contaAReceber.NumeroDocumento;
            tbParcela.Text = contaAReceber.NumeroParcela;
            // Formatted with the current culture. Under pt-BR, for example, 1234.5 shows as
            // 1.234,50.
            tbValor.Text = contaAReceber.ValorPrincipal.ToString("#,##0.00");
            if (isModoConsulta)
                AplicaModoConsulta();
        }

        void btSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                var vencimento = tbVencimento.TextBox.Text.FormatAndParse();
                // A failed parse leaves valor at 0, which the check below reports as missing.
                // Under pt-BR, "1.234,50" parses to 1234.50.
                decimal.TryParse(tbValor.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out var valor);
                var erros = new StringBuilder();
                // DateTime.MinValue is the value treated as no date given.
                if (vencimento == DateTime.MinValue) erros.AppendLine("Vencimento não informado!");
                if (valor <= 0) erros.AppendLine("Valor não informado!");
                // Both messages are gathered first so they appear together in one box. The
                // exception goes to the catch below.
                if (erros.Length > 0) throw new Exception(erros.ToString());
                // The receivable is changed before the server call, so the caller's object holds
                // the edited values even if the save then fails.
                contaAReceber.DataVencimento = vencimento;
                contaAReceber.Tipo = tbTipo.Text;
                contaAReceber.NumeroDocumento = tbDocumento.Text;
                contaAReceber.NumeroParcela = tbParcela.Text;
                contaAReceber.ValorPrincipal = valor;
                showWaitCursor();
                Financeiro2.SalvaContaAReceber(Login.SessionId, contaAReceber);
                // Reached only if the save returned without throwing.
                Fecha(true);
            }
            catch (Exception ex)
            {
                // Validation messages and server errors both end here, and the form stays open for
                // correction.
                showMessage(ex);
            }
        }
    }
}
