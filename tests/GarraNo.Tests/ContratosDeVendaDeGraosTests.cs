/*
 * Exercises the grain sale contract screens, view models, services and writers against a test
 * server that each test gets through the field below and releases in Dispose. Contracts are built
 * with ContratoDeVendaDeGraosViewModel and its instalment view model, with ViewDeTeste standing in
 * for the editor dialogs. Each edit is saved and then read back through Vendas or the VendasAPI
 * endpoint, so the assertions check what the server stored and not only what the view model holds.
 * Assertions such as two contracts in year 2, or contract 2 being priced to be fixed, rely on the
 * data the server starts with.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.entity;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using GarraNo.Views;
using GarraNo.Writers;
using GRBase.servicos;
using WebserviceClients.Services;
using Xunit;
using Contrato = DataTransfer.DTO.ContratosDeVendaDeGraosDTO.Contrato;

namespace GarraNo.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one collection one after another, so the servers of the
    /// classes that share "Servidor" never run at the same time.
    /// </summary>
    [Collection("Servidor")]
    public class ContratosDeVendaDeGraosTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// server, and Dispose disposes it when the test ends.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// Reads the contracts straight from the REST endpoint rather than through a view model, so
        /// a test can see what the server holds after a save or a delete.
        /// </summary>
        static System.Collections.Generic.List<Contrato> contratosDoAno(int idAnoAgricola)
            => WebserviceClients.Rest.RestClient.Get<ContratosDeVendaDeGraosDTO>("VendasAPI/ContratosDeVendaDeGraos", idAnoAgricola).Contratos;

        /// <summary>
        /// The list's new contract, as FContratosDeVendaDeGraos makes it, filled as a user would:
        /// 600 bags of soy at R$ 130.00, in two deliveries and two instalments.
        /// </summary>
        static ContratoDeVendaDeGraosViewModel novoContrato(ViewDeTeste editor)
        {
            // The fixed price type means an instalment's value is derived from the contract price
            // rather than typed; the save test checks this through the 39000 estimate.
            var contrato = new ContratoDeVendaDeGraosDTO { DataDoContrato = new DateTime(2025, 12, 1), Situacao = "Aguardando", Tipo = Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo };
            // VolumeNegociado is in kg: 36000 / 60 = 600 bags, which is the VolumeNegociadoSacas
            // that the save test reads back. The false argument opens the editor for change rather
            // than for consultation.
            var vm = new ContratoDeVendaDeGraosViewModel(editor, contrato, false)
            {
                IdAnoAgricola = 2, IdEmpresa = 1, IdUnidadeDeNegocio = 2, IdCliente = 2, IdItemDeEstoque = 1, Numero = "CV-100/2025",
                Criterio = "DESTINO", ResponsabilidadeDoFrete = "VENDEDOR", VolumeNegociado = 36000, PrecoDeVenda = 130m, LocalDeEntrega = "Porto de Santos"
            };
            // The two deliveries of 18000 add up to exactly the 36000 negotiated. The refusal test
            // raises the volume to 40000 to break this sum.
            contrato.Entregas.Add(new ContratoDeVendaDeGraosDTO.Entrega { DataInicial = new DateTime(2026, 3, 2), DataFinal = new DateTime(2026, 3, 31), Quantidade = 18000 });
            contrato.Entregas.Add(new ContratoDeVendaDeGraosDTO.Entrega { DataInicial = new DateTime(2026, 4, 1), DataFinal = new DateTime(2026, 4, 30), Quantidade = 18000 });
            // Each instalment goes through its own dialog view model, whose editor has to close
            // for the instalment to count. 18000 kg is 300 bags, and 300 × R$ 130 gives the 39000
            // estimate that the save test checks.
            foreach (var data in new[] { new DateTime(2026, 4, 15), new DateTime(2026, 5, 15) })
            {
                var parcela = new ContratoDeVendaDeGraosDTO.Parcela { Data = data };
                var editorDaParcela = new ViewDeTeste();
                new ParcelaDeContratoDeVendaDeGraosViewModel(editorDaParcela, contrato, parcela) { Quantidade = 18000 }.Salva();
                Assert.True(editorDaParcela.Fechada);
                vm.Parcelas.Add(parcela);
            }
            return vm;
        }

        [Fact]
        public void ListaOsContratosDoAnoComOsTotais()
        {
            // The screen first lists two contracts followed by a totals row, whose Numero is null.
            using (var tela = new FContratosDeVendaDeGraos())
            {
                tela.Show();
                // With searchAll set to true, Find also searches nested containers, and Single
                // fails unless exactly one control is named "grid".
                var grid = (DataGridView)tela.Controls.Find("grid", true).Single();
                var contratos = grid.Rows.Cast<DataGridViewRow>().Select(r => (Contrato)r.DataBoundItem).ToList();
                Assert.Equal(new[] { "CV-001/2025", "CV-002/2025", null }, contratos.Select(c => c.Numero));
                // The totals row is always last. ValorLiquidoRecebido 81377.08 comes back in the
                // balance test, as the amount subtracted from the negotiated value.
                var totais = contratos.Last();
                Assert.Equal(1500000, totais.VolumeNegociado);
                Assert.Equal(36850, totais.VolumeEntregue);
                Assert.Equal(36500, totais.VolumeEmTransito);
                Assert.Equal(1325000m, totais.ValorNegociado);
                Assert.Equal(81377.08m, totais.ValorLiquidoRecebido);

                // Changing the year reloads the grid: year 1 has one contract, so row 1 is its
                // totals row, and its volume is 120000.
                tela.IdAnoAgricola = 1;
                Assert.Equal(2, grid.Rows.Count);
                Assert.Equal(120000, ((Contrato)grid.Rows[1].DataBoundItem).VolumeNegociado);
            }
        }

        [Fact]
        public void IncluiAlteraConsultaEExcluiContratoComDuasEntregasEDuasParcelas()
        {
            var editor = new ViewDeTeste();
            var vm = novoContrato(editor);
            // A valid contract leaves no message and closes the editor. The save also gives the
            // DTO the Id that the rest of the test uses.
            vm.Salva();
            Assert.Null(editor.Mensagem);
            Assert.True(editor.Fechada);
            var id = vm.Contrato.Id;

            var salvo = Vendas.ConsultaContrato(null, id);
            Assert.Equal(2, salvo.Entregas.Count);
            // The estimates are rounded to two places before the comparison, because the division
            // of kg into bags can carry further digits.
            Assert.Equal(new[] { 39000m, 39000m }, salvo.Parcelas.Select(p => decimal.Round(p.ValorEstimado, 2)));
            Assert.Equal("Cooperativa Agroindustrial Vale Verde", salvo.NomeDoCliente);
            // The delivery place typed for the contract is expected to join the local cache of
            // delivery places.
            Assert.Contains("Porto de Santos", Facilities.Caches.CacheLocal.LocaisDeEntregaDeContratosDeVendaDeGraos);

            var alteracao = new ViewDeTeste();
            // The change starts from the DTO read back from the server, so it is a second,
            // independent edit of the stored contract.
            new ContratoDeVendaDeGraosViewModel(alteracao, salvo, false) { Observacoes = "Frete CIF" }.Salva();
            Assert.True(alteracao.Fechada);
            // Passing true opens the contract for consultation, and IsModoConsulta reflects that.
            var consulta = new ContratoDeVendaDeGraosViewModel(new ViewDeTeste(), Vendas.ConsultaContrato(null, id), true);
            Assert.True(consulta.IsModoConsulta);
            Assert.Equal("Frete CIF", consulta.Observacoes);
            Assert.Equal(600m, consulta.VolumeNegociadoSacas);
            // Opening the consultation screen and disposing it checks only that the view builds
            // from the stored contract.
            using (var tela = new ContratoDeVendaDeGraosView(consulta.Contrato, true)) tela.Show();

            Vendas.ExcluiContrato(null, id);
            // After the delete, the contract must no longer be among the server's contracts of
            // year 2.
            Assert.DoesNotContain(contratosDoAno(2), c => c.Id == id);
        }

        [Fact]
        public void ContratoSemClienteOuComEntregasQueNaoSomamOVolumeERecusado()
        {
            var editor = new ViewDeTeste();
            var vm = novoContrato(editor);
            // Three faults at once: no client, a volume of 40000 against deliveries that sum to
            // 36000, and the price-to-be-fixed type. All of the resulting messages must arrive
            // together in the one Mensagem.
            vm.IdCliente = 0;
            vm.VolumeNegociado = 40000;
            vm.Tipo = Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar;
            vm.Custos = 1200m;
            vm.Salva();
            foreach (var erro in new[] { "Cliente não informado!", "Quantidade das entregas diferente da quantidade contratada!", "Custo não informado!" })
                Assert.Contains(erro, editor.Mensagem);
            // Fechada stays null because the editor was never closed: it is neither accepted nor
            // cancelled.
            Assert.Null(editor.Fechada);
            // Nothing was saved, so year 2 still holds only its two contracts.
            Assert.Equal(2, contratosDoAno(2).Count);
        }

        [Fact]
        public void VencimentoEmFimDeSemanaEAjustadoCanceladoOuRecusado()
        {
            // 16 May 2026 is a Saturday, and two days later is Monday 18 May.
            var sabado = new DateTime(2026, 5, 16);
            // Returning null from the adjustment means the user cancelled it: the save stops
            // without closing the editor and without a message.
            var editor = new ViewDeTeste { AjusteDeVencimento = d => null };
            var vm = novoContrato(editor);
            vm.Parcelas[1].Data = sabado;
            vm.Salva();
            Assert.Null(editor.Fechada);
            Assert.Null(editor.Mensagem);

            // Returning the same weekend date leaves the due date unchanged, so the save is
            // refused with a message.
            editor.AjusteDeVencimento = d => d;
            vm.Salva();
            Assert.Equal("Vencimento em final de semana não permitido!", editor.Mensagem);

            // Moving the date two days later, to a Monday, lets the save go through; the stored
            // instalment carries the adjusted date.
            editor.AjusteDeVencimento = d => d.AddDays(2);
            vm.Salva();
            Assert.True(editor.Fechada);
            Assert.Equal(new DateTime(2026, 5, 18), Vendas.ConsultaContrato(null, vm.Contrato.Id).Parcelas[1].Data);
        }

        [Fact]
        public void EntregaEParcelaSemDadosSaoRecusadas()
        {
            // Valida gathers every fault of the delivery into a single Exception. Here the final
            // date comes before the initial date and the quantity is missing.
            var erro = Assert.Throws<Exception>(() => FEditaEntregaDeContratoDeVendaDeGraos.Valida(
                new ContratoDeVendaDeGraosDTO.Entrega { DataInicial = new DateTime(2026, 3, 2), DataFinal = new DateTime(2026, 3, 1) }));
            Assert.Contains("Data final anterior à data inicial!", erro.Message);
            Assert.Contains("Quantidade não informada!", erro.Message);

            var editor = new ViewDeTeste();
            var contrato = new ContratoDeVendaDeGraosDTO { Tipo = Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoAFixar };
            // With a price-to-be-fixed contract the estimated value is typed by the user, so its
            // field is enabled. The empty Parcela then lacks both a due date and a value.
            var vm = new ParcelaDeContratoDeVendaDeGraosViewModel(editor, contrato, new ContratoDeVendaDeGraosDTO.Parcela()) { Quantidade = 6000 };
            Assert.True(vm.IsValorEstimadoHabilitado);
            vm.Salva();
            Assert.Contains("Data de vencimento não informada!", editor.Mensagem);
            Assert.Contains("Valor não informado!", editor.Mensagem);
            Assert.Null(editor.Fechada);
        }

        /// <summary>
        /// The dialog shows the instalment it proposes in pt-BR ("50.000", "108.333,33") and saves
        /// it as shown; a fixed price contract's value is the dialog's, not typed.
        /// </summary>
        [Fact]
        public void ParcelaPropostaPeloDialogoESalvaComoMostrada()
        {
            var contrato = new ContratoDeVendaDeGraosDTO { Tipo = Constants.Constants.TipoDeContratoDeVendaDeGraos.PrecoFixo, PrecoDeVenda = 130m };
            // 50000 kg is 833.33 bags, and 833.33 × R$ 130 gives 108333.33. Going through the
            // pt-BR text boxes and back must keep both numbers unchanged.
            var parcela = new ContratoDeVendaDeGraosDTO.Parcela { Data = new DateTime(2026, 5, 15), Quantidade = 50000, ValorEstimado = 108333.33m };
            using (var tela = new ParcelaDeContratoDeVendaDeGraosView(contrato, parcela))
            {
                tela.Show();
                // Clicking the AcceptButton acts as the user pressing OK, and it has to leave
                // DialogResult at OK.
                tela.AcceptButton.PerformClick();
                Assert.Equal(DialogResult.OK, tela.DialogResult);
            }
            Assert.Equal(50000, parcela.Quantidade);
            Assert.Equal(108333.33m, parcela.ValorEstimado);
        }

        [Fact]
        public void FixacoesEBalancoDeContratoComPrecoAFixar()
        {
            // Contract 2 is the price-to-be-fixed one: two price fixings, the first at 58, the
            // last for 300000.
            var aFixar = Vendas.ConsultaContrato(null, 2);
            var fixacoes = FFixacoesDePreco.Fixacoes(aFixar);
            Assert.Equal(2, fixacoes.Count);
            Assert.Equal(58m, fixacoes[0].Preco);
            Assert.Equal(300000, fixacoes.Last().Quantidade);
            var balanco = FBalancoDeContratoDeVendaDeGraos.Balanco(aFixar);
            Assert.Equal(900000, balanco.Single(l => l.Descricao == "Saldo a entregar").Quantidade);
            // Both screens are only opened and disposed, which checks that they build for this
            // contract.
            using (var tela = new FFixacoesDePreco(aFixar)) tela.Show();
            using (var tela = new FBalancoDeContratoDeVendaDeGraos(aFixar)) tela.Show();

            balanco = FBalancoDeContratoDeVendaDeGraos.Balanco(Vendas.ConsultaContrato(null, 1));
            Assert.Equal(36850, balanco.Single(l => l.Descricao == "Entregue").Quantidade);
            Assert.Equal(81708.33m, balanco.Single(l => l.Descricao == "Faturado").Valor);
            // The amount still to receive is the negotiated value less the net received, the same
            // two figures that the list's totals row shows.
            Assert.Equal(1325000m - 81377.08m, balanco.Single(l => l.Descricao == "Saldo a receber").Valor);
        }

        /// <summary>
        /// Stands in for the receivable dialog. Every receivable it is asked to edit gets a
        /// principal of 700000, is saved directly through Financeiro2, and is reported as accepted.
        /// </summary>
        class PrevisoesDeTeste : ViewDeTeste, IContasAReceberDeContratoDeVendaDeGraosView
        {
            public bool EditaContaAReceber(ContaAReceber contaAReceber, bool isModoConsulta)
            {
                contaAReceber.ValorPrincipal = 700000m;
                Financeiro2.SalvaContaAReceber(null, contaAReceber);
                return true;
            }
        }

        [Fact]
        public void GeraListaAlteraEExcluiPrevisoesFinanceiras()
        {
            // Generating the forecasts for contract 1 produces instalments 1/2 and 2/2 and a
            // totals row, whose NumeroParcela is null.
            Vendas.GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos(null, 1);
            var view = new PrevisoesDeTeste();
            var vm = new ContasAReceberDeContratoDeVendaDeGraosViewModel(view, 1);
            Assert.Equal(new[] { "1/2", "2/2", null }, vm.ContasAReceber.Select(c => c.NumeroParcela));
            Assert.Equal(1325000m, vm.ContasAReceber.Last().ValorPrincipal);
            using (var tela = new ContasAReceberDeContratoDeVendaDeGraosView(1)) tela.Show();

            // Altera(0) sets the first instalment to 700000 through PrevisoesDeTeste, and
            // Exclui(1) removes the second, so the total drops to 700000.
            vm.Altera(0);
            vm.Exclui(1);
            Assert.Equal(700000m, vm.ContasAReceber.Last().ValorPrincipal);
            // A new view model reads the receivables from the server again, which shows that both
            // changes were stored.
            Assert.Equal(700000m, new ContasAReceberDeContratoDeVendaDeGraosViewModel(view, 1).ContasAReceber.Last().ValorPrincipal);

            // Contract 2 has an instalment without an estimated value, so its forecasts are
            // refused.
            var erro = Assert.Throws<Exception>(() => Vendas.GeraPrevisoesFinanceirasDeContratoDeVendaDeGraos(null, 2));
            Assert.StartsWith("Vencimento sem valor estimado", erro.Message);
        }

        [Fact]
        public void VinculaCompraAoContrato()
        {
            var servicos = new ServicosDeTeste();
            var vm = new SelecaoDeComprasAVincularAContratosDeVendaViewModel(servicos, Vendas.ListaComprasAVincularAContratosDeVenda(null, 1));
            Assert.Equal(2, vm.ComprasAVincularVM.Count);
            // With nothing marked, the selection cannot finish, and the error is made visible.
            Assert.False(vm.FinalizaSelecao());
            Assert.Equal("Visible", vm.VisibilidadeErro);

            // ComutaMarcacao toggles the mark on row 0, and with one row marked the selection can
            // finish.
            vm.ComutaMarcacao(0);
            Assert.True(vm.FinalizaSelecao());
            var compra = vm.ComprasSelecionadas.Single();
            var contrato = Vendas.ConsultaContrato(null, 1);
            // The link is added to the DTO before the editor view model is built, and that view
            // model then shows the price per 60 kg bag as 128.
            contrato.ComprasVinculadas.Add(new ContratoDeVendaDeGraosDTO.CompraVinculada { IdContrato = 1, IdOrdem = compra.IdOrdem, IdItemDeOrdem = compra.IdItemDeOrdem, Quantidade = compra.Quantidade, Valor = compra.Valor });
            var editor = new ViewDeTeste();
            var editorVM = new ContratoDeVendaDeGraosViewModel(editor, contrato, false);
            Assert.Equal(128m, editorVM.ComprasVinculadas.Last().PrecoPorSaca60Kg);
            editorVM.Salva();
            Assert.True(editor.Fechada);
            // Once the contract is saved, the linked purchase leaves the list, and only one
            // purchase remains to be linked.
            Assert.Single(Vendas.ListaComprasAVincularAContratosDeVenda(null, 1).Itens);
        }

        [Fact]
        public void AnexaDocumentoAoContrato()
        {
            var arquivo = Path.GetTempFileName();
            File.WriteAllText(arquivo, "contrato assinado");
            // The file is sent under the document type and contract Id 2. The list's
            // NumeroDeArquivos then counts it, and its content comes back unchanged.
            ImportadorDeDocumentosCompartilhados.Envia(null, "Contrato de Venda de Grãos", 2, arquivo);
            Assert.Equal(1, contratosDoAno(2).Single(c => c.Id == 2).NumeroDeArquivos);
            var documento = Administracao.ListaDocumentosCompartilhados(null, "Contrato de Venda de Grãos", 2).Single();
            // File.WriteAllText writes UTF-8 by default, so decoding the stored bytes as UTF-8
            // gives back the same text.
            Assert.Equal("contrato assinado", System.Text.Encoding.UTF8.GetString(Administracao.ConsultaDocumentoCompartilhado(null, documento.Id).Conteudo));
        }

        [Fact]
        public void EscreveOContratoEmPdfEEmExcel()
        {
            var contrato = Vendas.ConsultaContrato(null, 1);
            var pdf = new iTextSharp.text.pdf.PdfReader(ContratoDeVendaDeGraosPdfWriter.Write(contrato).ToArray());
            // The contract number must appear in the first page's content stream, read as ASCII.
            Assert.Contains("CV-001/2025", System.Text.Encoding.ASCII.GetString(pdf.GetPageContent(1)));

            // Write returns the path of the workbook. The check reads the first cell of the
            // sheet's third row, since NPOI counts rows from zero.
            var xlsx = new ContratoDeVendaDeGraoExcelWriter().Write(contrato, "contrato");
            using (var arquivo = File.OpenRead(xlsx))
            {
                var planilha = new NPOI.XSSF.UserModel.XSSFWorkbook(arquivo).GetSheet("Contrato");
                Assert.Equal("Código do Contrato: CV-001/2025", planilha.GetRow(2).GetCell(0).StringCellValue);
            }
        }
    }
}
