/*
 * Builds the main MDI window with a single Vendas menu. Each entry stores a factory that runs only
 * when it is clicked, so every click creates a new screen. Entrada takes Windows Forms screens
 * directly, while EntradaWpf wraps a WPF control in an ElementHost inside a new child form. Both
 * go through Abre, which makes the screen a child of this window, shows it, and reports any
 * exception from building or showing it through Program.MostraErro.
 */
using System;
using System.Windows.Forms;
using Facilities.classes;
using GarraNo.UserControls;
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
            // The application and user names are read once, at construction, so the title does not
            // follow a later change to either.
            Text = Context.NomeDoAplicativo + " - Vendas - " + Login.NomeDoUsuario;
            // This must be set before Abre assigns MdiParent, because Windows Forms throws
            // ArgumentException when the parent is not an MDI container.
            IsMdiContainer = true;
            ClientSize = new System.Drawing.Size(1200, 800);
            WindowState = FormWindowState.Maximized;
            var menu = new MenuStrip();
            var vendas = new ToolStripMenuItem("Vendas");
            // The order of these Add calls is the order of the menu. Two entries share code 254
            // and two share 124, so the codes alone do not identify a screen.
            vendas.DropDownItems.Add(Entrada("136 - Inscrições estaduais", () => new InscricoesEstaduaisView()));
            vendas.DropDownItems.Add(EntradaWpf("250 - Condutores", h => new CondutoresView(h)));
            vendas.DropDownItems.Add(EntradaWpf("251 - Veículos", h => new VeiculosView(h)));
            vendas.DropDownItems.Add(EntradaWpf("252 - Proprietários de veículos", h => new ProprietariosDeVeiculosView(h)));
            vendas.DropDownItems.Add(EntradaWpf("254 - Pedidos de venda", h => new VendasPorPedidoUserControl(h)));
            vendas.DropDownItems.Add(Entrada("254 - Pedidos de venda - previsões financeiras", () => new PedidosDeVendaView()));
            vendas.DropDownItems.Add(EntradaWpf("MDF-es", h => new MDFesView(h)));
            vendas.DropDownItems.Add(EntradaWpf("CT-es", h => new CTesView(h)));
            vendas.DropDownItems.Add(Entrada("170 - Relatório de vendas", () => new RelatorioDeVendasView()));
            vendas.DropDownItems.Add(Entrada("236 - Fretes de vendas", () => new FretesDeVendasView()));
            vendas.DropDownItems.Add(EntradaWpf("Relatório de itens de notas fiscais de saída", h => new RelatorioDeItensDeNotasFiscaisDeSaidaView(h)));
            vendas.DropDownItems.Add(Entrada("Naturezas de operação", () => new NaturezasDeOperacoesView()));
            vendas.DropDownItems.Add(Entrada("Opções de venda", () => new OpcoesDeVendasView()));
            vendas.DropDownItems.Add(Entrada("044 - Contratos de venda de grãos", () => new FContratosDeVendaDeGraos()));
            vendas.DropDownItems.Add(Entrada("242 - Confirmações de entrega", () => new ConfirmacoesDeEntregaView()));
            vendas.DropDownItems.Add(Entrada("124 - Inutilizações de NF-e", () => new InutilizacoesDeNFesView()));
            vendas.DropDownItems.Add(Entrada("124 - Notas fiscais de saída", () => new NotasFiscaisDeSaidaView()));
            menu.Items.Add(vendas);
            // Setting MainMenuStrip lets child menus merge into it, and adding it to Controls is
            // what makes it visible.
            MainMenuStrip = menu;
            Controls.Add(menu);
        }

        /// <summary>
        /// A menu entry that opens its screen as a child of this window.
        /// </summary>
        ToolStripMenuItem Entrada(string texto, Func<Form> tela)
            => new ToolStripMenuItem(texto, null, (s, e) => Abre(tela));

        /// <summary>
        /// A menu entry that opens a WPF screen (a UserControl taking its owner's handle) hosted in
        /// a child window. Under Mono, which has no WPF, the hosting fails and the program shows
        /// the error instead.
        /// </summary>
        ToolStripMenuItem EntradaWpf(string texto, Func<IntPtr, object> tela)
            => new ToolStripMenuItem(texto, null, (s, e) => Abre(() => Hospeda(texto, tela)));

        Form Hospeda(string titulo, Func<IntPtr, object> tela)
        {
            var form = new Form { Text = titulo, ClientSize = new System.Drawing.Size(1100, 650) };
            // Reading form.Handle creates the native window before the control is built, so tela
            // receives a valid handle. If tela returns something that is not a UIElement, the cast
            // throws, and Abre catches it.
            form.Controls.Add(new System.Windows.Forms.Integration.ElementHost { Dock = DockStyle.Fill, Child = (System.Windows.UIElement)tela(form.Handle) });
            return form;
        }

        void Abre(Func<Form> tela)
        {
            try
            {
                // The factory runs on every click, so the same screen can be open more than once.
                var form = tela();
                form.MdiParent = this;
                form.Show();
            }
            catch (Exception ex)
            {
                // Exceptions end here instead of escaping the menu's click handler.
                Program.MostraErro(ex);
            }
        }
    }
}
