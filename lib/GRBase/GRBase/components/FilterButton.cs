using System;
using System.Drawing;
using System.Windows.Forms;

namespace GRBase.components
{
    /// <summary>
    /// A filter "chip" of a list screen: a clickable text that opens the filter's dialog and a
    /// close icon that turns the filter off.
    /// </summary>
    public class FilterButton : UserControl
    {
        public delegate void TextClickHandler(object sender, EventArgs e);
        public delegate void CloseIconClickHandler(object sender, EventArgs e);

        public event TextClickHandler TextClick;
        public event CloseIconClickHandler CloseIconClick;

        public FilterButton()
        {
            Text = new Label { AutoSize = true, Cursor = Cursors.Hand, Dock = DockStyle.Left, Padding = new Padding(4, 6, 2, 0) };
            CloseIcon = new Label { AutoSize = true, Cursor = Cursors.Hand, Dock = DockStyle.Left, Text = "×", Padding = new Padding(2, 6, 4, 0) };
            Text.Click += (s, e) => TextClick?.Invoke(this, e);
            CloseIcon.Click += (s, e) => CloseIconClick?.Invoke(this, e);
            Controls.Add(CloseIcon);
            Controls.Add(Text);
            BackColor = Color.Gainsboro;
        }

        /// <summary>
        /// The label with the filter's description (bound by the screens to the view model's text).
        /// </summary>
        public new Label Text { get; }

        public Label CloseIcon { get; }
    }
}
