using System.Globalization;
using System.Windows.Forms;

namespace GRBase.components
{
    /// <summary>
    /// A text box that accepts only a number: digits, the decimal comma up to the places allowed,
    /// the group separator and the minus sign when allowed.
    /// </summary>
    public class NumericTextBox : TextBox
    {
        public int AllowedDecimalPlaces { get; set; }
        public bool AllowGroupSeparator { get; set; }
        public bool AllowNegative { get; set; }
        public bool AllowSpace { get; set; }
        public string CustomFormat { get; set; }

        public NumericTextBox() => TextAlign = HorizontalAlignment.Right;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            var formato = CultureInfo.CurrentCulture.NumberFormat;
            var c = e.KeyChar.ToString();
            var aceita = char.IsDigit(e.KeyChar) || char.IsControl(e.KeyChar)
                || (AllowedDecimalPlaces > 0 && c == formato.NumberDecimalSeparator && !Text.Contains(c))
                || (AllowGroupSeparator && c == formato.NumberGroupSeparator)
                || (AllowNegative && c == formato.NegativeSign && SelectionStart == 0)
                || (AllowSpace && e.KeyChar == ' ');
            e.Handled = !aceita;
            base.OnKeyPress(e);
        }
    }
}
