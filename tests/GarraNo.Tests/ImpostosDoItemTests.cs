using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.ViewModels;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class ImpostosDoItemTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        static string erro(GRBase.viewModel.VmBase vm, string campo) => vm.GetErrors(campo)?.Cast<string>().FirstOrDefault();

        [Fact]
        public void Ipi_editado_calcula_o_valor_da_base_e_da_aliquota()
        {
            var ipi = new IpiDTO { BaseCalculoIpi = 1000.25M };
            var vm = new IpiViewModel(ipi, false) { CstIpi = "50", AliquotaIpi = 5 };

            Assert.True(vm.Salva());
            Assert.Equal(50.01M, ipi.ValorIpi);
            Assert.Equal("50", ipi.CstIpi);

            vm.RemoveCstIpi();
            Assert.Null(ipi.CstIpi);
        }

        [Fact]
        public void Ipi_recusa_aliquota_fora_de_0_a_50_e_base_negativa()
        {
            var vm = new IpiViewModel(new IpiDTO { BaseCalculoIpi = 100 }, false) { AliquotaIpi = 50.01M };
            Assert.False(vm.Salva());
            Assert.Equal("Máximo 50%", erro(vm, "AliquotaIpi"));

            vm.AliquotaIpi = -1;
            Assert.False(vm.Salva());
            Assert.Equal("Mínimo 0%", erro(vm, "AliquotaIpi"));

            vm.AliquotaIpi = 50;
            vm.BaseCalculoIpi = -0.01M;
            Assert.False(vm.Salva());
            Assert.Null(erro(vm, "AliquotaIpi"));
            Assert.Equal("Valor negativo", erro(vm, "BaseCalculoIpi"));
        }

        [Fact]
        public void Retencoes_calculadas_da_percentagem_e_somadas()
        {
            var retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO>
            {
                new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = "Funrural" },
                new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = "Senar" }
            };
            var vm = new RetencoesEmNotaFiscalDeSaidaViewModel(new ViewDeTeste(), retencoes, 1000, false);

            vm.Retencoes[0].Percentagem = 1.5M;
            vm.Retencoes[1].Percentagem = 0.2M;
            vm.Retencoes[1].Valor = 2.5M;

            Assert.Equal(15M, retencoes[0].Valor);
            Assert.Equal(2.5M, retencoes[1].Valor);
            Assert.Equal(17.5M, vm.ValorRetencaoCalculada);
        }
    }
}
