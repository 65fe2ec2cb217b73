/*
 * Exercises the item-tax editors against the test server: the IPI and IS view models, the
 * withholdings screen, the IBS/CBS dialog fed by the calculator, and the agricultural data editor.
 * Each test builds a view model on a DTO and sets properties as a user would. It then checks both
 * the view model's figures and what reached the DTO, and Salva decides whether the input passes
 * validation. Where a view model reports through its own services, a recording object is put into
 * its private viewServices field by reflection right after construction, so the test can read the
 * messages back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.ViewModels;
using GRBase;
using GRIbsCbs.CalculadoraIbsCbs;
using Newtonsoft.Json;
using Xunit;
using static DataTransfer.DTO.IbsCbsIsDTO;

namespace GarraNo.Tests
{
    /// <summary>
    /// Sharing the "Servidor" collection makes xUnit run these tests one at a time with the other
    /// classes in it. xUnit also builds a new instance per test, so each test gets its own
    /// ServidorDeTeste, released by Dispose.
    /// </summary>
    [Collection("Servidor")]
    public class ImpostosDoItemTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// Returns the first message recorded for a property through GetErrors, or null when the
        /// property has none.
        /// </summary>
        static string erro(GRBase.viewModel.VmBase vm, string campo) => vm.GetErrors(campo)?.Cast<string>().FirstOrDefault();

        [Fact]
        public void Ipi_editado_calcula_o_valor_da_base_e_da_aliquota()
        {
            // Worked value: 5% of 1000.25 is 50.0125, asserted as 50.01, so the stored value is
            // kept to two places.
            var ipi = new IpiDTO { BaseCalculoIpi = 1000.25M };
            var vm = new IpiViewModel(ipi, false) { CstIpi = "50", AliquotaIpi = 5 };

            Assert.True(vm.Salva());
            Assert.Equal(50.01M, ipi.ValorIpi);
            Assert.Equal("50", ipi.CstIpi);

            // Removing the CST clears it on the DTO as well, not only on the view model.
            vm.RemoveCstIpi();
            Assert.Null(ipi.CstIpi);
        }

        [Fact]
        public void Ipi_recusa_aliquota_fora_de_0_a_50_e_base_negativa()
        {
            // The rate is bounded to 0..50 inclusive: 50.01 fails with the maximum message and -1
            // with the minimum one. 50 itself passes, as the null AliquotaIpi error in the last
            // step shows.
            var vm = new IpiViewModel(new IpiDTO { BaseCalculoIpi = 100 }, false) { AliquotaIpi = 50.01M };
            Assert.False(vm.Salva());
            Assert.Equal("Máximo 50%", erro(vm, "AliquotaIpi"));

            vm.AliquotaIpi = -1;
            Assert.False(vm.Salva());
            Assert.Equal("Mínimo 0%", erro(vm, "AliquotaIpi"));

            vm.AliquotaIpi = 50;
            // A base one cent below zero is enough to fail, and the error sits on BaseCalculoIpi
            // alone.
            vm.BaseCalculoIpi = -0.01M;
            Assert.False(vm.Salva());
            Assert.Null(erro(vm, "AliquotaIpi"));
            Assert.Equal("Valor negativo", erro(vm, "BaseCalculoIpi"));
        }

        [Fact]
        public void Retencoes_calculadas_da_percentagem_e_somadas()
        {
            // Two withholdings on a total of 1000, the view's second argument.
            var retencoes = new List<NotaFiscalDeSaidaDTO.RetencaoDTO>
            {
                new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = "Funrural" },
                new NotaFiscalDeSaidaDTO.RetencaoDTO { NomeDaRetencao = "Senar" }
            };
            // The form is shown so its grid gets bound; the using block disposes it at the end.
            using (var tela = new GarraNo.Views.RetencoesEmNotaFiscalDeSaidaView(retencoes, 1000, false))
            {
                tela.Show();
                // grid and viewModel are private fields of the form, read by reflection.
                var campo = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
                var grid = (System.Windows.Forms.DataGridView)tela.GetType().GetField("grid", campo).GetValue(tela);
                var vm = (RetencoesEmNotaFiscalDeSaidaViewModel)tela.GetType().GetField("viewModel", campo).GetValue(tela);
                Assert.Equal(2, grid.Rows.Count);

                // Worked values: 1.5% of 1000 gives 15, written straight into the first DTO. 0.2%
                // would give 2 for the second, but the value typed afterwards, 2.5, is what stays,
                // so the total is 15 + 2.5 = 17.5.
                vm.Retencoes[0].Percentagem = 1.5M;
                vm.Retencoes[1].Percentagem = 0.2M;
                vm.Retencoes[1].Valor = 2.5M;

                Assert.Equal(15M, retencoes[0].Valor);
                Assert.Equal(2.5M, retencoes[1].Valor);
                Assert.Equal(17.5M, vm.ValorRetencaoCalculada);
            }
        }
    
        /// <summary>
        /// The IBS/CBS dialog's view model shows its messages through a ViewServices of its own.
        /// </summary>
        class Servicos : ViewServices
        {
            /// <summary>
            /// Last message passed to ShowError; it stays null until one is shown.
            /// </summary>
            public string Mensagem;
            public override void ShowError(string mensagem) => Mensagem = mensagem;
            /// <summary>
            /// Cursor changes are ignored, since nothing is on screen.
            /// </summary>
            public override void ShowWaitCursor() { }
            public override void ShowDefaultCursor() { }
        }

        /// <summary>
        /// Builds the dialog's view model for one item of quantity 10 on the given base. It
        /// replaces the private viewServices with a Servicos so that ShowError lands in Mensagem,
        /// and the tuple hands both back to the test.
        /// </summary>
        static (IBSCBSViewModel, Servicos) editorDeIbsCbs(IbsCbsDTO imposto, decimal baseCalculo)
        {
            // The calculator parameters carry the place and issue time of the note and a single
            // item numbered 1.
            var parametros = new ParametrosCalculoDTO
            {
                municipio = 5300108, uf = "DF", dataHoraEmissao = "2026-03-02T10:00:00-03:00",
                itens = new List<ParametrosCalculoDTO.ItemDTO> { new ParametrosCalculoDTO.ItemDTO { numero = 1, baseCalculo = baseCalculo, quantidade = 10, unidade = "SC" } }
            };
            var vm = new IBSCBSViewModel(imposto, parametros, false);
            var servicos = new Servicos();
            typeof(IBSCBSViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);
            return (vm, servicos);
        }

        /// <summary>
        /// The base asked of the calculator, then the taxes of a reduced class (60%) at 2026's
        /// rates; a deferral closes locally, a new base is calculated again.
        /// </summary>
        [Fact]
        public void IbsCbs_calculado_pela_calculadora_e_fechado_no_dialogo()
        {
            // The asserted 1000 matches 1000 of goods plus 100 of freight less 100 of ICMS; the
            // negative-base case further down takes ICMS off in the same way.
            var baseCalculo = IbsCbsHelper.CalculaBaseDeCalculo(new ParametrosBaseDeCalculoIbsCbsDTO { valorBem = 1000, frete = 100, icms = 100, anoFatoGerador = 2026 });
            Assert.Equal(1000M, baseCalculo);

            var imposto = new IbsCbsDTO();
            var (vm, servicos) = editorDeIbsCbs(imposto, baseCalculo);
            // Setting the CST and then its class triggers the calculation, and a null Mensagem
            // means the calculator answered without error.
            vm.IdCst = 2;
            vm.IdClassTribIbsCbs = 2;

            Assert.Null(servicos.Mensagem);
            // Worked values on base 1000: IBS UF at 0.04% is 0.40, and CBS is 3.60, which is
            // 0.36%. The regular-pair test gets 1.00 and 9.00 on the same base, so both rates here
            // are cut by 60%. The total is 0.40 + 3.60 = 4.00.
            Assert.Equal(0.04M, vm.AliquotaEfetivaIbsUf);
            Assert.Equal(0.40M, vm.ValorIbsUf);
            Assert.Equal(3.60M, vm.ValorCbs);
            Assert.Equal(4.00M, vm.ValorIbsCbs);

            // The deferral is worked out in the dialog: 50% of 3.60 is 1.80, which leaves 4.00 −
            // 1.80 = 2.20.
            vm.PercDiferimentoCbs = 50;
            Assert.Equal(1.80M, vm.ValorDiferimentoCbs);
            Assert.Equal(2.20M, vm.ValorIbsCbs);

            // A new base goes back to the calculator: 0.36% of 2000 is 7.20. That value is now on
            // the DTO itself, together with the code of the chosen CST id.
            vm.ValorBcIbsCbs = 2000;
            Assert.Equal(7.20M, imposto.IbsCbsRegimeGeral.Cbs.ValorTributo);
            Assert.Equal("200", imposto.SituacaoTributaria.Cst);
            Assert.True(vm.Salva());
        }

        /// <summary>
        /// A class that asks for the regular taxation is not calculated, nor saved, until its pair
        /// is chosen; then the regular pair is worked out too (a suspension owes nothing itself).
        /// </summary>
        [Fact]
        public void IbsCbs_com_tributacao_regular_so_calcula_com_o_par_escolhido()
        {
            var imposto = new IbsCbsDTO();
            var (vm, servicos) = editorDeIbsCbs(imposto, 1000);
            // This CST and class require the regular taxation, so the regular pair becomes visible
            // and the item is not treated as general regime. While the pair is empty, Salva fails
            // with the generic form-errors message.
            vm.IdCst = 4;
            vm.IdClassTribIbsCbs = 4;

            Assert.True(vm.IsSituacaoTributariaRegularVisivel);
            Assert.False(vm.IsRegimeGeral);
            Assert.False(vm.Salva());
            Assert.Equal("O formulário contém erros. Verifique os campos obrigatórios!", servicos.Mensagem);

            // Once the pair is chosen, the item itself owes 0 and the regular pair is priced at
            // the unreduced rates: 0.9% and 0.1% of 1000 give 9.00 and 1.00.
            vm.IdCstRegularIbsCbs = 1;
            vm.IdClassTribRegularIbsCbs = 1;
            Assert.Equal(0M, vm.ValorIbsCbs);
            Assert.Equal(9.00M, vm.ValorRegularCbs);
            Assert.Equal(1.00M, vm.ValorRegularIbsUf);
            Assert.Equal(1, imposto.IbsCbsRegimeGeral.TributacaoRegular.IdSituacaoTributaria);
            Assert.True(vm.Salva());
        }

        /// <summary>
        /// The presumed credit's code first, then the IBS percentage.
        /// </summary>
        [Fact]
        public void IbsCbs_percentagem_do_credito_presumido_depois_do_codigo()
        {
            var imposto = new IbsCbsDTO();
            var (vm, _) = editorDeIbsCbs(imposto, 1000);
            // The code is set first; the IBS percentage then lands in the DTO's presumed-credit
            // operation.
            vm.CodigoCredPresOperacao = "1";
            vm.PercCredPresIbs = 5;
            Assert.Equal(5M, imposto.CreditoPresumidoOperacao.CreditoPresumidoIbs.PercentagemCredito);
        }

        [Fact]
        public void Calculadora_recusa_base_negativa_e_classe_de_outro_cst()
        {
            // The base helper throws a plain Exception for a negative result, here 100 of goods
            // with 150 of ICMS.
            var erro = Assert.Throws<Exception>(() => IbsCbsHelper.CalculaBaseDeCalculo(new ParametrosBaseDeCalculoIbsCbsDTO { valorBem = 100, icms = 150 }));
            Assert.Equal("A base de cálculo não pode ser negativa.", erro.Message);

            // The calculator endpoint is called directly with a class that does not belong to the
            // CST sent. It answers with a failure whose body deserialises to ErroCalculoDTO, and
            // its detail names the item.
            var resposta = CalculadoraIbsCbs.CalculadoraRestClient.Post("calculadora/regime-geral", JsonConvert.SerializeObject(new ParametrosCalculoDTO
            {
                municipio = 5300108, uf = "DF",
                itens = new List<ParametrosCalculoDTO.ItemDTO> { new ParametrosCalculoDTO.ItemDTO { numero = 1, baseCalculo = 10, cst = "000", cClassTrib = "200003" } }
            }));
            Assert.False(resposta.IsSucesso);
            Assert.Equal("Item 1: classificação tributária 200003 não pertence ao CST 000.", JsonConvert.DeserializeObject<ErroCalculoDTO>(resposta.Dados).detail);
        }

        [Fact]
        public void Is_editado_com_a_classe_do_cst_escolhido()
        {
            var imposto = new IsDTO { ValorIs = 3 };
            // The class list follows the chosen CST: with CST id 1, only class 1 is offered.
            var vm = new ISViewModel(imposto) { IdCst = 1 };
            Assert.Equal(new[] { 1 }, vm.ClassesTributarias.Select(c => c.Id));

            vm.IdClassTribIS = 1;
            vm.ValorBcIs = 500;
            vm.AliquotaIs = 2;
            // Changing the CST after a class was picked drops that class. The DTO ends with the
            // new CST's code, no class, and the last value typed (10 rather than the initial 3),
            // and the list is rebuilt to class 2.
            vm.ValorIs = 10;
            vm.IdCst = 2;

            Assert.True(vm.Salva());
            Assert.Equal("200", imposto.SituacaoTributaria.Cst);
            Assert.Null(imposto.ClasseTributaria);
            Assert.Equal(10M, imposto.ValorIs);
            Assert.Equal(new[] { 2 }, vm.ClassesTributarias.Select(c => c.Id));
        }
    
        [Fact]
        public void Dados_agropecuarios_editados_e_validados()
        {
            // The Defensivos type starts with one prescription row, Defensivos[0]. Its empty
            // number and CPF give the two required-field errors.
            var dados = new NotaFiscalDeSaidaDTO.DadosAgropecuariosNFeDTO { Tipo = "Defensivos" };
            var vm = new DadosAgropecuariosNFeViewModel(dados, false);
            // ServicosDeTeste replaces the private viewServices so the limit message below can be
            // read from Mensagem.
            var servicos = new ServicosDeTeste();
            typeof(DadosAgropecuariosNFeViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);

            Assert.False(vm.Salva());
            Assert.Equal(new[] { "Informação obrigatória", "Informação obrigatória" }, vm.GetErrors().Cast<string>());

            // "12A" is not numeric and the CPF fails its check digits; changing only the last
            // digit makes it valid.
            vm.Defensivos[0].NumeroDoReceituario = "12A";
            vm.Defensivos[0].CpfDoResponsavel = "52998224724";
            Assert.False(vm.Salva());
            Assert.Equal(new[] { "Não numérico", "Inválido" }, vm.GetErrors().Cast<string>());

            vm.Defensivos[0].NumeroDoReceituario = "123";
            vm.Defensivos[0].CpfDoResponsavel = "52998224725";
            Assert.True(vm.Salva());
            Assert.Equal("123", dados.Defensivos.Single().NumeroDoReceituario);

            // Twenty more rows make 21, one over the limit of 20. The limit is reported through
            // the services rather than as a field error.
            for (var i = 0; i < 20; i++)
                vm.AdicionaDefensivo();
            Assert.False(vm.Salva());
            Assert.Equal("Informe no máximo 20 receituários!", servicos.Mensagem);

            // Switching the type to transit guide drops the prescriptions from the DTO and starts
            // a guide whose Tipo is 1.
            vm.Tipo = "Guia de Trânsito";
            Assert.Null(dados.Defensivos);
            Assert.Equal(1, dados.GuiaDeTransito.Tipo);
            vm.GuiaDeTransito.UFDeEmissao = "GO";
            // A ten-character series exceeds the 9-character limit; clearing it lets Salva pass,
            // so the series is not required.
            vm.GuiaDeTransito.Serie = "1234567890";
            vm.GuiaDeTransito.Numero = "45";
            Assert.False(vm.Salva());
            Assert.Equal("Excedeu 9 caracteres", vm.GetErrors().Cast<string>().Single());

            vm.GuiaDeTransito.Serie = null;
            Assert.True(vm.Salva());
            Assert.Equal("45", dados.GuiaDeTransito.Numero);
        }
    }
}
