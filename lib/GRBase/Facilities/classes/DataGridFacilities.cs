using System.Linq;
using System.Windows.Forms;

namespace Facilities.classes
{
    /// <summary>
    /// Helpers of the WinForms grids: the selected rows and the header layout.
    /// </summary>
    public static class DataGridFacilities
    {
        /// <summary>
        /// The index of the current row, or -1 when there is none.
        /// </summary>
        public static int SelectedIndex(this DataGridView grid) => grid.CurrentRow?.Index ?? -1;

        public static int[] SelectedIndexes(this DataGridView grid)
            => grid.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();

        public static void SelectRow(this DataGridView grid, int indice)
        {
            if (indice < 0 || indice >= grid.Rows.Count)
                return;
            grid.ClearSelection();
            grid.Rows[indice].Selected = true;
            grid.CurrentCell = grid.Rows[indice].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
        }

        public static void WrapColumnHeaders(this DataGridView grid)
            => grid.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
    }
}
