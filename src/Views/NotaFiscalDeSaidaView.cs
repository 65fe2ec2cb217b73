using DataTransfer.DTO;
using Facilities.Caches;
using Facilities.classes;
using GarraNo.Interfaces;
using GRBase.BusinessRules;
using GRBase.generico;
using GRBase.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Interop;
using WebserviceClients.Services;

namespace GarraNo.Views
{
    /// <summary>
    /// The note editor in its plainest form: the header's number, series, dates and remarks, the
    /// items (removed here; included and altered through the item editor, not in the build yet),
    /// the totals and the withholdings, saved through the server.
    /// </summary>
    public class NotaFiscalDeSaidaView : GenericFormModal, INotaFiscalDeSaidaView
    {
        private readonly NotaFiscalDeSaidaDTO nota;
        private readonly TextBox tbNumero = new TextBox { Width = 90 };
        private readonly TextBox tbSerie = new TextBox { Width = 50 };
        private readonly DateTimePicker dtEmissao = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly DateTimePicker dtSaida = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100 };
        private readonly TextBox tbObservacoes = new TextBox { Width = 560 };
        private readonly DataGridView grid = new DataGridView { Name = "grid", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AutoGenerateColumns = false };
        private readonly Label lbTotais = new Label { Dock = DockStyle.Bottom, Height = 24 };

        public NotaFiscalDeSaidaView(NotaFiscalDeSaidaDTO nota, bool isModoConsulta)
        {
            this.nota = nota;
            Text = "Nota fiscal de saída";
            Width = 760;
            Height = 480;

            var cabecalho = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 92 };
            cabecalho.Controls.Add(new Label { AutoSize = true, Text = $"Empresa: {nota.NomeDaEmpresa}   Cliente: {nota.NomeDoCliente}   Natureza: {nota.NaturezaDeOperacao?.Descricao}" });
            cabecalho.SetFlowBreak(cabecalho.Controls[0], true);
            foreach (var (rotulo, controle) in new (string, Control)[] { ("Número", tbNumero), ("Série", tbSerie), ("Emissão", dtEmissao), ("Saída", dtSaida), ("Observações", tbObservacoes) })
            {
                cabecalho.Controls.Add(new Label { AutoSize = true, Text = rotulo, Padding = new Padding(0, 6, 0, 0) });
                cabecalho.Controls.Add(controle);
            }

