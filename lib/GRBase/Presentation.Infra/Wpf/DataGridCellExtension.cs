using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Presentation.Infra.Wpf
{
    public static class DataGridCellExtension
    {
        /// <summary>
        /// Puts the cell in edit mode and selects the text of its editing text box, if any.
        /// </summary>
        public static void SelectContent(this DataGridCell cell)
        {
            if (cell.IsReadOnly)
                return;

            if (!cell.IsEditing)
                cell.IsEditing = true;

            if (cell.Content is TextBoxBase textBox)
                textBox.SelectAll();
        }
    }
}
