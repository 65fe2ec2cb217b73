using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DataTransfer.DTO;
using Infra.TypeExtension;
using WebserviceClients.Rest;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        public DateTime? EditaDataAnulavel(string titulo, DateTime? data)
        {
            using (var dialogo = new Form { Text = titulo, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 70), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false })
            {
                var texto = new TextBox { Text = data?.ToString("dd/MM/yyyy") ?? string.Empty, Dock = DockStyle.Top };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialogo.Controls.Add(texto);
                dialogo.Controls.Add(ok);
                dialogo.AcceptButton = ok;
                return dialogo.ShowDialog(this) == DialogResult.OK ? texto.Text.ParseNull() : null;
            }
        }

        public void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo)
        {
            var transacoes = RestClient.Get<List<TransacaoDTO>>("AdministracaoAPI/Transacoes", tabela, id);
            using (var dialogo = new Form { Text = "Histórico - " + titulo, StartPosition = FormStartPosition.CenterParent, Width = 560, Height = 320 })
            {
                dialogo.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = transacoes, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill });
                dialogo.ShowDialog(this);
            }
        }
    }
}
