/*
 * Tests the import of authorised NF-e XML files into outgoing notes. Each test writes its files
 * into its own temporary folder, which Dispose deletes before releasing the server. Arquivo()
 * builds one fixed note, and its parameters change only the layout, the issuer, the recipient, the
 * product name and any text placed before the root. The files go either straight to
 * NotaFiscalDeSaidaBuilder and ClienteBuilder, or through the note list's ImportaNota. There the
 * test view's callbacks register unknown recipients, replace unknown units and save the note.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Constants.VO;
using DataTransfer.DTO;
using Facilities.Caches;
using GarraNo.Builders;
using GRBase.cadastro.Views;
using WebserviceClients.Rest;
using WebserviceClients.Services;
using Xunit;

namespace GarraNo.Tests
{
    [Collection("Servidor")]
    public class ImportacaoDeNotasTests : IDisposable
    {
        readonly ServidorDeTeste servidor = new ServidorDeTeste();
        /// <summary>
        /// A GUID in the name gives each test its own folder.
        /// </summary>
        readonly string pasta = Path.Combine(Path.GetTempPath(), "importacao-" + Guid.NewGuid().ToString("N"));

        public ImportacaoDeNotasTests()
        {
            Directory.CreateDirectory(pasta);
        }

        public void Dispose()
        {
            // The folder is deleted recursively, together with every file the test wrote into it.
            Directory.Delete(pasta, true);
            servidor.Dispose();
        }

        /// <summary>
        /// An authorised NF-e (nfeProc) of the layout given, issued by Fazenda Santa Luzia (IE
        /// 131234567, series 1) to the recipient given, with two items: 30 t of soybeans (ICMS 00,
        /// PIS and COFINS) and 2 bags of seed (ICMS 40, IPI not taxed).
        /// </summary>
        string Arquivo(string versao, string emitente = "<CNPJ>11222333000181</CNPJ><xNome>AGROPECUARIA SANTA LUZIA LTDA</xNome><IE>131234567</IE>", string documentoDoDestinatario = "<CNPJ>04252011000110</CNPJ>", string antes = "", string produto = "SOJA EM GRAOS")
        {
            // Layout 2.00 carries date-only dEmi and dSaiEnt, while later layouts carry dhEmi and
            // dhSaiEnt with a time and an offset. Every layout must give the same issue and
            // departure dates.
            var datas = versao == "2.00" ? "<dEmi>2026-11-05</dEmi><dSaiEnt>2026-11-06</dSaiEnt>"
                : "<dhEmi>2026-11-05T10:00:00-04:00</dhEmi><dhSaiEnt>2026-11-06T09:00:00-04:00</dhSaiEnt>";
            var ipi = "<IPI><cEnq>999</cEnq><IPINT><CST>53</CST></IPINT></IPI>";
            // The antes text goes before the root element, which is where RecusasDoArquivo places
            // a DOCTYPE. The totals agree: 30 × 2200.50 = 66015, plus 620, plus 150 of freight,
            // less 20 of discount, gives the vNF of 66765.
            var xml = antes + $@"<nfeProc xmlns=""http://www.portalfiscal.inf.br/nfe"" versao=""{versao}""><NFe><infNFe versao=""{versao}"" Id=""NFe51261111222333000181550010000004561000004565"">
<ide><cUF>51</cUF><natOp>Venda de produção do estabelecimento</natOp><mod>55</mod><serie>1</serie><nNF>456</nNF>{datas}<tpNF>1</tpNF><tpAmb>1</tpAmb></ide>
<emit>{emitente}<CRT>3</CRT></emit>
<dest>{documentoDoDestinatario}<xNome>Cerealista Horizonte Ltda</xNome><enderDest><xLgr>Rua das Palmeiras</xLgr><nro>1500</nro><xBairro>Centro</xBairro><cMun>5105259</cMun><xMun>Lucas do Rio Verde</xMun><UF>MT</UF><CEP>78455000</CEP><fone>6535491234</fone></enderDest><IE>132654987</IE></dest>
<det nItem=""1""><prod><cProd>SOJA</cProd><xProd>{produto}</xProd><NCM>12019000</NCM><CFOP>5101</CFOP><uCom>TON</uCom><qCom>30.0000</qCom><vUnCom>2200.5000000000</vUnCom><vProd>66015.00</vProd><vFrete>150.00</vFrete></prod>
<imposto><ICMS><ICMS00><orig>0</orig><CST>00</CST><vBC>66015.00</vBC><pICMS>7.00</pICMS><vICMS>4621.05</vICMS></ICMS00></ICMS><PIS><PISAliq><CST>01</CST><vPIS>1089.25</vPIS></PISAliq></PIS><COFINS><COFINSAliq><CST>01</CST><vCOFINS>5017.14</vCOFINS></COFINSAliq></COFINS></imposto></det>
<det nItem=""2""><prod><cProd>SEMENTE</cProd><xProd>SEMENTE DE SOJA</xProd><NCM>12011000</NCM><CFOP>5102</CFOP><uCom>SC</uCom><qCom>2.0000</qCom><vUnCom>310.0000</vUnCom><vProd>620.00</vProd><vDesc>20.00</vDesc></prod>
<imposto><ICMS><ICMS40><orig>0</orig><CST>40</CST></ICMS40></ICMS>{ipi}<PIS><PISNT><CST>07</CST></PISNT></PIS><COFINS><COFINSNT><CST>07</CST></COFINSNT></COFINS></imposto></det>
<total><ICMSTot><vNF>66765.00</vNF></ICMSTot></total><transp><modFrete>0</modFrete><vol><qVol>1</qVol><esp>GRANEL</esp><pesoL>30000.000</pesoL><pesoB>30050.000</pesoB></vol></transp>
<cobr><dup><nDup>001</nDup><dVenc>2026-12-05</dVenc><vDup>66765.00</vDup></dup></cobr></infNFe></NFe>
<protNFe versao=""{versao}""><infProt><nProt>151260000001234</nProt><cStat>100</cStat></infProt></protNFe></nfeProc>";
            // The file name starts with the layout and ends with a GUID, so each call writes a new
            // file.
            var arquivo = Path.Combine(pasta, versao + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(arquivo, xml);
            return arquivo;
        }

        /// <summary>
        /// The companies' state registrations come from the server and the natures of operation
        /// from the local cache. The issuer's IE has to match one of these registrations.
        /// </summary>
        static DataTransfer.DTO.NotaFiscalDeSaidaDTO Desserializa(string arquivo)
            => new NotaFiscalDeSaidaBuilder().DesserializaNota(arquivo, TipoDeNotaFiscalDeSaidaVO.NotaFiscal,
                Vendas.ListaInscricoesEstaduais(null), CacheLocal.NaturezasDeOperacoes);

        [Theory]
        [InlineData("2.00")]
        [InlineData("3.10")]
        [InlineData("4.00")]
        public void ImportaNotaDeCadaLeiaute(string versao)
        {
            var nota = Desserializa(Arquivo(versao));

            // The access key is the infNFe Id without its NFe prefix.
            Assert.Equal("51261111222333000181550010000004561000004565", nota.ChaveDeAcesso);
            Assert.Equal("11222333000181", nota.CnpjCpfDaEmpresa);
            Assert.Equal(1, nota.IdInscricaoEstadual);
            Assert.Equal(new DateTime(2026, 11, 5), nota.DataDeEmissao);
            Assert.Equal(new DateTime(2026, 11, 6), nota.DataDeSaida);
            Assert.Equal(TipoDeNotaFiscalVO.Saida.Id, nota.TipoDeNotaFiscal);
            Assert.Equal(TipoDeNotaFiscalDeSaidaVO.NotaFiscalFatura, nota.Tipo);
            Assert.Equal("04252011000110", nota.CnpjCpfDoCliente);

            // Each item's cProd becomes its stock item's reference, in file order.
            Assert.Equal(new[] { "SOJA", "SEMENTE" }, nota.Itens.Select(i => i.ItemDeEstoque.Referencia));
            var soja = nota.Itens[0];
            Assert.Equal(30m, soja.Quantidade);
            Assert.Equal(2200.5m, soja.ValorUnitario);
            Assert.Equal(66015m, soja.ValorTotal);
            Assert.Equal(150m, soja.ValorFrete);
            Assert.Equal(5101, soja.CfopSaida);
            Assert.Equal(4621.05m, soja.ValorIcms);
            Assert.Equal(1089.25m, soja.ValorPis);
            Assert.Equal(5017.14m, soja.ValorCofins);
            Assert.Equal(5102, nota.Itens[1].CfopSaida);
            Assert.Equal(20m, nota.Itens[1].ValorDesconto);
            // The item totals add up to 66015 + 620 = 66635, before the discount and the freight.
            Assert.Equal(66635m, nota.Itens.Sum(i => i.ValorTotal));

            // The one duplicate carries the note's full value, and the volume keeps its gross
            // weight.
            Assert.Equal(66765m, nota.Duplicatas.Single().Valor);
            Assert.Equal(30050m, nota.Volumes.Single().PesoBruto);
        }

        /// <summary>
        /// The recipient read from the file, registered through the client editor as the import
        /// offers it.
        /// </summary>
        [Fact]
        public void CadastraDestinatarioDoArquivo()
        {
            // A CPF recipient comes out as a natural person without a CNPJ, and the phone
            // 6535491234 is formatted as (65) 3549-1234.
            var cliente = new ClienteBuilder().DesserializaDestinatario(Arquivo("4.00", documentoDoDestinatario: "<CPF>52998224725</CPF>"), true, false, Cache.MunicipioCache.Municipios);
            Assert.False(cliente.Juridica);
            Assert.Null(cliente.Cnpj);
            Assert.Equal("(65) 3549-1234", cliente.Telefone);

            // btSalvar_Click is invoked by reflection, as a click on the save button would run it,
            // without the form being shown.
            using (var editor = new ClienteFornecedorView(cliente, false))
                typeof(ClienteFornecedorView).GetMethod("btSalvar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, EventArgs.Empty });

            // The save gives the recipient an Id. The municipality name comes from the file's
            // municipality code, looked up in the cache.
            Assert.NotEqual(0, cliente.Id);
            var salvo = WebserviceClients.Services.Administracao.ListaClientesFornecedores(null).Single(c => c.Id == cliente.Id);
            Assert.Equal("52998224725", salvo.CnpjCpf);
            Assert.Equal("Lucas do Rio Verde", salvo.Municipio.Nome);
            Assert.True(salvo.IsCliente);
        }

        /// <summary>
        /// The list imports the file: the unknown recipient is registered through the client
        /// editor, the unknown unit (TON) replaced by a registered one (KG) through the unit
        /// picker, and the note editor saves the note with its items in file order and its
        /// totals; a file whose issuer is not a company is refused.
        /// </summary>
        [Fact]
        public void ImportaPelaLista()
        {
            // The callbacks answer the import's questions: an unknown recipient is registered
            // through the client editor, and an unknown unit is replaced by the registered KG.
            var view = new NotasFiscaisDeSaidaTests.NotasDeTeste
            {
                Nota = NotasFiscaisDeSaidaTests.salva,
                Cliente = cliente =>
                {
                    using (var editor = new ClienteFornecedorView(cliente, false))
                        typeof(ClienteFornecedorView).GetMethod("btSalvar_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { null, EventArgs.Empty });
                    return cliente.Id != 0;
                },
                OpcaoDeUnidade = "Utilizar unidade já cadastrada",
                Unidade = Cache.UnidadeDeMedidaCache.Unidades.Single(u => u.Abreviatura == "KG")
            };
            var vm = NotasFiscaisDeSaidaTests.lista(view, 11, 30);
            var antes = vm.Notas.Count;
            vm.ImportaNota(Arquivo("4.00", documentoDoDestinatario: "<CPF>52998224725</CPF>"));
            Assert.Null(view.Mensagem);
            Assert.Equal(antes + 1, vm.Notas.Count);

            var gravada = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", vm.Notas[antes - 1].Id);
            Assert.Equal(new[] { "SOJA EM GRAOS", "SEMENTE DE SOJA" }, gravada.Itens.Select(i => i.Especificacoes));
            // TON is replaced by KG, while SC is kept.
            Assert.Equal(new[] { "KG", "SC" }, gravada.Itens.Select(i => i.AbreviaturaDaUnidadeDeMedida));
            Assert.Equal(66635m, gravada.ValorTotalDosProdutos);
            // The note's client is the recipient that was just registered, with the CPF from the
            // file.
            Assert.Equal("52998224725", Administracao.ListaClientesFornecedores(null).Single(c => c.Id == gravada.IdCliente).CnpjCpf);

            // The issuer's IE is the company's, but its CNPJ is not a company's, so the list
            // refuses the file with this message.
            vm.ImportaNota(Arquivo("4.00", "<CNPJ>04252011000110</CNPJ><xNome>CEREALISTA</xNome><IE>131234567</IE>"));
            Assert.Equal("O emitente 04252011000110 - CEREALISTA não consta no cadastro de empresas!", view.Mensagem);
        }

        /// <summary>
        /// A file to a registered client whose product is a registered stock item (Soja em grão,
        /// of the group Grãos): the item takes it and its group's stock account, and the note is
        /// saved.
        /// </summary>
        [Fact]
        public void ImportaProdutoCadastrado()
        {
            var view = new NotasFiscaisDeSaidaTests.NotasDeTeste
            {
                Nota = NotasFiscaisDeSaidaTests.salva,
                OpcaoDeUnidade = "Utilizar unidade já cadastrada",
                Unidade = Cache.UnidadeDeMedidaCache.Unidades.Single(u => u.Abreviatura == "KG")
            };
            var vm = NotasFiscaisDeSaidaTests.lista(view, 11, 30);
            var antes = vm.Notas.Count;
            // The recipient's CNPJ is already a registered client, and the product name matches a
            // registered stock item, so no callback is needed.
            vm.ImportaNota(Arquivo("4.00", documentoDoDestinatario: "<CNPJ>45997418000153</CNPJ>", produto: "Soja em grão"));
            Assert.Null(view.Mensagem);
            Assert.Equal(antes + 1, vm.Notas.Count);

            var soja = RestClient.Get<NotaFiscalDeSaidaDTO>("VendasAPI/NotasFiscaisDeSaida/Nota", vm.Notas[antes - 1].Id).Itens[0];
            // The item takes stock item 1 and its group's stock account, 3.
            Assert.Equal(new int?[] { 1, 3 }, new[] { soja.ItemDeEstoque.Id, soja.ItemDeEstoque.IdContaDeEstoque });
        }

        [Fact]
        public void RecusasDoArquivo()
        {
            // An issuer that is not a company has no state registration of the companies.
            var erro = Assert.Throws<Exception>(() => Desserializa(Arquivo("4.00", "<CNPJ>04252011000110</CNPJ><IE>132654987</IE>")));
            Assert.StartsWith("Inscrição estadual 132654987 não encontrada", erro.Message);

            // Layout 1.10 is refused by both builders with the same message.
            erro = Assert.Throws<Exception>(() => Desserializa(Arquivo("1.10")));
            Assert.Equal("XML versão 1.10 não suportada!", erro.Message);
            erro = Assert.Throws<Exception>(() => new ClienteBuilder().DesserializaDestinatario(Arquivo("1.10"), true, false, Cache.MunicipioCache.Municipios));
            Assert.Equal("XML versão 1.10 não suportada!", erro.Message);

            // A file that declares a DTD must fail to read. ThrowsAny also accepts any exception
            // derived from InvalidOperationException.
            var comDtd = Arquivo("4.00", antes: "<!DOCTYPE nfeProc [<!ENTITY x \"y\">]>");
            Assert.ThrowsAny<InvalidOperationException>(() => Desserializa(comDtd));
        }
    }
}
