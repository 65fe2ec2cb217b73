/*
 * Asks, in a Yes/No/Cancel box, whether a weekend due date should move to the following Monday; No
 * keeps the date.
 */
using System;
using System.Windows.Forms;
using Presentation.Infra.Context;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        public DateTime? AjustaDataDeVencimento(DateTime data)
        {
            // Callers pass a Saturday or Sunday: a Saturday gets two days and a Sunday one, both
            // landing on Monday.
            var segunda = data.AddDays(data.DayOfWeek == DayOfWeek.Saturday ? 2 : 1);
            var resposta = MessageBox.Show(this, $"O vencimento {data:dd/MM/yyyy} cai num fim de semana. Alterar para {segunda:dd/MM/yyyy}?",
                Context.NomeDoAplicativo, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (resposta == DialogResult.Cancel)
                return null;
            return resposta == DialogResult.Yes ? segunda : data;
        }
    }
}
