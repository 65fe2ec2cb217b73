/*
 * Chooses a stock item from a list filtered by a group combo. The combo holds a placeholder group
 * followed by the groups sorted by name. Each change of selection rebuilds the list from the full
 * item list kept by the form. Callers read ItemSelecionado after OK.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;

namespace GRBase.selecao
{
    /// <summary>
    /// Picks a stock item, the list narrowed by the group chosen above it. Double-click or OK
    /// chooses it.
    /// </summary>
    public class FSelecionaItemDeEstoque : Form
    {
        readonly ComboBox grupo = new ComboBox { Dock = DockStyle.Top, DropDownStyle = ComboBoxStyle.DropDownList, DisplayMember = "Nome" };
        readonly ListBox lista = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Nome" };
        readonly List<ItemDeEstoqueDTO> itens;

        public ItemDeEstoqueDTO ItemSelecionado => lista.SelectedItem as ItemDeEstoqueDTO;

        public FSelecionaItemDeEstoque(List<GrupoDeEstoqueDTO> grupos, List<ItemDeEstoqueDTO> itens)
        {
            this.itens = itens;
            Text = "Seleção de produto";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(460, 400);
            // The first option, with no group, shows every item.
            grupo.Items.Add(new GrupoDeEstoqueDTO { Nome = "(Todos os grupos)" });
            grupo.Items.AddRange(grupos.OrderBy(g => g.Nome).ToArray());
            grupo.SelectedIndexChanged += (s, e) => mostra();
            lista.DoubleClick += (s, e) => { if (ItemSelecionado != null) DialogResult = DialogResult.OK; };
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lista);
            Controls.Add(grupo);
            Controls.Add(ok);
            AcceptButton = ok;
            // Set after the handler is attached, so the list is filled when the dialog opens.
            grupo.SelectedIndex = 0;
        }

        void mostra()
        {
            var idGrupo = ((GrupoDeEstoqueDTO)grupo.SelectedItem).Id;
            lista.Items.Clear();
            // A group Id of 0 matches every item; any other Id keeps only the items whose IdGrupo
            // equals it, sorted by name.
            lista.Items.AddRange(itens.Where(i => idGrupo == 0 || i.IdGrupo == idGrupo).OrderBy(i => i.Nome).ToArray());
        }
    }
}
