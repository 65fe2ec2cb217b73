/*
 * Edits an outgoing invoice in a modal form built entirely in code on top of
 * NotaFiscalDeSaidaViewModel, which receives this form as its INotaFiscalDeSaidaView. The
 * constructor binds the number, series, dates and remarks straight to the note passed in. It binds
 * each selection list to a view model Id property and wires every button to a view model command.
 * When the view model reports that Nota changed, mostraNota redraws the fields, items and totals.
 * The view model calls back into the public Edita and Seleciona methods, each of which opens a
 * dialog owned by this form and reports whether the user confirmed.
 */
using DataTransfer.DTO;
using Domain.selectable;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GRBase.cadastro.Views;
using GRBase.generico;
using GRBase.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Interop;

namespace GarraNo.Views
{
    /// <summary>
    /// The note editor in its plainest form over NotaFiscalDeSaidaViewModel: the header's company,
    /// registration, client, nature, delivery place, number, series, dates and remarks, the items
    /// (through the item editor), the totals, withholdings, instalments, order and agricultural
    /// data. The nature and the delivery place are the WPF controls where WPF runs, plain
    /// lists otherwise.
    /// </summary>
    public class NotaFiscalDeSaidaView : GenericFormModal, INotaFiscalDeSaidaView
    {
        /// <summary>
        /// Created first in the constructor, before any control is built, because lista, the hosted
        /// WPF controls and the Nota handler all read it.
        /// </summary>
        private readonly NotaFiscalDeSaidaViewModel viewModel;
        private readonly TextBox tbNumero = new TextBox { Width = 90 };
        private readonly TextBox tbSerie = new TextBox { Width = 50 };
        private readonly DateTimePicker dtEmissao = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly DateTimePicker dtSaida = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly TextBox tbObservacoes = new TextBox { Width = 560 };
        private readonly Label lbPedido = new Label { AutoSize = true, Padding = new Padding(0, 6, 0, 0) };
        /// <summary>
        /// Read-only and showing only the columns added in the constructor; its current row is how
        /// an item is chosen for altering or deleting.
        /// </summary>
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false };
        private readonly Label lbTotais = new Label { Dock = DockStyle.Bottom, Height = 24 };

        public NotaFiscalDeSaidaView(NotaFiscalDeSaidaDTO nota, bool isModoConsulta)
        {
            viewModel = new NotaFiscalDeSaidaViewModel(this, nota, isModoConsulta);
            Text = "Nota fiscal de saída";
            Width = 900;
            Height = 560;

            var cbEmpresa = lista(viewModel.Empresas, "RazaoSocial", nameof(viewModel.IdEmpresa));
            var cbInscricao = lista(viewModel.InscricoesEstaduais, "Numero", nameof(viewModel.IdInscricaoEstadual));
            var cbCliente = lista(viewModel.Clientes, "NomeENomeFantasia", nameof(viewModel.IdCliente));
            // Each hosting method is tried first, and the lambda building the plain list runs only
            // if hosting throws, so only one of the two controls, with its binding, is created.
            // ToList hands the combo a list, the kind of source ComboBox.DataSource accepts.
            var natureza = hospedaOuAlternativa(hospedaNatureza, () => lista(viewModel.NaturezasDeOperacoes.ToList(), "Nome", nameof(viewModel.IdNaturezaDeOperacao)));
            var localDeEntrega = hospedaOuAlternativa(hospedaLocalDeEntrega, () => lista(viewModel.OpcoesDeLocaisDeEntrega.ToList(), "Descricao", nameof(viewModel.IdLocalDeEntrega)));

            var cabecalho = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 130 };
            // Each label is added right before its control, so the flow panel keeps every caption
            // beside its field and wraps the pairs within its fixed 130-pixel height as the width
            // allows.
            foreach (var (rotulo, controle) in new (string, Control)[] { ("Empresa", cbEmpresa), ("Inscrição", cbInscricao), ("Cliente", cbCliente), ("Natureza", natureza), ("Local de entrega", localDeEntrega),
                ("Número", tbNumero), ("Série", tbSerie), ("Emissão", dtEmissao), ("Saída", dtSaida), ("Pedido", lbPedido), ("Observações", tbObservacoes) })
            {
                cabecalho.Controls.Add(new Label { AutoSize = true, Text = rotulo, Padding = new Padding(0, 6, 0, 0) });
                cabecalho.Controls.Add(controle);
            }

