/*
 * A WinForms control that wraps an autocompleting combo box over any list whose items have Id and
 * Descricao properties, with Id read by reflection. SelectedId is the bound value. Setting it, or
 * picking an item in the combo, stores the id, selects the matching item through Seleciona and
 * raises SelectedIdChanged. Assigning DataSource reselects the stored id in the new list. Enter in
 * the combo moves focus to NextControl.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace GRBase.components
{
    /// <summary>
    /// A box to pick one record of a list by typing its text: a combo box over the options
    /// (items with Id and Descricao), bound through SelectedId.
    /// </summary>
    public class LookupTextBox : UserControl
    {
        readonly ComboBox combo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDown, AutoCompleteMode = AutoCompleteMode.SuggestAppend, AutoCompleteSource = AutoCompleteSource.ListItems };
        int? selectedId;

        public event EventHandler SelectedIdChanged;

        public LookupTextBox()
        {
            Controls.Add(combo);
            Height = combo.Height;
            // No selected item, or an item without an Id property, yields null. The setter ignores
            // that null unless IsNullableId is set.
            combo.SelectedIndexChanged += (s, e) => SelectedId = (int?)(combo.SelectedItem?.GetType().GetProperty("Id")?.GetValue(combo.SelectedItem));
            combo.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) NextControl?.Focus(); };
        }

        public IList DataSource
        {
            get => combo.DataSource as IList;
            set
            {
                combo.DataSource = value;
                combo.DisplayMember = "Descricao";
                Seleciona();
            }
        }

        public int? SelectedId
        {
            get => selectedId;
            set
            {
                // This early return ends the round trip in which Seleciona sets combo.SelectedItem
                // and the SelectedIndexChanged handler sets SelectedId back.
                if (selectedId == value) return;
                // When IsNullableId is false, a null keeps the previous id, yet Seleciona and the
                // event still run. Clearing the combo while id 5 is stored selects item 5 again.
                selectedId = IsNullableId || value != null ? value : selectedId;
                Seleciona();
                SelectedIdChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public Control NextControl { get; set; }
        /// <summary>
        /// Math.Max keeps the drop-down height at 1 or more when given zero or a negative value.
        /// </summary>
        public int LookupHeight { get => combo.DropDownHeight; set => combo.DropDownHeight = Math.Max(value, 1); }
        public bool IsNullableId { get; set; }
        public bool IsIdVisible { get; set; }

        void Seleciona()
        {
            if (combo.DataSource == null) return;
            foreach (var item in (IList)combo.DataSource)
                if ((int?)item.GetType().GetProperty("Id")?.GetValue(item) == selectedId)
                {
                    if (combo.SelectedItem != item) combo.SelectedItem = item;
                    return;
                }
            // When no item's Id equals the stored id, the combo's selection is cleared.
            combo.SelectedIndex = -1;
        }
    }
}
