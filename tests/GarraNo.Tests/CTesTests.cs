/*
 * Drives the CT-e code end to end against a test server: CTeDTOBuilder makes new DTOs,
 * CTeViewModel edits them through a fake view, CTesViewModel runs the list's actions and
 * CTeBuilder transmits to the server's SEFAZ routes. Both view models get their private
 * viewServices replaced by reflection, so each message they would show lands in
 * ServicosDeTeste.Mensagem, where the tests read it. Fake dialogs answer with fixed choices, and a
 * hook lets a test change each edit before it is saved. Tests share the data the server starts
 * with, such as parties 1 to 3, inscription 1 and one e-mail account.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataTransfer.DTO;
using GarraNo.Builders;
using GarraNo.Interfaces;
using GarraNo.ViewModels;
using static DataTransfer.DTO.IbsCbsIsDTO;
using GRIbsCbs.CalculadoraIbsCbs;
using GRCTe.CTe;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Domain.selectable;
using Xunit;

namespace GarraNo.Tests
{
    /// <summary>
    /// xUnit runs the test classes of one collection one after another, so tests that use the
    /// server never overlap.
    /// </summary>
    [Collection("Servidor")]
    public class CTesTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts on a fresh server,
        /// disposed by Dispose when the test ends.
        /// </summary>
        readonly ServidorDeTeste servidor = new ServidorDeTeste();

        public void Dispose() => servidor.Dispose();

        static readonly EmpresaDTO empresa = new EmpresaDTO { Id = 1, RazaoSocial = "Agropecuária Santa Luzia Ltda", CnpjCpf = "11222333000181", NumeroCertificadoCTe = "A1" };

        /// <summary>
        /// A CT-e of registration 1 with a sender, a recipient, one component of value and the
        /// documents given, saved on the server.
        /// </summary>
        static CTeDTO salvo(params string[] chavesDeNFes)
        {
            // Takes series, nature and start town from inscription 1, as the test at the end
            // checks.
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, ProdutoPredominante = "Soja em grão" });
            cte.Remetente = new CTeDTO.ParteDTO { Id = 1, Nome = "Trading Grãos do Cerrado S.A.", Cnpj = "11444777000161" };
            cte.Destinatario = new CTeDTO.ParteDTO { Id = 2, Nome = "Cooperativa Agroindustrial Vale Verde", Cnpj = "45997418000153" };
            cte.MunicipioFim = new CTeDTO.MunicipioDTO { Id = 4104808, Nome = "Cascavel", CodigoIbge = "4104808", UnidadeDaFederacao = new CTeDTO.UnidadeDaFederacaoDTO { Sigla = "PR", CodigoIbge = "41" } };
            cte.ValoresDaPrestacaoDeServico.Componentes.Add(new CTeDTO.ComponenteDTO { Nome = "Frete peso", Valor = 3500 });
            cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico = cte.ValoresDaPrestacaoDeServico.ValorAReceber = 3500;
            cte.NFes.AddRange(chavesDeNFes.Select(c => new CTeDTO.NFeDTO { ChaveDeAcesso = c }));
            var identificador = RestClient.Post<IdentificadorDTO>("VendasAPI/CTes", cte);
            // Reads the CT-e back so the caller holds what the server stored, including the number
            // it assigns: 1 for the first save on a fresh server, 2 for the next.
            return RestClient.Get<CTeDTO>("VendasAPI/CTes", identificador.Id);
        }

        /// <summary>
        /// Builds a 44-character NF-e key: the 25-character prefix holds the company's CNPJ at
        /// positions 6 to 19, the number fills nine digits, nine fixed digits follow, and the
        /// computed check digit ends it; for 11 the number part is 000000011.
        /// </summary>
        static string chaveDeNFe(int numero) { var semDigito = "5125031122233300018155001" + numero.ToString("000000000") + "100000001"; return semDigito + Infra.Service.ValidadorDeChaveDeAcesso.DigitoVerificador(semDigito); }

        /// <summary>
        /// Returns only the status code of the send, so tests can compare refusals by code.
        /// </summary>
        static string transmite(CTeDTO cte) => new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).Transmite(null, null).Envio.CStat;

        /// <summary>
        /// The editor's dialogs: the NF-e file and the town the test chooses.
        /// </summary>
        class EditorDeTeste : ICTeView
        {
            /// <summary>
            /// Path that SelecionaArquivoXml returns; tests set it before each AdicionaNFe.
            /// </summary>
            public string Xml;
            public string Municipio = "Paranaguá";

            public bool EditaNaturezaDeOperacao(NaturezaDeOperacaoDTO natureza, bool isModoConsulta) => false;
            public bool EditaCliente(ClienteFornecedorDTO cliente, bool isModoConsulta) => false;
            public string SelecionaArquivoXml() => Xml;
            /// <summary>
            /// First throws when no cached town has this name, so Municipio must match a cache
            /// entry exactly.
            /// </summary>
            public MunicipioDTO SelecionaMunicipio() => Facilities.Caches.Cache.MunicipioCache.Municipios.First(m => m.Nome == Municipio);
            /// <summary>
            /// Accepts the IBS/CBS dialog unchanged, while the nature and client dialogs above
            /// decline.
            /// </summary>
            public bool EditaIbsCbs(IbsCbsDTO imposto, ParametrosCalculoDTO parametrosCalculo, bool isModoConsulta) => true;
        }

        /// <summary>
        /// The editor as CTeView drives it, its messages caught by the test's services.
        /// </summary>
        static (CTeViewModel, ServicosDeTeste) editor(EditorDeTeste view, CTeDTO cte)
        {
            var vm = new CTeViewModel(view, cte);
            var servicos = new ServicosDeTeste();
            // GetField gives null for a missing field name, so renaming viewServices makes
            // SetValue throw a NullReferenceException here.
            typeof(CTeViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);
            return (vm, servicos);
        }

        static string arquivoDeNFe(int numero, decimal valor)
        {
            var caminho = Path.Combine(Path.GetTempPath(), "nfe-" + numero + ".xml");
            // The invariant culture is not forced, so in a culture such as pt-BR the value prints
            // with a comma; the Replace turns 80000.5 from 80000,50 into 80000.50, and the
            // template has no other comma to change.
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
            // 3000 plus the 500 of the second component gives 3500, the value to receive and the
            // base of the ICMS.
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
            // 3500 at the 12% rate gives 420; the load total is 120000 plus 80000.5, copied from
            // the two NF-es; and the duplicate added last takes the 3500 to receive.
            Assert.Equal((3500m, 3500m, 420m, 200000.5m, 3500m), (vm.ComponentesDoValor.Last().Valor, vm.ValorAReceber, vm.ValorIcms, vm.ValorTotalDaCarga, vm.Duplicatas.Last().Valor));
            // The town comes from EditorDeTeste.Municipio, shown with its state's abbreviation.
            Assert.Equal("Paranaguá - PR", vm.NomeDoMunicipioFim);

            // The caught message becomes the failure text, so a refused save shows its reasons.
            Assert.True(vm.Salva(), servicos.Mensagem);
            var salvo = RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id);
            // Parties 1 and 2 are filled from the server's data by id alone, and "1" is the first
            // number on a fresh server.
            Assert.Equal(("1", "Trading Grãos do Cerrado S.A.", "45997418000153", 2), (salvo.Identificacao.NumeroDoCTe, salvo.Remetente.Nome, salvo.Destinatario.Cnpj, salvo.NFes.Count));
            // Saving also stores the preferences in use, so the next new CT-e starts with the same
            // nature.
            Assert.Contains("\"IdNaturezaDeOperacao\":1", Facilities.classes.Login.GetPreferencia("PreferenciasCTes"));

            (vm, servicos) = editor(view, salvo);
            Assert.True(vm.IsNumerosDasDuplicatasVisiveis);
            vm.ExcluiNFe(vm.NFes[1]);
            Assert.True(vm.Salva(), servicos.Mensagem);
            salvo = RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id);
            // Removing the second note leaves only note 11, and the single duplicate is renumbered
            // 1/1.
            Assert.Equal(chaveDeNFe(11), salvo.NFes.Single().ChaveDeAcesso);
            Assert.Equal("1/1", salvo.Duplicatas.Single().Numero);
            // The saved and edited CT-e still passes the SEFAZ route.
            Assert.Equal("100", transmite(salvo));
        }

        [Fact]
        public void EditorListaOQueFaltaEConfereChavesEDuplicatas()
        {
            // Empty preferences leave nature and product unset, so the first save can list every
            // missing field at once.
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO());
            var (vm, servicos) = editor(new EditorDeTeste(), cte);
            Assert.False(vm.Salva());
            foreach (var erro in new[] { "Natureza de operação não informada!", "Remetente não informado!", "Destinatário não informado!", "Município de fim da prestação não informado!",
                                         "Valor da prestação não informado!", "Situação tributária do ICMS não informada!", "Produto predominante não informado!", "Nenhum documento transportado informado!" })
                Assert.Contains(erro, servicos.Mensagem);

            vm.AdicionaNFe();
            // Puts 9 in place of the check digit; the test relies on this key failing the check.
            vm.NFes[0].ChaveDeAcesso = chaveDeNFe(5).Substring(0, 43) + "9";
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[0].Valor = 1000;
            vm.AdicionaDuplicata();
            // 900 against the 1000 to receive triggers the duplicate-sum refusal.
            vm.Duplicatas[0].Valor = 900;
            Assert.False(vm.Salva());
            Assert.Contains("Chave de NF-e inválida", servicos.Mensagem);
            Assert.Contains("A soma das duplicatas difere do valor a receber!", servicos.Mensagem);
            // Refused saves store nothing, so today's list over all companies stays empty.
            Assert.Empty(RestClient.Post<CTesDTO>("VendasAPI/CTes/Lista", new FiltroDeCTesDTO { IsIncluirQualquerEmpresa = true, Periodo = new BasicPeriodoDTO(DateTime.Today, DateTime.Today) }).CTes);
        }

        [Fact]
        public void IcmsSegueASituacaoEOTomadorSoExisteQuandoEOutro()
        {
            var cte = new CTeDTOBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1 });
            var (vm, _) = editor(new EditorDeTeste(), cte);
            vm.AdicionaComponenteDoValor();
            vm.ComponentesDoValor[0].Valor = 2000;
            // 2000 at 12% gives 240.
            Assert.Equal((2000m, 240m), (vm.BaseDeCalculoIcms, vm.ValorIcms));
            vm.CstIcms = "41";
            // With situation 41, both base and tax drop to zero.
            Assert.Equal((0m, 0m), (vm.BaseDeCalculoIcms, vm.ValorIcms));

            // Type 4 brings in the taker chosen by id (party 3 here), and type 0 removes it from
            // the DTO.
            vm.TipoDeTomador = 4;
            vm.IdTomador = 3;
            Assert.Equal("Corretora Safra Boa Ltda", cte.Tomador.Nome);
            vm.TipoDeTomador = 0;
            Assert.Null(cte.Tomador);
        }

        /// <summary>
        /// The list's dialogs: the editor runs CTeViewModel as CTeView does, with a sender, a
        /// recipient, a value and the NF-e given; the justification, the folder and the PDF shown
        /// are the test's.
        /// </summary>
        class ListaDeTeste : ICTesView
        {
            /// <summary>
            /// Runs after the defaults and before Salva, so a test can change the CT-e or make the
            /// editor throw.
            /// </summary>
            public Action<CTeViewModel> Edicao = vm => { };
            public string Justificativa = "Prestação de serviço não realizada";
            public string Pdf;
            /// <summary>
            /// A new GUID per instance keeps exports from different runs apart; SelecionaPasta
            /// creates the folder on first use.
            /// </summary>
            public readonly string Pasta = Path.Combine(Path.GetTempPath(), "ctes-" + Guid.NewGuid().ToString("N"));

            public bool EditaCTe(CTeDTO cte)
            {
                // Each edit loads the file of note 21, worth 5000, for AdicionaNFe.
                var (vm, servicos) = editor(new EditorDeTeste { Xml = arquivoDeNFe(21, 5000m) }, cte);
                // Only a new CT-e (Id 0) is filled in, so editing a saved one keeps its data apart
                // from Edicao's change.
                if (cte.Id == 0)
                {
                    vm.IdNaturezaDeOperacao = 1;
                    vm.ProdutoPredominante = "Soja em grão";
                    vm.IdRemetente = 1;
                    vm.IdDestinatario = 2;
                    vm.SelecionaMunicipioFim();
                    vm.AdicionaComponenteDoValor();
                    vm.ComponentesDoValor[0].Valor = 800;
                    vm.AdicionaNFe();
                }
                Edicao(vm);
                var salvo = vm.Salva();
                // Asserting inside the dialog makes a refused save fail the test with its message,
                // rather than leaving the list action to report it.
                Assert.True(salvo, servicos.Mensagem);
                return salvo;
            }

            public EmpresaDTO SelecionaEmpresa(List<EmpresaDTO> empresas, int idEmpresaInicial) => empresas.First();
            public InscricaoEstadualDTO SelecionaInscricaoEstadual(List<InscricaoEstadualDTO> inscricoes, int idInscricaoInicial) => inscricoes.First();
            /// <summary>
            /// Records the PDF path instead of opening it, so the test can read the file.
            /// </summary>
            public object ApresentaPdf(string fileName) { Pdf = fileName; return null; }
            /// <summary>
            /// The text set here decides whether SEFAZ accepts the cancellation; one test sets it
            /// too short.
            /// </summary>
            public bool EditaJustificativa(JustificativaDTO justificativa) { justificativa.Texto = Justificativa; return true; }
            public string SelecionaArquivosXml() => null;
            public SelectableItem SelecionaItem(string titulo, ExtendedSelectableList opcoes) => opcoes.First();
            public bool EditaModeloDeEmail(List<ContaDeEmailDTO> contasDeEmail, ModeloDeEmailDTO modelo, List<Constants.Constants.Variavel> variaveis) => true;
            public string SelecionaPasta() { Directory.CreateDirectory(Pasta); return Pasta; }
        }

        static (CTesViewModel, ListaDeTeste, ServicosDeTeste) lista()
        {
            var view = new ListaDeTeste();
            var vm = new CTesViewModel(view);
            var servicos = new ServicosDeTeste();
            typeof(CTesViewModel).GetField("viewServices", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(vm, servicos);
            // Loads the list before any test reads CTes.
            vm.Atualiza();
            return (vm, view, servicos);
        }

        /// <summary>
        /// A mail server on a loopback port that keeps the one message it receives; the e-mail
        /// account is pointed at it.
        /// </summary>
        internal static System.Threading.Tasks.Task<string> servidorDeEmail()
        {
            // Port 0 makes the system choose a free port, which is read back below.
            var ouvinte = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            ouvinte.Start();
            // Single requires exactly one e-mail account in the local cache, and that account is
            // redirected to the listener without SSL.
            var conta = Facilities.Caches.CacheLocal.ContasDeEmail.Single();
            (conta.ServidorSMTP, conta.Porta, conta.IsSslHabilitado) = ("127.0.0.1", ((System.Net.IPEndPoint)ouvinte.LocalEndpoint).Port, false);
            return System.Threading.Tasks.Task.Run(() =>
            {
                // Accepts a single connection; the listener stops after QUIT.
                using (var cliente = ouvinte.AcceptTcpClient())
                using (var fluxo = cliente.GetStream())
                using (var leitor = new StreamReader(fluxo))
                using (var escritor = new StreamWriter(fluxo) { AutoFlush = true, NewLine = "\r\n" })
                {
                    var mensagem = new System.Text.StringBuilder();
                    escritor.WriteLine("220 teste");
                    // Answers 250 to each command; after DATA, the line that ends the loop is the
                    // lone dot, which is not QUIT, so the same 250 acknowledges the message.
                    for (string linha; (linha = leitor.ReadLine()) != null;)
                    {
                        if (linha.StartsWith("DATA"))
                        {
                            escritor.WriteLine("354 envie");
                            // A line holding only a dot ends the SMTP message body.
                            while ((linha = leitor.ReadLine()) != ".")
                                mensagem.AppendLine(linha);
                        }
                        if (linha.StartsWith("QUIT")) { escritor.WriteLine("221 fim"); break; }
                        escritor.WriteLine("250 ok");
                    }
                    ouvinte.Stop();
                    return mensagem.ToString();
                }
            });
        }

        [Fact]
        public void IncluiTransmiteGeraDacteExportaEnviaPorEmailECancelaCTe()
        {
            var (vm, view, servicos) = lista();
            // The dialog fills in and saves a new CT-e, so no message means the save went through.
            vm.IncluiCTe();
            Assert.Null(servicos.Mensagem);
            vm.CTesSelecionados = vm.CTes.ToList();
            view.Edicao = e => e.ProdutoPredominante = "Soja em grão a granel";
            vm.AlteraCTe();
            // Checks that the product changed by the hook was stored on the server.
            Assert.Equal("Soja em grão a granel", RestClient.Get<CTeDTO>("VendasAPI/CTes", vm.CTes.Single().IdCTe.Value).InformacoesDaCarga.ProdutoPredominante);

            vm.TransmiteCTe();
            Assert.Equal("Autorizado o uso do CTe!", servicos.Mensagem);
            var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", vm.CTes[0].IdCTe.Value);
            // Authorisation stores the status and a 44-character access key.
            Assert.Equal(("Autorizado", 44), (cte.SituacaoCTe, cte.ChaveDeAcesso.Length));
            Assert.Contains("<nProt>" + cte.NumeroProtocoloAutorizacao + "</nProt>", cte.ArquivoXml);

            vm.GeraDacte();
            // A PDF file starts with %PDF.
            Assert.StartsWith("%PDF", File.ReadAllText(view.Pdf));
            vm.ExportaXmls();
            // The export writes the stored XML unchanged to a file named after the key.
            Assert.Equal(cte.ArquivoXml, File.ReadAllText(Path.Combine(view.Pasta, cte.ChaveDeAcesso + "-procCTe.xml")));

            // Starts the listener before sending so the account points at it when the mail leaves.
            var email = servidorDeEmail();
            vm.EnviaCTePorEmail();
            Assert.Equal("Concluído!", servicos.Mensagem);
            // Waits up to ten seconds for the server task to finish.
            Assert.True(email.Wait(10000));
            Assert.Contains("To: nfe@graocerrado.example", email.Result);
            Assert.Contains(cte.ChaveDeAcesso + "-dacte.pdf", email.Result);

            // The default justification is used, and SEFAZ accepts it.
            vm.CancelaCTe();
            Assert.Equal("Cancelamento homologado!", servicos.Mensagem);
            Assert.Equal("Cancelado", RestClient.Get<CTeDTO>("VendasAPI/CTes", cte.Id).SituacaoCTe);
        }

        [Fact]
        public void CTeRecusadoPelaSefazMostraOMotivoENaoFicaAutorizado()
        {
            var (vm, view, servicos) = lista();
            view.Edicao = e => e.NFs.Count.ToString();
            vm.IncluiCTe();
            var id = vm.CTes.Single().IdCTe.Value;
            var cte = RestClient.Get<CTeDTO>("VendasAPI/CTes", id);
            // Changing the CNPJ's last digit makes SEFAZ refuse the recipient with code 207.
            cte.Destinatario.Cnpj = "45997418000154";
            // Posting a DTO that already has an id saves over the stored CT-e.
            RestClient.Post<IdentificadorDTO>("VendasAPI/CTes", cte);
            vm.CTesSelecionados = vm.CTes.ToList();
            vm.TransmiteCTe();
            Assert.Equal("207 - Rejeição: CNPJ/CPF do destinatário inválido", servicos.Mensagem);
            // The refusal is kept both in the grid and on the server.
            Assert.Equal(("Rejeitado", "Rejeitado"), (vm.CTes[0].SituacaoCTe, RestClient.Get<CTeDTO>("VendasAPI/CTes", id).SituacaoCTe));

            vm.CancelaCTe();
            // A rejected CT-e can neither be cancelled nor left out of the query.
            Assert.Equal("Para esta operação, selecione apenas CTes autorizados ou encerrados!", servicos.Mensagem);
            vm.ConsultaSituacaoDeCTe();
            Assert.Equal("O CTe foi rejeitado!", servicos.Mensagem);
        }

        [Fact]
        public void CTeAutorizadoNaoSeExcluiNemSeTransmiteDeNovoEJustificativaCurtaECancelamentoRecusado()
        {
            var (vm, view, servicos) = lista();
            vm.IncluiCTe();
            vm.IncluiCTe();
            vm.CTesSelecionados = vm.CTes.Take(1).ToList();
            vm.TransmiteCTe();
            // The second transmission is refused locally, because the CT-e is already authorised.
            vm.TransmiteCTe();
            Assert.Equal("O CTe já foi autorizado!", servicos.Mensagem);
            vm.ExcluiCTe();
            Assert.Equal("CT-e autorizado não pode ser excluído!", servicos.Mensagem);

            // A four-character justification makes SEFAZ refuse the cancellation with 225, leaving
            // the CT-e authorised.
            view.Justificativa = "Erro";
            vm.CancelaCTe();
            Assert.StartsWith("225 - Rejeição", servicos.Mensagem);
            Assert.Equal(("Autorizado", "Autorizado"), (vm.CTes[0].SituacaoCTe, RestClient.Get<CTeDTO>("VendasAPI/CTes", vm.CTes[0].IdCTe.Value).SituacaoCTe));

            vm.CTesSelecionados = vm.CTes.Skip(1).ToList();
            // The second CT-e was never transmitted, so it can be deleted.
            vm.ExcluiCTe();
            Assert.Single(vm.CTes);
        }

        [Fact]
        public void UsuarioSemPermissaoNaoAlteraCTeNemParametrosDeEmail()
        {
            var (vm, view, servicos) = lista();
            vm.IncluiCTe();
            vm.CTesSelecionados = vm.CTes.ToList();
            Facilities.classes.Login.Entra("consulta");
            // Throwing here would fail the test if the editor opened despite the missing
            // permission.
            view.Edicao = e => throw new Exception("não deveria editar");
            vm.AlteraCTe();
            Assert.Equal("Sem permissão!", servicos.Mensagem);
            // Clears the first message so the next assert sees only what AlteraParametrosDeEmail
            // reports.
            servicos.Mensagem = null;
            vm.AlteraParametrosDeEmail();
            Assert.Equal("Sem permissão!", servicos.Mensagem);
        }

        [Fact]
        public void FiltroRecusaPeriodoInvertido()
        {
            var (vm, _, _) = lista();
            vm.DataInicial = "10/01/2026";
            // The final date falls before the initial one.
            vm.DataFinal = "01/01/2026";
            vm.AplicaFiltro();
            Assert.Equal(new[] { "Data anterior à inicial" }, vm.GetErrors(nameof(vm.DataFinal)));
            // The filter buttons stay visible while the filter is refused.
            Assert.Equal("Visible", vm.VisibilidadeBotoesDoFiltro);
        }

        [Fact]
        public void NovoCTeTrazSerieNaturezaEMunicipioDaInscricaoEServidorNumera()
        {
            var inscricao = Vendas.ConsultaInscricaoEstadual(null, 1);
            var cte = new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 1, TipoDeTomador = 3 });
            // Series, CFOP, nature and ICMS come from inscription 1 and nature 1, and the taker
            // type comes from the preferences.
            Assert.Equal(("1", 5101, "Venda de produção", "00", 12m, 3), (cte.Identificacao.SerieDoCTe, cte.Identificacao.Cfop.Value, cte.Identificacao.NaturezaDaOperacao, cte.Icms.Cst, cte.Icms.Aliquota, cte.TipoDeTomador));
            Assert.Equal(("Sorriso", "MT"), (cte.MunicipioInicio.Nome, cte.MunicipioInicio.UnidadeDaFederacao.Sigla));
            // Nature 3 is not taken by the builder, which leaves the id null.
            Assert.Null(new CTeDTOBuilder().BuildCTe(empresa, inscricao, new PreferenciasCTeDTO { IdNaturezaDeOperacao = 3 }).IdNaturezaDeOperacao);

            Assert.Equal("1", salvo(chaveDeNFe(1)).Identificacao.NumeroDoCTe);
            Assert.Equal("2", salvo(chaveDeNFe(2)).Identificacao.NumeroDoCTe);
        }

        [Fact]
        public void SefazRecusaChaveDocumentosPartesEDuplicidade()
        {
            // With no transported document, SEFAZ refuses with 225.
            var cte = salvo();
            Assert.Equal("225", transmite(cte));
            // Puts 0 in place of the check digit, so SEFAZ refuses the document key with 662.
            cte.NFes.Add(new CTeDTO.NFeDTO { ChaveDeAcesso = chaveDeNFe(7).Substring(0, 43) + "0" });
            Assert.Equal("662", transmite(cte));
            // Restores a valid key and breaks the recipient's CNPJ, which gives 207.
            cte.NFes[0].ChaveDeAcesso = chaveDeNFe(7);
            cte.Destinatario.Cnpj = "45997418000154";
            Assert.Equal("207", transmite(cte));
            cte.Destinatario.Cnpj = "45997418000153";

            // GeraXml returns the path of the file it writes, which is read on the next line.
            var xml = new CTeBuilder().BuildCTe(empresa, Vendas.ConsultaInscricaoEstadual(null, 1), cte, null).GeraXml(empresa, null, "adulterado-" + Guid.NewGuid().ToString("N"), null);
            // Changes only the CT-e number inside the XML, so the access key no longer matches its
            // data and SEFAZ answers 236.
            var adulterado = File.ReadAllText(xml).Replace("<nCT>" + cte.Identificacao.NumeroDoCTe + "<", "<nCT>99<");
            // Posts straight to the CT-e route, bypassing the builder, which would rebuild a
            // consistent XML.
            Assert.Equal("236", RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Autorizacao", new SefazCTeDTO.PedidoDTO { Xml = adulterado }).CStat);

            // The refusals stored nothing, so the first valid send gets 100 and the repeat gets
            // 204 for duplicity.
            Assert.Equal("100", transmite(cte));
            Assert.Equal("204", transmite(cte));
        }
    }
}
