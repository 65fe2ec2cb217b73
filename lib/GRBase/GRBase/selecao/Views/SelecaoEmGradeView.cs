/*
 * A WinForms grid picker and four typed pickers built on it. The base binds a list to a read-only,
 * full-row grid and closes with OK through the OK button, Enter or a double-click. It exposes the
 * bound objects of the selected rows, in grid order, through Selecionados. When the form is first
 * shown, it selects the row bound to the initial item, or else the first row. Each subclass passes
 * a title, its list, whether several rows may be chosen and an optional initial item, then wraps
 * Selecionados in a typed property.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace GRBase.selecao.Views
{
    /// <summary>
    /// Base of the pickers that show a list in a grid: OK (or a double-click) accepts the rows
    /// selected, one or several as the picker allows.
    /// </summary>
    public class SelecaoEmGradeView<T> : Form where T : class
    {
        readonly DataGridView grid = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        /// <summary>
        /// Sorted by row index, so the result follows the grid and not the order of clicking. For
        /// example, selecting row 3 and then row 1 gives [item of row 1, item of row 3]. Rows whose
        /// bound object is not a T are dropped.
        /// </summary>
        protected List<T> Selecionados => grid.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index).Select(r => r.DataBoundItem as T).Where(i => i != null).ToList();

        public SelecaoEmGradeView(string titulo, List<T> itens, bool isMultipla, T inicial = null)
        {
            Text = titulo;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(720, 380);
            // Single-select pickers pass false here, so at most one row can be selected.
            grid.MultiSelect = isMultipla;
            grid.DataSource = itens;
            // A double-click closes the form only if some row is selected.
            grid.CellDoubleClick += (s, e) => { if (Selecionados.Any()) DialogResult = DialogResult.OK; };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 90 };
            var cancela = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel, Width = 90 };
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            botoes.Controls.AddRange(new Control[] { cancela, ok });
            Controls.Add(grid);
            Controls.Add(botoes);
            AcceptButton = ok;
            CancelButton = cancela;
            Shown += (s, e) =>
            {
                // Clears the selection the grid made while binding, so only the row chosen below
                // stays selected.
                grid.ClearSelection();
                // Matches the initial object by reference among the bound rows. With no initial
                // item or no match it falls back to the first row. With an empty list, nothing is
                // selected.
                var linha = grid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.DataBoundItem == inicial) ?? (grid.Rows.Count > 0 ? grid.Rows[0] : null);
                if (linha != null) linha.Selected = true;
            };
        }
    }

    public class SelecaoDeEmpresaView : SelecaoEmGradeView<DataTransfer.DTO.EmpresaDTO>
    {
        /// <summary>
        /// The initial company is found by Id. An unknown id gives null, so the first row is
        /// selected instead.
        /// </summary>
        public SelecaoDeEmpresaView(List<DataTransfer.DTO.EmpresaDTO> empresas, int idEmpresaInicial)
            : base("Selecionar empresa", empresas, false, empresas.FirstOrDefault(e => e.Id == idEmpresaInicial)) { }

        /// <summary>
        /// Null when no row is selected.
        /// </summary>
        public DataTransfer.DTO.EmpresaDTO EmpresaSelecionada => Selecionados.FirstOrDefault();
    }

    public class SelecaoDeInscricaoEstadualView : SelecaoEmGradeView<DataTransfer.DTO.InscricaoEstadualDTO>
    {
        public SelecaoDeInscricaoEstadualView(List<DataTransfer.DTO.InscricaoEstadualDTO> inscricoes, int idInscricaoInicial)
            : base("Selecionar inscrição estadual", inscricoes, false, inscricoes.FirstOrDefault(i => i.Id == idInscricaoInicial)) { }

        public DataTransfer.DTO.InscricaoEstadualDTO InscricaoSelecionada => Selecionados.FirstOrDefault();
    }

    public class SelecaoDeNotasFiscaisDeSaidaView : SelecaoEmGradeView<DataTransfer.DTO.NotasFiscaisDeSaidaDTO.Nota>
    {
        /// <summary>
        /// Multi-select with no initial item, so the first note starts selected.
        /// </summary>
        public SelecaoDeNotasFiscaisDeSaidaView(DataTransfer.DTO.NotasFiscaisDeSaidaDTO notas) : base("Selecionar notas fiscais de saída", notas.Notas, true) { }

        public List<DataTransfer.DTO.NotasFiscaisDeSaidaDTO.Nota> NotasSelecionadas => Selecionados;
    }

    public class SelecaoDeNotasFiscaisDeEntradaView : SelecaoEmGradeView<DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Nota>
    {
        public SelecaoDeNotasFiscaisDeEntradaView(DataTransfer.DTO.NotasFiscaisDeEntradaDTO notas) : base("Selecionar notas fiscais de entrada", notas.Notas, true) { }

        public List<DataTransfer.DTO.NotasFiscaisDeEntradaDTO.Nota> NotasSelecionadas => Selecionados;
    }
}
