using System;
using System.Globalization;
using System.Windows.Forms;
using GRBase.generico;

namespace GRBase.components
{
    /// <summary>
    /// A number bound to a text field is read as the field shows it, in the program's culture
    /// ("90.000", "108.333,33" in pt-BR): the binding's own conversion takes no group separator
    /// and refused such a text without a word. An empty field is zero; a text that is no number
    /// is told by the view and stays in the field, unread.
    /// </summary>
    public static class NumeroNoCampo
    {
        public static Binding LeNumeroComoMostrado(this Binding ligacao, IView view)
        {
            ligacao.Parse += (s, e) =>
            {
                var texto = Convert.ToString(e.Value);
                if (string.IsNullOrWhiteSpace(texto))
                    e.Value = Convert.ChangeType(0m, e.DesiredType);
                else if (decimal.TryParse(texto, NumberStyles.Number, CultureInfo.CurrentCulture, out var numero))
                    e.Value = Convert.ChangeType(numero, e.DesiredType);
                else
                    view.showMessage("Número inválido: " + texto);
            };
            return ligacao;
        }
    }
}