            foreach (var (titulo, propriedade) in new[] { ("Produto", "Discriminacao"), ("Unid.", "AbreviaturaDaUnidadeDeMedida"), ("Quantidade", "Quantidade"), ("Valor unitário", "ValorUnitario"), ("Valor total", "ValorTotal"), ("Valor líquido", "ValorLiquido") })
            {
                grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = titulo, DataPropertyName = propriedade, Width = 110 });
            }

            var botoes = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var btCancelar = new Button { Text = "Cancelar", DialogResult = DialogResult.Cancel };
            var btSalvar = new Button { Text = "Salvar" };
            var btRetencoes = new Button { Text = "Retenções...", AutoSize = true };
            var btIncluirItem = new Button { Text = "Incluir item...", AutoSize = true };
            var btAlterarItem = new Button { Text = "Alterar item...", AutoSize = true };
            var btExcluirItem = new Button { Text = "Excluir item", AutoSize = true };
            btIncluirItem.Click += (s, e) => EditaItens(true, false);
            btAlterarItem.Click += (s, e) => EditaItens(false, false);
            btExcluirItem.Click += (s, e) => EditaItens(false, true);
            btSalvar.Click += (s, e) => Salva();
            btRetencoes.Click += (s, e) => { if (EditaRetencoes(nota.Retencoes, nota.ValorLiquido, isModoConsulta)) MostraTotais(); };
            var btAgropecuarios = new Button { Text = "Dados agropecuários...", AutoSize = true };
            btAgropecuarios.Click += (s, e) =>
            {
                var dados = nota.DadosAgropecuarios ?? new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO();
                if (EditaDadosAgropecuarios(dados, isModoConsulta))
                    nota.DadosAgropecuarios = dados;
            };
            botoes.Controls.AddRange(new Control[] { btCancelar, btSalvar, btAgropecuarios, btRetencoes, btExcluirItem, btAlterarItem, btIncluirItem });
            CancelButton = btCancelar;

            Controls.Add(grid);
            Controls.Add(cabecalho);
            Controls.Add(lbTotais);
            Controls.Add(botoes);

            tbNumero.Text = nota.NumeroNotaFiscal;
            tbSerie.Text = nota.SerieNotaFiscal;
            dtEmissao.Value = nota.DataDeEmissao == default ? DateTime.Today : nota.DataDeEmissao;
            dtSaida.Value = nota.DataDeSaida == default ? DateTime.Today : nota.DataDeSaida;
            tbObservacoes.Text = nota.Observacoes;
            nota.Retencoes = nota.Retencoes ?? new List<NotaFiscalDeSaidaDTO.RetencaoDTO>();
            grid.DataSource = nota.Itens;
            MostraTotais();

            if (isModoConsulta)
            {
                AplicaModoConsulta();
                btRetencoes.Enabled = true;
                btAgropecuarios.Enabled = true;
            }
        }

        /// <summary>
        /// Totals the note; the withholdings follow their percentages when the items change, and
        /// otherwise keep the values edited in their dialog.
        /// </summary>
        private void MostraTotais(bool recalculaRetencoes = false)
        {
            nota.Itens.ForEach(ItemDeNotaFiscalDeSaidaBR.Calcula);
            NotaFiscalDeSaidaBR.Totaliza(nota);
            if (recalculaRetencoes)
                NotaFiscalDeSaidaBR.CalculaRetencoes(nota);
            else
                nota.ValorTotalDasRetencoes = nota.Retencoes.Sum(r => r.Valor);
            NotaFiscalDeSaidaBR.CalculaValorTotalParaRecebimento(nota);
            lbTotais.Text = $"Produtos: {nota.ValorTotalDosProdutos:N2}   Líquido: {nota.ValorLiquido:N2}   Retenções: {nota.ValorTotalDasRetencoes:N2}   A receber: {nota.ValorTotalParaRecebimento:N2}";
        }

        /// <summary>
        /// Takes the header into the note, totals it and stores it; closes with OK when stored.
        /// </summary>
        public bool Salva()
        {
            try
            {
                showWaitCursor();
                nota.NumeroNotaFiscal = string.IsNullOrWhiteSpace(tbNumero.Text) ? null : tbNumero.Text.Trim();
                nota.SerieNotaFiscal = tbSerie.Text.Trim();
                nota.DataDeEmissao = dtEmissao.Value.Date;
                nota.DataDeSaida = dtSaida.Value.Date;
                nota.Observacoes = tbObservacoes.Text;
                MostraTotais();
                NotaFiscalDeSaidaBR.RecalculaDuplicatas(nota);

                var id = Vendas.SalvaNotaFiscalDeSaida(Login.SessionId, nota);
                nota.Id = id.Id;
                nota.TimeStamp = id.TimeStamp;
                Fecha(true);
                return true;
            }
            catch (Exception e)
            {
                showMessage(e);
                return false;
            }
            finally
            {
                showDefaultCursor();
            }
        }

        /// <summary>
        /// The item editor (ItemDeNotaFiscalDeSaidaView) is not in the build yet: it compiles, but
        /// the stand-in server lacks the routes it reads when it opens.
        /// </summary>
        public bool EditaItem(NotaFiscalDeSaidaDTO.ItemDTO item, NotaFiscalDeSaidaDTO nota, InscricaoEstadualDTO inscricaoEstadual, bool modoConsulta)
        {
            using (var view = new ItemDeNotaFiscalDeSaidaView(item, nota, inscricaoEstadual, modoConsulta))
                return view.ShowDialog(this) == DialogResult.OK;
        }

        /// <summary>
        /// Includes (a new item), alters (the selected one) or removes the selected item, then
        /// shows the items and totals again.
        /// </summary>
        private void EditaItens(bool inclui, bool remove)
        {
            var selecionado = grid.CurrentRow?.DataBoundItem as NotaFiscalDeSaidaDTO.ItemDTO;
            var inscricao = CacheLocal.InscricoesEstaduais.FirstOrDefault(i => i.Id == nota.IdInscricaoEstadual);

            if (inclui)
            {
                var item = new NotaFiscalDeSaidaDTO.ItemDTO { ItemDeEstoque = new NotaFiscalDeSaidaDTO.ItemDeEstoqueDTO() };
                if (!EditaItem(item, nota, inscricao, false))
                    return;
                nota.Itens.Add(item);
            }
            else if (selecionado == null)
            {
                return;
            }
            else if (remove)
            {
                nota.Itens.Remove(selecionado);
            }
            else if (!EditaItem(selecionado, nota, inscricao, false))
            {
                return;
            }

            grid.DataSource = null;
            grid.DataSource = nota.Itens;
            MostraTotais(true);
        }

        public PedidosDeVendaDTO.Pedido SelecionaPedido(PedidosDeVendaDTO pedidos)
        {
            var view = new SelecaoDePedidoDeVendaView(pedidos);
            new WindowInteropHelper(view).Owner = Handle;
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

        /// <summary>
        /// The forecasts carry nothing to choose by yet, so none is chosen.
        /// </summary>
        public PrevisaoDeContaAReceberDTO SelecionaPrevisao(List<PrevisaoDeContaAReceberDTO> previsoes) => null;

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
