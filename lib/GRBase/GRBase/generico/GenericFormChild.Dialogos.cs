/*
 * Multi-choice and small input dialogs for screens. SelecionaMultiplosItens copies the items into
 * a SelectableList, pre-ticks the given ids and shows FSelecionaOpcoes, which writes the ticks
 * into those options on OK; the company and client pickers build their lists and go through it. A
 * nullable date is typed in a bare text box. A record's transaction history is fetched over REST
 * and shown in a read-only grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.selectable;
using GRBase.selecao;
using Infra.TypeExtension;
using WebserviceClients.Rest;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        public List<int> SelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados, bool ordena)
        {
            var opcoes = new SelectableList();
            opcoes.AddRange(ordena ? itens.OrderBy(i => i.Caption) : itens.AsEnumerable());
            // A null idsSelecionados leaves every option unticked.
            opcoes.ForEach(o => o.IsSelected = idsSelecionados?.Contains(o.Id) ?? false);
            // Cancel answers null, while OK with nothing ticked answers an empty list, so callers
            // can tell the two apart.
            using (var dialogo = new FSelecionaOpcoes(opcoes) { Text = titulo })
                return dialogo.ShowDialog(this) == DialogResult.OK ? opcoes.Where(o => o.IsSelected).Select(o => o.Id).ToList() : null;
        }

        public List<EmpresaDTO> SelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados)
        {
            var itens = new ExtendedSelectableList();
            itens.AddRange(empresas.Select(e => new SelectableItem { Id = e.Id, Caption = e.Nome, Objeto = e }));
            var ids = SelecionaMultiplosItens("Selecione as empresas", itens, idsSelecionados, true);
            // Maps the ids back to the original DTOs, keeping the order of empresas rather than
            // the sorted order of the dialog; a cancel stays null.
            return ids == null ? null : empresas.Where(e => ids.Contains(e.Id)).ToList();
        }

        public List<int> SelecionaClientesFornecedores(List<ClienteFornecedorDTO> clientes, List<int> idsSelecionados)
        {
            var itens = new ExtendedSelectableList();
            itens.AddRange(clientes.Select(c => new SelectableItem { Id = c.Id, Caption = c.Nome, Objeto = c }));
            return SelecionaMultiplosItens("Selecione os clientes", itens, idsSelecionados, true);
        }

        public DateTime? EditaDataAnulavel(string titulo, DateTime? data)
        {
            using (var dialogo = new Form { Text = titulo, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(260, 70), FormBorderStyle = FormBorderStyle.FixedDialog, MaximizeBox = false, MinimizeBox = false })
            {
                var texto = new TextBox { Text = data?.ToString("dd/MM/yyyy") ?? string.Empty, Dock = DockStyle.Top };
                var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                dialogo.Controls.Add(texto);
                dialogo.Controls.Add(ok);
                dialogo.AcceptButton = ok;
                // Only the OK button closes with OK, so closing the window answers null; an
                // emptied box is left to ParseNull to turn into a date or null.
                return dialogo.ShowDialog(this) == DialogResult.OK ? texto.Text.ParseNull() : null;
            }
        }

        public void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo)
        {
            // The table name and id go to the Transacoes endpoint, and the list is bound as is, so
            // the grid's columns are generated from the properties of TransacaoDTO.
            var transacoes = RestClient.Get<List<TransacaoDTO>>("AdministracaoAPI/Transacoes", tabela, id);
            using (var dialogo = new Form { Text = "Histórico - " + titulo, StartPosition = FormStartPosition.CenterParent, Width = 560, Height = 320 })
            {
                dialogo.Controls.Add(new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, DataSource = transacoes, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill });
                dialogo.ShowDialog(this);
            }
        }
    }
}
