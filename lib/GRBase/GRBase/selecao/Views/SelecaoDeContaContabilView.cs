/*
 * Loads the accounts from the REST service once, when the dialog is built, and keeps them in
 * contas. Each change of the search text clears the list box and refills it from that kept list,
 * without asking the server again. The list holds the DTOs themselves, and Format only changes the
 * text shown, so the selection casts straight back to an account.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace GRBase.selecao.Views
{
    /// <summary>
    /// Picks an account of the chart of accounts; the text box narrows the list by
    /// classification, reduced code or name. Double-click or OK chooses it.
    /// </summary>
    public class SelecaoDeContaContabilView : Form
    {
        readonly TextBox localizar = new TextBox { Dock = DockStyle.Top };
        readonly ListBox lista = new ListBox { Dock = DockStyle.Fill };
        readonly List<ContaContabilDTO> contas;

        /// <summary>
        /// Null when no row is selected; the OK button closes the dialog with OK even then.
        /// </summary>
        public ContaContabilDTO ContaSelecionada => lista.SelectedItem as ContaContabilDTO;

        /// <param name="permiteSinteticas">false offers only the analytic accounts, those that take entries.</param>
        public SelecaoDeContaContabilView(bool permiteSinteticas)
        {
            Text = "Seleção de conta contábil";
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(520, 400);
            contas = RestClient.Get<List<ContaContabilDTO>>("FinanceiroAPI/ContasContabeis", !permiteSinteticas);
            lista.Format += (s, e) => { var c = (ContaContabilDTO)e.ListItem; e.Value = $"{c.Classificacao} - {c.Nome} ({c.CodigoReduzido})"; };
            lista.DoubleClick += (s, e) => { if (ContaSelecionada != null) DialogResult = DialogResult.OK; };
            localizar.TextChanged += (s, e) => mostra();
            var ok = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(lista);
            Controls.Add(localizar);
            Controls.Add(ok);
            AcceptButton = ok;
            // Fills the list once at the start, since TextChanged has not fired yet.
            mostra();
        }

        void mostra()
        {
            var texto = localizar.Text;
            lista.Items.Clear();
            // An empty text keeps every account. Otherwise the text may appear anywhere in the
            // classification, reduced code and name joined by spaces, ignoring case, so "caixa"
            // matches the name "Caixa Geral".
            foreach (var conta in contas.Where(c => texto.Length == 0 || $"{c.Classificacao} {c.CodigoReduzido} {c.Nome}".IndexOf(texto, System.StringComparison.CurrentCultureIgnoreCase) >= 0))
                lista.Items.Add(conta);
        }
    }
}
