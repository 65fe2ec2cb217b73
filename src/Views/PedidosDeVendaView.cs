/*
 * Two WinForms screens over view models: the sales orders of a period with their toolbar actions,
 * and a modal list of the receivables of one order. Each form passes itself to its view model, and
 * through its interface it offers the dialogs that edit an order (WPF), ask an instalment rule
 * (WPF) and show an order's receivables. Every toolbar action, and a double click on the order
 * grid, rebinds the grid afterwards, since the action may have changed the list. The filter copies
 * the two date boxes into the view model, applies it, reports validation errors in a message and
 * rebinds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.entity;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRBase.generico;
using GRFinanceiro.Views;
using static Constants.Enumeration;

namespace GarraNo.Views
{
    /// <summary>
    /// 254 - Pedidos de venda, with their financial forecasts, in its plainest form: the orders
    /// of the period, and their actions (include, alter, delete, generate the forecast from an
    /// instalment rule, consult the forecasts).
    /// </summary>
    public class PedidosDeVendaView : GenericFormChild, IPedidosDeVendaView
    {
        readonly PedidosDeVendaViewModel viewModel;
        /// <summary>
        /// Sits between the grid and viewModel.Pedidos so that atualizaGrade can reset and rebind
        /// without touching the view model.
        /// </summary>
        readonly BindingSource bindingSource = new BindingSource();
        /// <summary>
        /// With AutoGenerateColumns off, only the seven columns added in the constructor are shown.
        /// </summary>
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoGenerateColumns = false, RowHeadersVisible = false };
        readonly TextBox tbDataInicial = new TextBox { Width = 80 };
        readonly TextBox tbDataFinal = new TextBox { Width = 80 };

        public PedidosDeVendaView()
        {
            Text = "254 - Pedidos de venda - previsões financeiras";
            ClientSize = new Size(900, 500);
            viewModel = new PedidosDeVendaViewModel(this);
            // Loads the list and the permission flags before anything reads them: the
            // Is...Permitida values become the buttons' Enabled state, which no shown code changes
            // later.
            viewModel.Atualiza();
            var barra = new ToolStrip();
            barra.Items.Add(botao("Incluir", viewModel.IncluiPedido, viewModel.IsInclusaoPermitida));
            barra.Items.Add(botao("Alterar", viewModel.AlteraPedido, viewModel.IsAlteracaoPermitida));
            barra.Items.Add(botao("Excluir", viewModel.ExcluiPedidos, viewModel.IsExclusaoPermitida));
            barra.Items.Add(botao("Gerar previsão financeira", viewModel.GeraPrevisaoFinanceira, viewModel.IsInclusaoDePrevisoesPermitida));
            barra.Items.Add(botao("Previsões financeiras", viewModel.ConsultaPrevisoesFinanceiras, viewModel.IsConsultaDePrevisoesPermitida));
            var filtro = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
            var btAplicar = new Button { Text = "Aplicar" };
            // The dates go into the view model before AplicaFiltro reads them. The grid is rebound
            // even when the filter has errors.
            btAplicar.Click += (s, e) => { viewModel.DataInicial = tbDataInicial.Text; viewModel.DataFinal = tbDataFinal.Text; viewModel.AplicaFiltro(); mostraErrosDoFiltro(); atualizaGrade(); };
            filtro.Controls.AddRange(new Control[] { new Label { Text = "Emissão de", AutoSize = true }, tbDataInicial, new Label { Text = "a", AutoSize = true }, tbDataFinal, btAplicar });
            // The boxes start with the view model's own period, so the first Aplicar with no edit
            // re-applies it.
            tbDataInicial.Text = viewModel.DataInicial;
            tbDataFinal.Text = viewModel.DataFinal;
            // Each tuple is property, header and format. "N2" shows two decimals with group
            // separators and also right-aligns the cell: 1234.5 becomes 1,234.50 in en-US format,
            // or 1.234,50 under pt-BR.
            foreach (var (propriedade, titulo, formato) in new[] { ("IdPedido", "Id", ""), ("NumeroDoPedido", "Pedido", ""), ("DataDeEmissao", "Emissão", "dd/MM/yyyy"),
                                                                   ("NomeDaEmpresa", "Empresa", ""), ("NomeDoCliente", "Cliente", ""), ("ValorTotal", "Valor total (R$)", "N2"),
                                                                   ("NotaFiscal", "Nota fiscal", "") })
                grid.Columns.Add(new DataGridViewTextBoxColumn { DataPropertyName = propriedade, HeaderText = titulo, AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                                                                DefaultCellStyle = { Format = formato, Alignment = formato == "N2" ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft } });
            // This binds the list instance present now; atualizaGrade re-reads this same instance.
            bindingSource.DataSource = viewModel.Pedidos;
            grid.DataSource = bindingSource;
            // The "as" cast gives null for a bound item that is not a PedidoVM, and Where drops
            // it. Selecting only such a row therefore leaves an empty selection.
            grid.SelectionChanged += (s, e) => viewModel.PedidosSelecionados = grid.SelectedRows.Cast<DataGridViewRow>()
                .Select(r => r.DataBoundItem as PedidosDeVendaViewModel.PedidoVM).Where(p => p != null).ToList();
            // Edits the current selection, then rebinds so the changed row is shown.
            grid.CellDoubleClick += (s, e) => { viewModel.AlteraPedido(); atualizaGrade(); };
            Controls.Add(grid);
            Controls.Add(filtro);
            Controls.Add(barra);
        }

        /// <summary>
        /// Wraps each action so the grid is rebound after it. The permitido flag is fixed when the
        /// button is made.
        /// </summary>
        ToolStripButton botao(string texto, Action acao, bool permitido)
            => new ToolStripButton(texto, null, (s, e) => { acao(); atualizaGrade(); }) { Enabled = permitido };

        /// <summary>
        /// The grid is bound again: under Mono its columns take the properties of the list's first
        /// row, by position, and the totals row (the only one of an empty period) has them in
        /// another order than an order's row.
        /// </summary>
        void atualizaGrade()
        {
            bindingSource.ResetBindings(false);
            // Setting DataSource to null and back makes the grid rebuild its rows from the binding
            // source's current first item; ResetBindings alone only refreshes the values.
            grid.DataSource = null;
            grid.DataSource = bindingSource;
        }

        /// <summary>
        /// A wrong period is told in a message, as the lists tell a filter's errors, beside
        /// the date in the WPF lists; the list stays as it was.
        /// </summary>
        void mostraErrosDoFiltro()
        {
            if (!viewModel.HasErrors)
                return;
            // Pairs each property name with its label. A null GetErrors counts as no errors, so an
            // error "inválida" on DataInicial gives "Data inicial: inválida!".
            var erros = new[] { ("DataInicial", "Data inicial"), ("DataFinal", "Data final") }
                .SelectMany(d => (viewModel.GetErrors(d.Item1)?.Cast<string>() ?? Enumerable.Empty<string>()).Select(erro => $"{d.Item2}: {erro}!"));
            showMessage(string.Join(Environment.NewLine, erros));
        }

        public bool EditaPedido(PedidoDeVendaDTO pedido) => editaPedidoWpf(pedido);

        /// <summary>
        /// The order's editor is a WPF window: kept in a method of its own (DESIGN.md).
        /// </summary>
        bool editaPedidoWpf(PedidoDeVendaDTO pedido)
        {
            var view = new PedidoDeVendaView(pedido);
            // Makes this form the owner of the WPF window, so the dialog stays above it.
            new System.Windows.Interop.WindowInteropHelper(view) { Owner = Handle };
            // ShowDialog gives a nullable bool here; only true counts, and false or null both give
            // false.
            return view.ShowDialog() == true;
        }

        /// <summary>
        /// Asks the instalment rule, splits the forecast by it and stores the instalments.
        /// </summary>
        public bool EditaPrevisaoFinanceira(ContaAReceber contaAReceber, bool isReparcelamento)
        {
            // The rule the user starts from: one monthly instalment, with due dates on
            // non-business days postponed and any rounding remainder placed on the last
            // instalment.
            var regra = new RegraDeParcelamentoDTO
            {
                NumeroDeParcelas = 1,
                FrequenciaDeVencimentos = FrequenciasDeVencimentosEnum.Mensal,
                FormaDeTratamentoDeDiasNaoUteis = FormasDeTratamentoDeDiasNaoUteisEnum.Postergar,
                FormaDeAjusteDeRestoDeDivisao = FormasDeAjusteDeRestoDeDivisaoEnum.UltimaParcela
            };
            // A cancelled rule dialog stores nothing and answers false.
            if (!editaRegraWpf(regra))
                return false;
            // Parcela splits the receivable by the rule, and Salva stores the resulting
            // instalments.
            ParcelamentoDePrevisaoFinanceira.Salva(ParcelamentoDePrevisaoFinanceira.Parcela(contaAReceber, regra));
            showInfo("Previsão financeira gerada!");
            return true;
        }

        bool editaRegraWpf(RegraDeParcelamentoDTO regra)
        {
            var view = new RegraDeParcelamentoView(regra);
            new System.Windows.Interop.WindowInteropHelper(view) { Owner = Handle };
            return view.ShowDialog() == true;
        }

        public void ConsultaPrevisoesFinanceiras(int idPedido)
        {
            // The using block disposes the dialog once ShowDialog returns.
            using (var view = new ContasAReceberDePedidoDeVendaView(idPedido))
                view.ShowDialog(this);
        }
    }

    /// <summary>
    /// The forecasts (receivables) of one sales order, with alter and delete.
    /// </summary>
    public class ContasAReceberDePedidoDeVendaView : GenericFormModal, IContasAReceberDePedidoDeVendaView
    {
        readonly ContasAReceberDePedidoDeVendaViewModel viewModel;
        /// <summary>
        /// MultiSelect is off, so indice always names a single row. AutoGenerateColumns is left at
        /// its default, so the columns come from the receivables' properties.
        /// </summary>
        readonly DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect, MultiSelect = false };

        public ContasAReceberDePedidoDeVendaView(int idPedido)
        {
            ClientSize = new Size(640, 320);
            // The view model is built before Text is set, because the title comes from it.
            viewModel = new ContasAReceberDePedidoDeVendaViewModel(this, idPedido);
            Text = viewModel.Titulo;
            var barra = new ToolStrip();
            // Alterar and Exclui receive the index of the current row, not an object. Their
            // Enabled states are read once, here.
            barra.Items.Add(new ToolStripButton("Alterar", null, (s, e) => viewModel.Altera(indice())) { Enabled = viewModel.IsAlteracaoPermitida });
            barra.Items.Add(new ToolStripButton("Excluir", null, (s, e) => viewModel.Exclui(indice())) { Enabled = viewModel.IsExclusaoPermitida });
            // Bound directly without a BindingSource; nothing shown rebinds it after Altera or
            // Exclui.
            grid.DataSource = viewModel.ContasAReceber;
            Controls.Add(grid);
            Controls.Add(barra);
        }

        /// <summary>
        /// Answers -1 when there is no current row (an empty grid, for example), and that value is
        /// passed on to Altera or Exclui.
        /// </summary>
        int indice() => grid.CurrentRow?.Index ?? -1;

        public bool EditaContaAReceber(ContaAReceber contaAReceber, bool isModoConsulta)
        {
            // Answers true only for DialogResult.OK; closing the dialog any other way gives false.
            using (var view = new ContaAReceberView(contaAReceber, isModoConsulta))
                return view.ShowDialog(this) == DialogResult.OK;
        }
    }
}