            // With AutoGenerateColumns off, only these six columns appear; each DataPropertyName
            // must match a property of the items bound in mostraNota.
            foreach (var (titulo, propriedade) in new[] { ("Produto", "Especificacoes"), ("Unid.", "AbreviaturaDaUnidadeDeMedida"), ("Quantidade", "Quantidade"), ("Valor unitário", "ValorUnitario"), ("Valor total", "ValorTotal"), ("Valor líquido", "ValorLiquido") })
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = titulo, DataPropertyName = propriedade, Width = 110 });
            }

            // RightToLeft flow puts the first control added at the right edge: Cancelar ends up
            // rightmost and Incluir item leftmost.
            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            // Its DialogResult closes the modal form with Cancel; Salvar has none, so the form
            // closes through it only when Salva succeeds.
            var btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            var btSalvar = new Button { Text = "Salvar" };
            var btRetencoes = new Button { Text = "Retenções...", AutoSize = true };
            var btAgropecuarios = new Button { Text = "Dados agropecuários...", AutoSize = true };
            var btParcelamento = new Button { Text = "Parcelamento...", AutoSize = true };
            var btPedido = new Button { Text = "Pedido...", AutoSize = true };
            var btIncluirItem = new Button { Text = "Incluir item...", AutoSize = true };
            var btAlterarItem = new Button { Text = "Alterar item...", AutoSize = true };
            var btExcluirItem = new Button { Text = "Excluir item", AutoSize = true };
            btIncluirItem.Click += (s, e) => viewModel.IncluiItem();
            btAlterarItem.Click += (s, e) => viewModel.AlteraItem(itemSelecionado());
            btExcluirItem.Click += (s, e) => viewModel.ExcluiItem(itemSelecionado());
            btSalvar.Click += (s, e) => Salva();
            btRetencoes.Click += (s, e) => viewModel.EditaRetencoes();
            btAgropecuarios.Click += (s, e) => viewModel.EditaDadosAgropecuarios();
            btParcelamento.Click += (s, e) => viewModel.EditaParcelamento();
            btPedido.Click += (s, e) => viewModel.SelecionaPedido();
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar, btAgropecuarios, btRetencoes, btParcelamento, btPedido, btExcluirItem, btAlterarItem, btIncluirItem });
            CancelButton = btCancelar;

            // WinForms docks controls in reverse order of addition: botoes takes the bottom edge
            // first, lbTotais the strip above it, cabecalho the top, and the grid, added first,
            // fills what remains.
            Controls.Add(grid);
            Controls.Add(cabecalho);
            Controls.Add(lbTotais);
            Controls.Add(botoes);

            // These bindings target the note given to the constructor; with OnPropertyChanged each
            // keystroke or date change is written into the note at once, not on leaving the field.
            tbNumero.DataBindings.Add("Text", nota, nameof(nota.NumeroNotaFiscal), true, DataSourceUpdateMode.OnPropertyChanged);
            tbSerie.DataBindings.Add("Text", nota, nameof(nota.SerieNotaFiscal), true, DataSourceUpdateMode.OnPropertyChanged);
            dtEmissao.DataBindings.Add("Value", nota, nameof(nota.DataDeEmissao), true, DataSourceUpdateMode.OnPropertyChanged);
            dtSaida.DataBindings.Add("Value", nota, nameof(nota.DataDeSaida), true, DataSourceUpdateMode.OnPropertyChanged);
            tbObservacoes.DataBindings.Add("Text", nota, nameof(nota.Observacoes), true, DataSourceUpdateMode.OnPropertyChanged);
            // Only a change of Nota redraws the form; the combos follow other view model
            // properties through their own bindings.
            viewModel.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(viewModel.Nota)) mostraNota(); };
            mostraNota();

            if (isModoConsulta)
            {
                AplicaModoConsulta();
                natureza.Enabled = localDeEntrega.Enabled = false;
                // Set after AplicaModoConsulta so these three stay usable in consult mode; the
                // dialogs they lead to take the consult flag themselves, as the isModoConsulta and
                // modoConsulta parameters below show.
                btRetencoes.Enabled = btAgropecuarios.Enabled = btAlterarItem.Enabled = true;
            }
        }

        /// <summary>
        /// A list of choices whose selection is bound to the view model's property.
        /// </summary>
        private ComboBox lista(object opcoes, string texto, string propriedade)
        {
            // DropDownList allows only listed options; ValueMember Id makes SelectedValue the
            // chosen option's Id, which is what the binding below exchanges with the view model.
            var combo = new ComboBox { Width = 320, DropDownStyle = ComboBoxStyle.DropDownList, DataSource = opcoes, DisplayMember = texto, ValueMember = "Id" };
            // Two-way: the combo starts on the view model's current Id, and OnPropertyChanged
            // pushes a new choice back as soon as the selection changes.
            combo.DataBindings.Add("SelectedValue", viewModel, propriedade, true, DataSourceUpdateMode.OnPropertyChanged);
            return combo;
        }

        /// <summary>
        /// The WPF control hosted, or the plain list where WPF cannot be loaded (Mono): the
        /// control is an optional part of the form.
        /// </summary>
        private static Control hospedaOuAlternativa(Func<Control> hospeda, Func<Control> alternativa)
        {
            // Any exception counts as failure. The WPF types are named only inside hospedaNatureza
            // and hospedaLocalDeEntrega, so a failure to load them arises when those methods are
            // compiled and called, inside this try, rather than when the constructor is compiled.
            try { return hospeda(); }
            catch (Exception) { return alternativa(); }
        }

        private Control hospedaNatureza()
            => new System.Windows.Forms.Integration.ElementHost { Width = 320, Height = 24, Child = new GarraNo.UserControls.NaturezaDaOperacaoUserControl(viewModel) };

        private Control hospedaLocalDeEntrega()
            => new System.Windows.Forms.Integration.ElementHost { Width = 320, Height = 24, Child = new GarraNo.UserControls.LocalDeEntregaUserControl(viewModel) };

        /// <summary>
        /// Shows the note's fields, items and totals again.
        /// </summary>
        private void mostraNota()
        {
            // ReadValue reloads each bound field from its data source, so values the view model
            // wrote into the note appear whether or not the note raised change notifications.
            foreach (var campo in new Control[] { tbNumero, tbSerie, dtEmissao, dtSaida, tbObservacoes })
                foreach (Binding ligacao in campo.DataBindings)
                    ligacao.ReadValue();
            var nota = viewModel.Nota;
            lbPedido.Text = nota.NumeroDoPedido ?? "(nenhum)";
            // Assigning the same list again would not rebind the grid, so clearing it first forces
            // the rows to be rebuilt from the current items.
            grid.DataSource = null;
            grid.DataSource = nota.Itens;
            lbTotais.Text = $"Produtos: {nota.ValorTotalDosProdutos:N2}   Líquido: {nota.ValorLiquido:N2}   Retenções: {nota.ValorTotalDasRetencoes:N2}   A receber: {nota.ValorTotalParaRecebimento:N2}   Parcelas: {nota.Duplicatas.Count}";
        }

        private NotaFiscalDeSaidaDTO.ItemDTO itemSelecionado() => grid.CurrentRow?.DataBoundItem as NotaFiscalDeSaidaDTO.ItemDTO;

        /// <summary>
        /// Stores the note through the view model; closes with OK when stored.
        /// </summary>
        public bool Salva()
        {
            if (!viewModel.Salva())
                return false;
            Fecha(true);
            return true;
        }

        /// <summary>
        /// Each callback opens a dialog owned by this form; the using block disposes the WinForms
        /// dialog, and true means it ended with OK.
        /// </summary>
        public bool EditaItem(NotaFiscalDeSaidaDTO.ItemDTO item, NotaFiscalDeSaidaDTO nota, InscricaoEstadualDTO inscricaoEstadual, bool modoConsulta)
        {
            using (var view = new ItemDeNotaFiscalDeSaidaView(item, nota, inscricaoEstadual, modoConsulta))
                return view.ShowDialog(this) == DialogResult.OK;
        }

        public bool EditaCliente(ClienteFornecedorDTO cliente)
        {
            using (var view = new ClienteFornecedorView(cliente, false))
                return view.ShowDialog(this) == DialogResult.OK;
        }

        public PedidosDeVendaDTO.Pedido SelecionaPedido(PedidosDeVendaDTO pedidos)
        {
            var view = new SelecaoDePedidoDeVendaView(pedidos);
            // The WPF window gets this form's handle as owner so it stays above it; WPF windows
            // are not disposable, so there is no using block.
            new WindowInteropHelper(view).Owner = Handle;
            // ShowDialog returns a nullable bool, so == true treats both false and null as not
            // chosen, giving null.
            return view.ShowDialog() == true ? view.PedidoSelecionado : null;
        }

        public bool EditaRegraDeParcelamento(RegraDeParcelamentoDTO regra)
        {
            var view = new RegraDeParcelamentoView(regra);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        public bool EditaJustificativa(JustificativaDTO justificativa)
        {
            var view = new JustificativaView(justificativa);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        public bool EditaRetencoes(List<NotaFiscalDeSaidaDTO.RetencaoDTO> retencoes, decimal baseDeCalculoDasRetencoes, bool isModoConsulta)
        {
            using (var view = new RetencoesEmNotaFiscalDeSaidaView(retencoes, baseDeCalculoDasRetencoes, isModoConsulta))
                return view.ShowDialog(this) == DialogResult.OK;
        }

        public PrevisaoDeContaAReceberDTO SelecionaPrevisao(List<PrevisaoDeContaAReceberDTO> previsoes)
        {
            // Each forecast becomes a choice captioned with its instalment number, due date as
            // dd/MM/yyyy and amount with two decimals, and carries the forecast itself in Objeto.
            var itens = previsoes.Select(p => new SelectableItem { Id = p.Id, Caption = $"{p.NumeroParcela} - {p.DataVencimento:dd/MM/yyyy} - {p.Valor:N2}", Objeto = p }).ToList();
            // Cancelling, or confirming with nothing selected, gives null; otherwise the forecast
            // kept in Objeto is returned.
            using (var view = new FSelecionaItem("Previsões do pedido", "A previsão escolhida passa a ser a parcela da nota.", itens, false))
                return view.ShowDialog(this) == DialogResult.OK ? view.ItemSelecionado?.Objeto as PrevisaoDeContaAReceberDTO : null;
        }

        public bool EditaDadosAgropecuarios(NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO dadosAgropecuarios, bool isModoConsulta)
        {
            var view = new DadosAgropecuariosNFeView(dadosAgropecuarios, isModoConsulta);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }

        public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta)
        {
            var view = new NaturezaDeOperacaoView(natureza, isModoConsulta);
            new WindowInteropHelper(view).Owner = Handle;
            return view.ShowDialog() == true;
        }
    }
}
