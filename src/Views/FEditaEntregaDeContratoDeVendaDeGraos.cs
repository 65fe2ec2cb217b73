/*
 * Shows the delivery's dates and kilograms as text in three boxes. Salvar parses them into a new
 * Entrega and checks it with Valida. Only if that passes does it copy the values into the delivery
 * passed in and call Fecha(true). Any exception is shown and the dialog stays open.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DataTransfer.DTO;
using GRBase.components;
using GRBase.generico;
using Infra.TypeExtension;

namespace GarraNo.Views
{
    /// <summary>
    /// Edits a delivery period of a grain sale contract: first and last day and kilograms. It
    /// writes into the delivery given only when the entry is valid and the user confirms.
    /// </summary>
    public class FEditaEntregaDeContratoDeVendaDeGraos : GenericFormModal
    {
        /// <summary>
        /// The caller's object is written only by the copy after validation.
        /// </summary>
        readonly ContratoDeVendaDeGraosDTO.Entrega entrega;
        readonly DateTextBox tbDataInicial = new DateTextBox { Width = 100, Height = 21 };
        readonly DateTextBox tbDataFinal = new DateTextBox { Width = 100, Height = 21 };
        readonly NumericTextBox tbQuantidade = new NumericTextBox { Width = 120, AllowGroupSeparator = true };

        public FEditaEntregaDeContratoDeVendaDeGraos(ContratoDeVendaDeGraosDTO contrato, ContratoDeVendaDeGraosDTO.Entrega entrega)
        {
            this.entrega = entrega;
            Text = "044 - Entrega do contrato " + contrato.Numero;
            Font = new Font("Tahoma", 8.25F);
            ClientSize = new Size(300, 130);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            var painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { new Label { Text = "Data inicial: *", AutoSize = true }, tbDataInicial,
                new Label { Text = "Data final: *", AutoSize = true }, tbDataFinal,
                new Label { Text = "Quantidade (kg): *", AutoSize = true }, tbQuantidade });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btSalvar.Click += btSalvar_Click;
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
            // Values are shown in the same formats they are parsed back from on Salvar: dd/MM/yyyy
            // and kilograms with group separators.
            tbDataInicial.TextBox.Text = entrega.DataInicial.ToString("dd/MM/yyyy");
            tbDataFinal.TextBox.Text = entrega.DataFinal.ToString("dd/MM/yyyy");
            tbQuantidade.Text = entrega.Quantidade.ToString("#,##0");
        }

        void btSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                // Building a separate object leaves the caller's delivery untouched if parsing or
                // validation throws.
                var editada = new ContratoDeVendaDeGraosDTO.Entrega
                {
                    DataInicial = tbDataInicial.TextBox.Text.FormatAndParse(),
                    DataFinal = tbDataFinal.TextBox.Text.FormatAndParse(),
                    Quantidade = int.TryParse(tbQuantidade.Text, System.Globalization.NumberStyles.AllowThousands, null, out var quantidade) ? quantidade : 0
                };
                Valida(editada);
                // Reached only when Valida did not throw.
                ContratoDeVendaDeGraosDTO.Entrega.Copia(editada, entrega);
                Fecha(true);
            }
            catch (Exception ex)
            {
                showMessage(ex);
            }
        }

        /// <summary>
        /// Both days given, the last not before the first, and some kilograms; every fault is told
        /// at once.
        /// </summary>
        public static void Valida(ContratoDeVendaDeGraosDTO.Entrega entrega)
        {
            // Every failed check adds a line, so all faults come back in one message.
            var erros = new StringBuilder();
            // DateTime.MinValue stands for a day not given.
            if (entrega.DataInicial == DateTime.MinValue) erros.AppendLine("Data inicial não informada!");
            // The order check runs only when the last day is given. A missing first day alone
            // yields just its own message, since no date is earlier than MinValue. For example,
            // first 10/03 and last 05/03 give the order error.
            if (entrega.DataFinal == DateTime.MinValue) erros.AppendLine("Data final não informada!");
            else if (entrega.DataFinal < entrega.DataInicial) erros.AppendLine("Data final anterior à data inicial!");
            // Zero and negative kilograms both count as not given.
            if (entrega.Quantidade <= 0) erros.AppendLine("Quantidade não informada!");
            // For example, a blank first day with 0 kg throws one exception with two lines.
            if (erros.Length > 0) throw new Exception(erros.ToString());
        }
    }
}
