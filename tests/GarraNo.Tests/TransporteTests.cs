/*
 * Tests for the driver, vehicle and vehicle-owner screens. Each list test builds a list view model
 * on the test services and gives it an edit delegate that builds the editor view model, applies a
 * per-step change and returns the editor's Salva result, as the view would. The checks then read
 * both the list rows and what Vendas returns. The validation tests drive the editor view models
 * directly and read their errors through GetErrors. xUnit creates a new class instance for each
 * test, so every test gets its own server, and the services object keeps the last message shown in
 * Mensagem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.ViewModels;
using GRBase.viewModel;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// 250 - Condutores, 251 - Veículos, 252 - Proprietários de veículos: each list drives its
    /// editor's view model as its view does (the editor saves, and the list takes the row).
    /// </summary>
    [Collection("Servidor")]
    public class TransporteTests : IDisposable
    {
        /// <summary>
        /// Disposed in Dispose after each test; the counts asserted below expect the server to
        /// start with two drivers, two vehicles and two owners.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();
        readonly ServicosDeTeste servicos = new ServicosDeTeste();

        public void Dispose() => servidor.Dispose();

        /// <summary>
        /// Joins the errors GetErrors reports for one property with ";" so they compare as one
        /// string; a null result gives "", which the tests treat as no error.
        /// </summary>
        static string Erros(VmBase vm, string propriedade) => string.Join(";", vm.GetErrors(propriedade)?.Cast<string>() ?? new string[0]);

        [Fact]
        public void ListaProcuraIncluiAlteraEExcluiCondutores()
        {
            // Reassigned before each list action so the single EditaCondutor delegate applies a
            // different change each time; it must be set before IncluiCondutor or AlteraCondutor
            // calls it, or invoking null throws.
            Action<CondutorViewModel> edicao = null;
            var vm = new CondutoresViewModel(servicos);
            vm.EditaCondutor = c => { var e = new CondutorViewModel(servicos, c, false); edicao(e); return e.Salva(); };
            vm.Atualiza();
            Assert.Equal(2, vm.CondutoresVM.Count);
            // Searching "joao" narrows the rows to one, and clearing the text restores the full
            // list before the inclusion.
            vm.TextToSearch = "joao";
            Assert.Equal("529.982.247-25", vm.CondutoresVM.Single().Cpf);
            vm.TextToSearch = "";

            edicao = e => { e.Nome = "ANA LIMA"; e.Cpf = "987.654.321-00"; };
            vm.IncluiCondutor();
            var nova = vm.CondutoresVM.Single(c => c.Nome == "ANA LIMA");
            // The formatted CPF is stored as digits only: "987.654.321-00" becomes "98765432100".
            Assert.Equal("98765432100", Vendas.ConsultaCondutor(null, nova.Id).Cpf);

            vm.CondutoresSelecionados = new List<CondutoresViewModel.CondutorVM> { nova };
            edicao = e => e.Nome = "ANA LIMA SOUZA";
            vm.AlteraCondutor();
            // The row kept from before the change is updated in place rather than replaced.
            Assert.Equal("ANA LIMA SOUZA", nova.Nome);
            Assert.Equal("ANA LIMA SOUZA", Vendas.ConsultaCondutor(null, nova.Id).Nome);

            vm.CondutoresSelecionados = vm.CondutoresVM.ToList();
            vm.ExcluiCondutores();
            Assert.Empty(vm.CondutoresVM);
            Assert.Empty(Vendas.ListaCondutores(null));
            // Mensagem still null shows that no message was raised during the whole sequence.
            Assert.Null(servicos.Mensagem);
        }

        [Fact]
        public void IncluiVeiculoComProprietarioNovoAlteraEExclui()
        {
            Action<VeiculoViewModel> edicao = null;
            var vm = new VeiculosViewModel(servicos);
            vm.EditaVeiculo = v => { var e = new VeiculoViewModel(servicos, v, false); edicao(e); return e.Salva(); };
            vm.Atualiza();
            Assert.Equal(2, vm.VeiculosVM.Count);

            edicao = e =>
            {
                // State id 35 is the one whose row later shows "SP".
                e.IdUnidadeDaFederacao = 35;
                e.Placa = "abc-1d23";
                e.Renavam = "11122233344";
                e.Tara = 8000;
                e.IsVeiculoDeTracao = true;
                e.TipoDeRodado = "01";
                e.TipoDeCarroceria = "02";
                // The owner is created and saved by a nested editor during the vehicle edit, so
                // the vehicle is saved with an owner that did not exist before.
                e.IncluiProprietario(p =>
                {
                    var ep = new ProprietarioDeVeiculoViewModel(servicos, p, false)
                    { Nome = "CARLOS DIAS", Natureza = "Física", Cpf = "987.654.321-00", TipoDeProprietario = "0", InscricaoEstadual = "123", IdUnidadeDaFederacao = 35 };
                    return ep.Salva();
                });
            };
            vm.IncluiVeiculo();
            // The plate is upper-cased and loses its hyphen: "abc-1d23" becomes "ABC1D23".
            var novo = vm.VeiculosVM.Single(v => v.Placa == "ABC1D23");
            Assert.Equal("SP", novo.SiglaDaUF);
            Assert.Equal("CARLOS DIAS", Vendas.ConsultaVeiculo(null, novo.Id).NomeDoProprietario);

            vm.VeiculosSelecionados = new List<VeiculosViewModel.VeiculoVM> { novo };
            edicao = e => e.Tara = 8500;
            vm.AlteraVeiculo();
            Assert.Equal(8500, Vendas.ConsultaVeiculo(null, novo.Id).Tara);

            // VeiculosSelecionados still holds only the new vehicle, so only it is removed and the
            // two seeded ones remain.
            vm.ExcluiVeiculos();
            Assert.Equal(2, Vendas.ListaVeiculos(null).Count);
            Assert.DoesNotContain(novo, vm.VeiculosVM);
            Assert.Null(servicos.Mensagem);
        }

        [Fact]
        public void IncluiAlteraEExcluiProprietarioMasNaoOVinculadoAVeiculo()
        {
            Action<ProprietarioDeVeiculoViewModel> edicao = null;
            var vm = new ProprietariosDeVeiculosViewModel(servicos);
            vm.EditaProprietario = p => { var e = new ProprietarioDeVeiculoViewModel(servicos, p, false); edicao(e); return e.Salva(); };
            vm.Atualiza();
            Assert.Equal(2, vm.ProprietariosVM.Count);

            // State id 41 is the one shown as PR in the row.
            edicao = e => { e.Nome = "GRANEL SUL SA"; e.Natureza = "Jurídica"; e.Cnpj = "45.678.901/0001-75"; e.TipoDeProprietario = "2"; e.InscricaoEstadual = "9"; e.IdUnidadeDaFederacao = 41; };
            vm.IncluiProprietario();
            var novo = vm.ProprietariosVM.Single(p => p.Nome == "GRANEL SUL SA");
            // The row combines the state registration with the state's abbreviation: "9" and PR
            // give "9/PR".
            Assert.Equal("9/PR", novo.InscricaoEstadual);

            vm.ProprietariosSelecionados = new List<ProprietariosDeVeiculosViewModel.ProprietarioVM> { novo };
            edicao = e => e.Rntrc = "11223344";
            vm.AlteraProprietario();
            Assert.Equal("11223344", novo.Rntrc);

            // The selection still holds only the new owner.
            vm.ExcluiProprietarios();
            Assert.Equal(2, Vendas.ListaProprietariosDeVeiculos(null).Count);

            // The owner with Id 1 is linked to a seeded vehicle, so the exclusion is refused with
            // a message and both rows stay.
            vm.ProprietariosSelecionados = vm.ProprietariosVM.Where(p => p.Id == 1).ToList();
            vm.ExcluiProprietarios();
            Assert.StartsWith("Proprietário vinculado a veículo", servicos.Mensagem);
            Assert.Equal(2, vm.ProprietariosVM.Count);
        }

        [Fact]
        public void CondutorRecusaCpfInvalidoOuRepetidoENomeRepetidoEAceitaCpfZerado()
        {
            // A lowercase name is already reported as used by an existing driver.
            var e = new CondutorViewModel(servicos, new CondutorDTO { IsAtivo = true }, false) { Nome = "joao pereira da silva" };
            Assert.Equal("Nome já utilizado", Erros(e, "Nome"));
            // The accented "JOSÉ" is rejected, while "JOSE" later passes.
            e.Nome = "JOSÉ";
            Assert.Equal("Contém caracteres não permitidos", Erros(e, "Nome"));
            // In order: all repeated digits, a wrong check digit, letters, an existing CPF, and
            // empty.
            foreach (var (cpf, erro) in new[] { ("111.111.111-11", "Número inválido"), ("529.982.247-26", "Número inválido"), ("5299A", "Informe apenas números"),
                                                 ("529.982.247-25", "Cpf já utilizado"), ("", "Informação obrigatória") })
            {
                e.Cpf = cpf;
                Assert.Equal(erro, Erros(e, "Cpf"));
            }
            Assert.False(e.Salva());

            e.Nome = "JOSE";
            // Eleven zeros are accepted, unlike the repeated ones of 111.111.111-11.
            e.Cpf = "00000000000";
            Assert.True(e.Salva());
            // Saving an existing driver unchanged succeeds, so the repeated-name and CPF checks
            // leave out the record itself.
            Assert.True(new CondutorViewModel(servicos, Vendas.ConsultaCondutor(null, 1), false).Salva());
        }

        [Fact]
        public void VeiculoRecusaPlacaRenavamUFInvalidosOuRepetidosECavaloComCarroceria()
        {
            var veiculo = new VeiculoDTO { IsAtivo = true };
            // "AB12345" does not fit the plate pattern.
            var e = new VeiculoViewModel(servicos, veiculo, false) { IdUnidadeDaFederacao = 51, Placa = "AB12345" };
            Assert.Equal("Placa inválida", Erros(e, "Placa"));
            // With state 51 this plate matches an existing vehicle.
            e.Placa = "qbx-1a23";
            Assert.Equal("Placa já utilizada", Erros(e, "Placa"));
            e.Renavam = "1234567890";
            Assert.Equal("Deve conter 11 dígitos", Erros(e, "Renavam"));
            e.Renavam = "12345678901";
            Assert.Equal("Renavam já utilizado", Erros(e, "Renavam"));

            // No state and no tare, on a tractor with carroceria "02", each give an error below;
            // the empty Renavam does not.
            e.IdUnidadeDaFederacao = 0;
            e.Renavam = "";
            e.IsVeiculoDeTracao = true;
            e.TipoDeRodado = "03";
            e.TipoDeCarroceria = "02";
            Assert.False(e.Salva());
            Assert.Equal("Informação obrigatória", Erros(e, "IdUnidadeDaFederacao"));
            Assert.Equal("Informação obrigatória", Erros(e, "Tara"));
            Assert.Equal("Incompatível com cavalo mecânico", Erros(e, "TipoDeCarroceria"));

            // The same plate in another state is another vehicle; a trailer drops its wheel type.
            e.IdUnidadeDaFederacao = 35;
            e.Tara = 9000;
            // Turning off traction clears TipoDeRodado on the DTO itself, so the view model writes
            // through to the object it was given.
            e.IsVeiculoDeTracao = false;
            Assert.Null(veiculo.TipoDeRodado);
            Assert.True(e.Salva());
            // Saving assigns the new id to the DTO, which is then used to read the vehicle back.
            Assert.Equal("SP", Vendas.ConsultaVeiculo(null, veiculo.Id).SiglaDaUF);
        }

        [Fact]
        public void ProprietarioRecusaCnpjInvalidoOuRepetidoERntrcForaDoTamanho()
        {
            var proprietario = new ProprietarioDeVeiculoDTO { IsAtivo = true };
            var e = new ProprietarioDeVeiculoViewModel(servicos, proprietario, false) { Natureza = "Jurídica", Cnpj = "11.222.333/0001-82" };
            // The last check digit is wrong; changing it to 1 gives a valid but existing CNPJ.
            Assert.Equal("Número inválido", Erros(e, "Cnpj"));
            e.Cnpj = "11.222.333/0001-81";
            Assert.Equal("Cnpj já utilizado", Erros(e, "Cnpj"));
            e.Rntrc = "123";
            Assert.Equal("Deve conter 8 dígitos", Erros(e, "Rntrc"));

            // Switching to a person drops the CNPJ, and its error no longer blocks the save.
            e.Natureza = "Física";
            Assert.Null(proprietario.Cnpj);
            e.Cpf = "111.444.777-35";
            e.Rntrc = "";
            Assert.False(e.Salva());
            // Only these four remain, so neither the dropped CNPJ nor the valid CPF reports an
            // error.
            Assert.Equal(new[] { "Nome", "TipoDeProprietario", "InscricaoEstadual", "IdUnidadeDaFederacao" },
                         new[] { "Nome", "Cnpj", "Cpf", "TipoDeProprietario", "InscricaoEstadual", "IdUnidadeDaFederacao" }.Where(p => Erros(e, p) != "").ToArray());
        }

        [Fact]
        public void UsuarioSemPermissaoNaoIncluiNemExclui()
        {
            // Inside this block the server runs as the "consulta" user, and EditaCondutor throws,
            // so the test fails if the inclusion ever reaches the editor.
            using (new ServidorDeTeste("consulta"))
            {
                var vm = new CondutoresViewModel(servicos) { EditaCondutor = c => throw new Exception("não deveria editar") };
                vm.Atualiza();
                vm.IncluiCondutor();
                Assert.Equal("Sem permissão!", servicos.Mensagem);
                vm.CondutoresSelecionados = vm.CondutoresVM.ToList();
                vm.ExcluiCondutores();
                // The refused exclusion leaves both drivers in place.
                Assert.Equal(2, Vendas.ListaCondutores(null).Count);
            }
        }
    }
}
