using System;
using System.Windows.Forms;
using Facilities.classes;
using GarraNo.Views;
using Presentation.Infra.Context;

namespace GarraNo
{
    /// <summary>
    /// The main window: an MDI parent with one menu entry per screen of the module.
    /// </summary>
    public class FPrincipal : Form
    {
        public FPrincipal()
        {
            Text = Context.NomeDoAplicativo + " - Vendas - " + Login.NomeDoUsuario;
            IsMdiContainer = true;
            ClientSize = new System.Drawing.Size(1200, 800);
            WindowState = FormWindowState.Maximized;
            var menu = new MenuStrip();
            var vendas = new ToolStripMenuItem("Vendas");
            vendas.DropDownItems.Add(Entrada("136 - Inscrições estaduais", () => new InscricoesEstaduaisView()));
            menu.Items.Add(vendas);
            MainMenuStrip = menu;
            Controls.Add(menu);
        }

        /// <summary>
        /// A menu entry that opens its screen as a child of this window.
        /// </summary>
        ToolStripMenuItem Entrada(string texto, Func<Form> tela)
            => new ToolStripMenuItem(texto, null, (s, e) => Abre(tela));

        void Abre(Func<Form> tela)
        {
            try
            {
                var form = tela();
                form.MdiParent = this;
                form.Show();
            }
            catch (Exception ex)
            {
                Program.MostraErro(ex);
            }
        }
    }
}
