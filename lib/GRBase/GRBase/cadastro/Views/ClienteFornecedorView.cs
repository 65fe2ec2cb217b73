/*
 * A WinForms modal that edits the name, trade name and CNPJ or CPF of a ClienteFornecedorDTO owned
 * by the caller. The constructor fills the boxes from the DTO and, in consultation mode, applies
 * the base form's read-only mode. Saving checks the name and the document, then writes the trimmed
 * values into the same DTO. It stores the DTO with Administracao.SalvaClienteFornecedor under the
 * login session, puts the returned id into it and calls Fecha(true). Any exception on the way is
 * shown and keeps the form open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using Infra.Service;
using Infra.TypeExtension;
using WebserviceClients.Services;

namespace GRBase.cadastro.Views
{
    /// <summary>
    /// The client/supplier register's editor of the ERP's base module, in its plainest form:
    /// name, trade name and CNPJ/CPF. It saves through the server and writes the id into the
    /// client given.
    /// </summary>
    public class ClienteFornecedorView : GenericFormModal
    {
        readonly ClienteFornecedorDTO cliente;
        readonly TextBox tbNome = new TextBox { Width = 300 };
        readonly TextBox tbNomeFantasia = new TextBox { Width = 300 };
        readonly TextBox tbCnpjCpf = new TextBox { Width = 160 };

        public ClienteFornecedorView(ClienteFornecedorDTO cliente, bool isModoConsulta)
        {
            this.cliente = cliente;
            Text = "Cliente/fornecedor " + cliente.Id;
            ClientSize = new Size(440, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            var painel = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            painel.Controls.AddRange(new Control[] { new Label { Text = "Nome: *", AutoSize = true }, tbNome,
                new Label { Text = "Nome fantasia:", AutoSize = true }, tbNomeFantasia, new Label { Text = "CNPJ/CPF: *", AutoSize = true }, tbCnpjCpf });
            var btSalvar = new Button { Text = "&Salvar", Width = 90 };
            var btCancelar = new Button { Text = "&Cancelar", Width = 90, DialogResult = DialogResult.Cancel };
            btSalvar.Click += btSalvar_Click;
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar });
            Controls.Add(painel);
            Controls.Add(botoes);
            AcceptButton = btSalvar;
            CancelButton = btCancelar;
            tbNome.Text = cliente.Nome;
            tbNomeFantasia.Text = cliente.NomeFantasia;
            // A client read from an NF-e file brings its document as Cnpj or Cpf.
            tbCnpjCpf.Text = (cliente.CnpjCpf ?? (cliente.Juridica ? cliente.Cnpj : cliente.Cpf)).FormataCnpjCpf();
            if (isModoConsulta)
                AplicaModoConsulta();
        }

        void btSalvar_Click(object sender, EventArgs e)
        {
            try
            {
                // The typed document goes through DesformataCnpjCpf once. The check and the
                // assignment below both use that same value.
                var documento = tbCnpjCpf.Text.DesformataCnpjCpf();
                if (string.IsNullOrWhiteSpace(tbNome.Text)) throw new Exception("Nome não informado!");
                // Juridica chooses the rule: a legal entity needs a valid CNPJ, anyone else a
                // valid CPF. This form has no control to change Juridica.
                if (!(cliente.Juridica ? ValidadorDeCnpj.Valida(documento) : ValidadorDeCpf.Valida(documento))) throw new Exception("CNPJ/CPF inválido!");
                cliente.Nome = tbNome.Text.Trim();
                // A blank trade name falls back to the trimmed name, so both fields end up holding
                // the same text.
                cliente.NomeFantasia = string.IsNullOrWhiteSpace(tbNomeFantasia.Text) ? cliente.Nome : tbNomeFantasia.Text.Trim();
                cliente.CnpjCpf = documento;
                showWaitCursor();
                // The texts are written into the DTO before this call, but the id only after it
                // returns. A failed save therefore leaves the new texts with the old id.
                cliente.Id = Administracao.SalvaClienteFornecedor(Login.SessionId, cliente);
                Fecha(true);
            }
            catch (Exception ex)
            {
                // The exception's message is shown, including the two validation texts thrown
                // above, and the form stays open.
                showMessage(ex);
            }
        }
    }
}
