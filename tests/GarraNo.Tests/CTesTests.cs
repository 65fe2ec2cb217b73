using System;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using DataTransfer.DTO.IbsCbsIsDTO;
using GRIbsCbs.CalculadoraIbsCbs;
using GRCTe.CTe;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class CTesTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        static readonly EmpresaDTO empresa = new EmpresaDTO { Id = 1, RazaoSocial = "Agropecuária Santa Luzia Ltda", CnpjCpf = "11222333000181", NumeroCertificadoCTe = "A1" };

        /// <summary>
        /// A CT-e of registration 1 with a sender, a recipient, one component of value and the
        /// documents given, saved on the server.
        /// </summary>
        static CTeDTO salvo(params string[] chavesDeNFes)
        {
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, ProdutoPredominante = "Soja em grão" });
            cte.Remetente = new CTeDTO.ParteDTO { Id = 1, Nome = "Trading Grãos do Cerrado S.A.", Cnpj = "11444777000161" };
            cte.Destinatario = new CTeDTO.ParteDTO { Id = 2, Nome = "Cooperativa Agroindustrial Vale Verde", Cnpj = "45997418000153" };
            cte.MunicipioFim = new CTeDTO.MunicipioDTO { Id = 4104808, Nome = "Cascavel", CodigoIbge = "4104808", UnidadeDaFederacao = new CTeDTO.UnidadeDaFederacaoDTO { Sigla = "PR", CodigoIbge = "41" } };
            cte.ValoresDaPrestacaoDeServico.Componentes.Add(new CTeDTO.ComponenteDTO { Nome = "Frete peso", Valor = 3500 });
            cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico = cte.ValoresDaPrestacaoDeServico.ValorAReceber = 3500;
            cte.NFes.AddRange(chavesDeNFes.Select(c => new CTeDTO.NFeDTO { ChaveDeAcesso = c }));
            var identificador = RestClient.Post<IdentificadorDTO>("VendasAPI/CTes", cte);
            return RestClient.Get<CTeDTO>("VendasAPI/CTes", identificador.Id);
        }

        static string chaveDeNFe(int numero) { var semDigito = "5125031122233300018155001" + numero.ToString("000000000") + "100000001"; return semDigito + CTeBuilder.DigitoVerificador(semDigito); }

        static string transmite(CTeDTO cte) => new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).Transmite(null, null).Envio.CStat;

        /// <summary>
        /// The editor's dialogs: the NF-e file and the town the test chooses.
        /// </summary>
        class EditorDeTeste : ICTeView
        {
            public string Xml;
            public string Municipio = "Paranaguá";

            public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta) => false;
            public bool EditaCliente(ClienteFornecedorDTO cliente, bool isModoConsulta) => false;
            public string SelecionaArquivoXml() => Xml;
            public MunicipioDTO SelecionaMunicipio() => Facilities.Caches.Cache.MunicipioCache.Municipios.First(m => m.Nome == Municipio);
            public bool EditaIbsCbs(IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta) => true;
        }

        /// <summary>
        /// The editor as CTeView drives it, its messages caught by the test's services.
        /// </summary>
        static (CTeViewModel, ServicosDeTeste) editor(EditorDeTeste view, CTeDTO cte)
        {
            var vm = new CTeViewModel(view, cte);
            var servicos = new ServicosDeTeste();
            typeof(CTeViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);
            return (vm, servicos);
        }

        static string arquivoDeNFe(int numero, decimal valor)
        {
            var caminho = Path.Combine(Path.GetTempPath(), "nfe-" + numero + ".xml");
            File.WriteAllText(caminho, $"<nfeProc xmlns=\"http://www.portalfiscal.inf.br/nfe\"><NFe><infNFe Id=\"NFe{chaveDeNFe(numero)}\"><total><ICMSTot><vNF>{valor:0.00}</vNF></ICMSTot></total></infNFe></NFe></nfeProc>".Replace(",", "."));
            return caminho;
        }

        [Fact]
        public void IncluiEAlteraCTeComRemetenteDestinatarioEDuasNFes()
        {
            var view = new EditorDeTeste();
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, ProdutoPredominante = "Soja em grão" });
            var (vm, servicos) = editor(view, cte);
            vm.IdRemetente = 1;
            vm.IdDestinatario = 2;
            vm.SelecionaMunicipioFim();
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[0].Valor = 3000;
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[1].Nome = "Pedágio";
            vm.ComponentesDoValor[1].Valor = 500;
            view.Xml = arquivoDeNFe(11, 120000m);
            vm.AdicionaNFe();
            view.Xml = arquivoDeNFe(12, 80000.5m);
            vm.AdicionaNFe();
            vm.CopiaValorTotalDaCarga();
            vm.AdicionaDuplicata();
            Assert.Equal((3500m, 3500m, 420m, 200000.5m, 3500m), (vm.ComponentesDoValor.Last().Valor, vm.ValorAReceber, vm.ValorIcms, vm.ValorTotalDaCarga, vm.Duplicatas.Last().Valor));
            Assert.Equal("Paranaguá - PR", vm.NomeDoMunicipioFim);

            Assert.True(vm.Salva(), servicos.Mensagem);
            var salvo = RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id);
            Assert.Equal(("1", "Trading Grãos do Cerrado S.A.", "45997418000153", 2), (salvo.Identificacao.NumeroDoCTe, salvo.Remetente.Nome, salvo.Destinatario.Cnpj, salvo.NFes.Count));
            Assert.Contains("\"IdNaturezaDeOperacao\":1", Facilities.classes.Login.GetPreferencia("PreferenciasCTes"));

            (vm, servicos) = editor(view, salvo);
            Assert.True(vm.IsNumerosDasDuplicatasVisiveis);
            vm.ExcluiNFe(vm.NFes[1]);
            Assert.True(vm.Salva(), servicos.Mensagem);
            salvo = RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id);
            Assert.Equal(chaveDeNFe(11), salvo.NFes.Single().ChaveDeAcesso);
            Assert.Equal("1/1", salvo.Duplicatas.Single().Numero);
            Assert.Equal("100", transmite(salvo));
        }

        [Fact]
        public void EditorListaOQueFaltaEConfereChavesEDuplicatas()
        {
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO());
            var (vm, servicos) = editor(new EditorDeTeste(), cte);
            Assert.False(vm.Salva());
            foreach (var erro in new[] { "Natureza de operação não informada!", "Remetente não informado!", "Destinatário não informado!", "Município de fim da prestação não informado!",
                                         "Valor da prestação não informado!", "Situação tributária do ICMS não informada!", "Produto predominante não informado!", "Nenhum documento transportado informado!" })
                Assert.Contains(erro, servicos.Mensagem);

            vm.AdicionaNFe();
            vm.NFes[0].ChaveDeAcesso = chaveDeNFe(5).Substring(0, 43) + "9";
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[0].Valor = 1000;
            vm.AdicionaDuplicata();
            vm.Duplicatas[0].Valor = 900;
            Assert.False(vm.Salva());
            Assert.Contains("Chave de NF-e inválida", servicos.Mensagem);
            Assert.Contains("A soma das duplicatas difere do valor a receber!", servicos.Mensagem);
            Assert.Empty(RestClient.Post<CTesDTO>("VendasAPI/CTes/Lista", new FiltroDeCTesDTO { IsIncluirQualquerEmpresa = true, Periodo = new BasicPeriodoDTO(DateTime.Today, DateTime.Today) }).CTes);
        }

        [Fact]
        public void IcmsSegueASituacaoEOTomadorSoExisteQuandoEOutro()
        {
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1 });
            var (vm, _) = editor(new EditorDeTeste(), cte);
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[0].Valor = 2000;
            Assert.Equal((2000m, 240m), (vm.BaseDeCalculoIcms, vm.ValorIcms));
            vm.CstIcms = "41";
            Assert.Equal((0m, 0m), (vm.BaseDeCalculoIcms, vm.ValorIcms));

            vm.TipoDeTomador = 4;
            vm.IdTomador = 3;
            Assert.Equal("Corretora Safra Boa Ltda", cte.Tomador.Nome);
            vm.TipoDeTomador = 0;
            Assert.Null(cte.Tomador);
        }

        [Fact]
        public void NovoCTeTrazSerieNaturezaEMunicipioDaInscricaoEServidorNumera()
        {
            var inscricao = Vendas.ConsultaInscricaoEstadual(null, 1);
            var cte = new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, TipoDeTomador = 3 });
            Assert.Equal(("1", 5101, "Venda de produção", "00", 12m, 3), (cte.Identificacao.SerieDoCTe, cte.Identificacao.Cfop.Value, cte.Identificacao.NaturezaDaOperacao, cte.Icms.Cst, cte.Icms.Aliquota, cte.TipoDeTomador));
            Assert.Equal(("Sorriso", "MT"), (cte.MunicipioInicio.Nome, cte.MunicipioInicio.UnidadeDaFederacao.Sigla));
            Assert.Null(new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 3 }).IdNaturezaDeOperacao);

            Assert.Equal("1", salvo(chaveDeNFe(1)).Identificacao.NumeroDoCTe);
            Assert.Equal("2", salvo(chaveDeNFe(2)).Identificacao.NumeroDoCTe);
        }

        [Fact]
        public void SefazRecusaChaveDocumentosPartesEDuplicidade()
        {
            var cte = salvo();
            Assert.Equal("225", transmite(cte));
            cte.NFes.Add(new CTeDTO.NFeDTO { ChaveDeAcesso = chaveDeNFe(7).Substring(0, 43) + "0" });
            Assert.Equal("662", transmite(cte));
            cte.NFes[0].ChaveDeAcesso = chaveDeNFe(7);
            cte.Destinatario.Cnpj = "45997418000154";
            Assert.Equal("207", transmite(cte));
            cte.Destinatario.Cnpj = "45997418000153";

            var xml = new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).GeraXml(empresa, null, null, null);
            var adulterado = File.ReadAllText(xml).Replace("<nCT>" + cte.Identificacao.NumeroDoCTe + "<", "<nCT>99<");
            Assert.Equal("236", RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Autorizacao", new SefazCTeDTO.PedidoDTO { Xml = adulterado }).CStat);

            Assert.Equal("100", transmite(cte));
            Assert.Equal("204", transmite(cte));
        }
    }
}
