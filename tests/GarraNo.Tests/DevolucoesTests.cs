/*
 * Tests the return note flow: picking a purchase note in a date range, then issuing a return note
 * from it and reading back what the server stored. The note list and its test view come from
 * NotasFiscaisDeSaidaTests; their callbacks save the note in the editor and supply the picked
 * purchase. Each test gets its own test server, which Dispose releases.
 */
using System;
using System.Linq;
using GarraNo.ViewModels;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using GRBase;
using WebserviceClients.Rest;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class DevolucoesTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// The picker's ViewServices: records the last message instead of showing it.
        /// </summary>
        class ServicosDaSelecao : ViewServices
        {
            public string Mensagem;
            /// <summary>
            /// Keeps only the last error's text, which RecusaSemNotaSelecionada compares; the
            /// cursor calls do nothing.
            /// </summary>
            public override void ShowError(Exception ex) => Mensagem = ex.Message;
            public override void ShowWaitCursor() { }
            public override void ShowDefaultCursor() { }
        }

        [Fact]
        public void SelecionaNotaDeCompra()
        {
            var servicos = new ServicosDaSelecao();
            // The picker lists the purchase notes of December 2026.
            var vm = new SelecaoDeNotaFiscalDeCompraViewModel(servicos, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));

            // Only the notes with an access key (a return note refers to it).
            var nota = vm.Notas.Single();
            Assert.Equal(1520, nota.Numero);
            Assert.Equal("Corretora Safra Boa Ltda", nota.Emitente);
            Assert.Equal(9000m, nota.Valor);

            // Selecting every listed note works here only because a single note qualifies.
            vm.NotasSelecionadas = vm.Notas.ToList();
            Assert.True(vm.AplicaSelecao());
            var compra = vm.NotaSelecionada;
            // The access key is the one the return note later references.
            Assert.Equal("51261212345678000195550010000015201000015207", compra.ChaveDeAcesso);
            Assert.Equal(1, compra.Empresa.Id);
            Assert.Equal(new[] { "SOJA EM GRAOS", "SEMENTE DE SOJA" }, compra.Itens.Select(i => i.Especificacoes));

            // Setting the start date as text moves the range past the note's date, so the list
            // empties.
            vm.DataInicial = "01/01/2027";
            Assert.Empty(vm.Notas);
        }

        /// <summary>
        /// The list's return note: the purchase note picked, the return note built from it and
        /// saved by the note editor, the supplier as its client and the purchase note referenced.
        /// </summary>
        [Fact]
        public void EmiteNotaDeDevolucao()
        {
            // The Compra callback runs the same picker and returns null when nothing is applied,
            // so the return note is built from the purchase note selected.
            var view = new NotasFiscaisDeSaidaTests.NotasDeTeste
            {
                // The user picks the nature of operation in the note editor.
                Nota = nota => { nota.NaturezaDeOperacao = CacheLocal.NaturezasDeOperacoes.First(); return NotasFiscaisDeSaidaTests.salva(nota); },
                Compra = () =>
                {
                    var selecao = new SelecaoDeNotaFiscalDeCompraViewModel(new ServicosDaSelecao(), new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
                    selecao.NotasSelecionadas = selecao.Notas.ToList();
                    return selecao.AplicaSelecao() ? selecao.NotaSelecionada : null;
                }
            };
            var vm = NotasFiscaisDeSaidaTests.lista(view);
            var antes = vm.Notas.Count;
            vm.EmiteNotaDeDevolucao();
            Assert.Null(view.Mensagem);
            Assert.Equal(antes + 1, vm.Notas.Count);

            // The new note is read from index antes - 1, the second to last entry of the grown
            // list.
            var gravada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", vm.Notas[antes - 1].Id);
            // Finalidade marks the note as a return.
            Assert.Equal(FinalidadeDeNFeVO.Devolucao.Codigo, gravada.Finalidade);
            // The purchase note's access key is the note's only reference.
            Assert.Equal("51261212345678000195550010000015201000015207", gravada.NotasReferenciadas.Single().ChaveDeAcesso);
            // The supplier of the purchase becomes the return note's client.
            Assert.Equal("Corretora Safra Boa Ltda", gravada.NomeDoCliente);
            Assert.Equal(new[] { "SOJA EM GRAOS", "SEMENTE DE SOJA" }, gravada.Itens.Select(i => i.Especificacoes));
            Assert.Equal(9000m, gravada.ValorLiquido);
        }

        [Fact]
        public void RecusaSemNotaSelecionada()
        {
            var servicos = new ServicosDaSelecao();
            var vm = new SelecaoDeNotaFiscalDeCompraViewModel(servicos, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));

            // Applying with nothing selected fails and reports the error through ShowError.
            Assert.False(vm.AplicaSelecao());
            Assert.Equal("Nenhuma nota selecionada!", servicos.Mensagem);
        }
    }
}
