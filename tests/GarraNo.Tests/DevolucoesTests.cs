using System;
using System.Linq;
using GarraNo.ViewModels;
using GRBase;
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
            public override void ShowError(Exception ex) => Mensagem = ex.Message;
            public override void ShowWaitCursor() { }
            public override void ShowDefaultCursor() { }
        }

        [Fact]
        public void SelecionaNotaDeCompra()
        {
            var servicos = new ServicosDaSelecao();
            var vm = new SelecaoDeNotaFiscalDeCompraViewModel(servicos, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));

            // Only the notes with an access key (a return note refers to it).
            var nota = vm.Notas.Single();
            Assert.Equal(1520, nota.Numero);
            Assert.Equal("Corretora Safra Boa Ltda", nota.Emitente);
            Assert.Equal(9000m, nota.Valor);

            vm.NotasSelecionadas = vm.Notas.ToList();
            Assert.True(vm.AplicaSelecao());
            var compra = vm.NotaSelecionada;
            Assert.Equal("51261212345678000195550010000015201000015207", compra.ChaveDeAcesso);
            Assert.Equal(1, compra.Empresa.Id);
            Assert.Equal(new[] { "SOJA EM GRAOS", "SEMENTE DE SOJA" }, compra.Itens.Select(i => i.Especificacoes));

            vm.DataInicial = "01/01/2027";
            Assert.Empty(vm.Notas);
        }

        [Fact]
        public void RecusaSemNotaSelecionada()
        {
            var servicos = new ServicosDaSelecao();
            var vm = new SelecaoDeNotaFiscalDeCompraViewModel(servicos, new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));

            Assert.False(vm.AplicaSelecao());
            Assert.Equal("Nenhuma nota selecionada!", servicos.Mensagem);
        }
    }
}
