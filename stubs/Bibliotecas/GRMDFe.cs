// Stands in for GRMDFe (the ERP's MDF-e library: it builds the manifest's XML from the DTO, signs
// it with the company's A1 certificate, talks to SEFAZ's MDF-e web services and prints the
// DAMDFE). Here it builds the access key and the XML, sends them to the SEFAZ routes of the
// stand-in server (stubs/WebApi, SefazMDFe/...) without signing, and writes a plain DAMDFE with
// iTextSharp from the XML.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Facilities.classes;
using GRMDFe.Types.retConsReciMDFe;
using GRMDFe.Types.RetMDFe;
using GRMDFe.Types.retEventoMDFe;
using iTextSharp.text;
using iTextSharp.text.pdf;
using WebserviceClients.Rest;

namespace GRMDFe
{
    public class MDFeConector
    {
        public static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/mdfe";

        EmpresaDTO empresa;
        InscricaoEstadualDTO inscricao;
        string chave;
        XDocument xml;

        public void InicializaComponente(EmpresaDTO empresa, InscricaoEstadualDTO inscricao)
        {
            this.empresa = empresa;
            this.inscricao = inscricao;
        }

        /// <summary>
        /// Builds the manifest's access key and XML (MDF-e 3.00, road modal).
        /// </summary>
        public void CarregaMDFe(MDFeDTO mdfe, EmpresaDTO empresa, InscricaoEstadualDTO inscricao)
        {
            InicializaComponente(empresa, inscricao);
            var uf = inscricao.Endereco?.Municipio?.UnidadeDaFederacao?.CodigoIbge ?? mdfe.CodigoDaUFDoEmitente ?? "00";
            chave = MontaChave(uf, mdfe.DataDeEmissao, empresa.CnpjCpf, mdfe.SerieDoManifesto, mdfe.NumeroDoManifesto, mdfe.CodigoDoManifesto);
            xml = new XDocument(new XElement(Ns + "MDFe", new XElement(Ns + "infMDFe", new XAttribute("versao", "3.00"), new XAttribute("Id", "MDFe" + chave),
                ide(mdfe, uf), emit(), new XElement(Ns + "infModal", new XAttribute("versaoModal", "3.00"), rodo(mdfe)), infDoc(mdfe), prodPred(mdfe), tot(mdfe),
                new XElement(Ns + "infAdic", opcional("infAdFisco", mdfe.InfoAdicionaisFisco), opcional("infCpl", mdfe.InfoComplementaresContribuinte)))));
        }

        public TRetMDFe TransmiteMDFe()
        {
            var resposta = RestClient.Post<SefazMDFeDTO.RespostaDTO>("SefazMDFe/Autorizacao", new SefazMDFeDTO.PedidoDTO { Xml = xml.ToString(SaveOptions.DisableFormatting) });
            return new TRetMDFe { cStat = resposta.CStat, xMotivo = resposta.XMotivo, protMDFe = protocolo(resposta) };
        }

        /// <summary>
        /// The stand-in authorises at once; the receipt is the access key.
        /// </summary>
        public TRetConsReciMDFe ConsultaRecibo(string recibo)
        {
            var resposta = RestClient.Post<SefazMDFeDTO.RespostaDTO>("SefazMDFe/Consulta", new SefazMDFeDTO.PedidoDTO { ChaveDeAcesso = recibo ?? chave });
            return new TRetConsReciMDFe { cStat = resposta.CStat, xMotivo = resposta.XMotivo, protMDFe = protocolo(resposta) };
        }

        public string RecuperaArquivoXmlTransmitido(string chaveDeAcesso)
            => RestClient.Post<SefazMDFeDTO.RespostaDTO>("SefazMDFe/Consulta", new SefazMDFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso }).Xml;

        public TRetEventoMDFe CancelaMDFe(string chaveDeAcesso, string protocolo, string justificativa)
            => Services.RetEventoDeserializer.Deserialize(evento("SefazMDFe/Cancelamento", new SefazMDFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, NumeroProtocolo = protocolo, Justificativa = justificativa }));

        public TRetEventoMDFe EncerraMDFe(string chaveDeAcesso, string protocolo, string codigoDaUF, string codigoDoMunicipio, DateTime dataDoEncerramento)
            => Services.RetEventoDeserializer.Deserialize(evento("SefazMDFe/Encerramento", new SefazMDFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, NumeroProtocolo = protocolo, CodigoDaUF = codigoDaUF, CodigoDoMunicipio = codigoDoMunicipio, DataDoEncerramento = dataDoEncerramento }));

        /// <summary>
        /// Answers SEFAZ's XML of the event (retEventoMDFe).
        /// </summary>
        public string AdicionaCondutor(string chaveDeAcesso, string protocolo, string nome, string cpf)
            => evento("SefazMDFe/InclusaoDeCondutor", new SefazMDFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, NumeroProtocolo = protocolo, NomeDoCondutor = nome, CpfDoCondutor = cpf });

        static string evento(string rota, SefazMDFeDTO.PedidoDTO pedido) => RestClient.Post<SefazMDFeDTO.RespostaDTO>(rota, pedido).Xml;

        static TProtMDFe protocolo(SefazMDFeDTO.RespostaDTO resposta)
            => resposta.NumeroProtocolo == null ? new TProtMDFe { infProt = new TInfProt { cStat = resposta.CStat, xMotivo = resposta.XMotivo, chMDFe = resposta.ChaveDeAcesso } }
                : new TProtMDFe { infProt = new TInfProt { cStat = "100", xMotivo = resposta.XMotivo, chMDFe = resposta.ChaveDeAcesso, nProt = resposta.NumeroProtocolo, dhRecbto = resposta.DataDeRecebimento } };

        /// <summary>
        /// Writes the DAMDFE, the printed summary of the authorised manifest, from its XML;
        /// answers the file's path.
        /// </summary>
        public string GeraArquivoPdf(string arquivoXml, byte[] logotipo)
        {
            if (string.IsNullOrWhiteSpace(arquivoXml))
                throw new Exception("MDFe sem o arquivo XML autorizado!");
            var proc = XDocument.Parse(arquivoXml);
            string valor(string nome) => proc.Descendants(Ns + nome).FirstOrDefault()?.Value;
            var documento = new Document(PageSize.A4, 30, 30, 30, 30);
            var conteudo = new MemoryStream();
            PdfWriter.GetInstance(documento, conteudo).CloseStream = false;
            documento.Open();
            var negrito = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            var normal = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            documento.Add(new Paragraph("DAMDFE - Documento Auxiliar do Manifesto Eletrônico de Documentos Fiscais", FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 11)));
            var tabela = new PdfPTable(2) { WidthPercentage = 100, SpacingBefore = 8 };
            void linha(string rotulo, string texto)
            {
                tabela.AddCell(new PdfPCell(new Phrase(rotulo, negrito)) { BackgroundColor = new BaseColor(235, 235, 235) });
                tabela.AddCell(new Phrase(texto ?? string.Empty, normal));
            }
            linha("Chave de acesso", valor("chMDFe"));
            linha("Protocolo de autorização", valor("nProt") + " - " + valor("dhRecbto"));
            linha("Emitente", $"{valor("xNome")} - {valor("CNPJ") ?? valor("CPF")} - IE {valor("IE")}");
            linha("Série / número", $"{valor("serie")} / {valor("nMDF")}");
            linha("Percurso", $"{valor("UFIni")} a {valor("UFFim")}");
            foreach (var veiculo in proc.Descendants(Ns + "veicTracao").Concat(proc.Descendants(Ns + "veicReboque")))
                linha(veiculo.Name.LocalName == "veicTracao" ? "Veículo de tração" : "Reboque", $"{veiculo.Element(Ns + "placa")?.Value} - {veiculo.Element(Ns + "UF")?.Value}");
            foreach (var condutor in proc.Descendants(Ns + "condutor"))
                linha("Condutor", $"{condutor.Element(Ns + "xNome")?.Value} - CPF {condutor.Element(Ns + "CPF")?.Value}");
            foreach (var documentoFiscal in proc.Descendants(Ns + "chNFe").Concat(proc.Descendants(Ns + "chCTe")))
                linha(documentoFiscal.Name.LocalName == "chNFe" ? "NF-e" : "CT-e", documentoFiscal.Value);
            linha("Quantidade de documentos", $"NF-e {valor("qNFe") ?? "0"} / CT-e {valor("qCTe") ?? "0"}");
            linha("Peso bruto da carga (kg)", valor("qCarga"));
            linha("Valor da carga", valor("vCarga"));
            documento.Add(tabela);
            documento.Close();
            conteudo.Position = 0;
            return FileWriter.Write(conteudo, null, valor("chMDFe") + "-damdfe.pdf");
        }

        /// <summary>
        /// The 44 digits of the key: UF, year and month, CNPJ (a CPF padded with zeros), model 58,
        /// series, number, form of emission 1, the manifest's code and the check digit.
        /// </summary>
        public static string MontaChave(string uf, DateTime emissao, string cnpjCpf, string serie, string numero, string codigo)
        {
            var semDigito = uf.PadLeft(2, '0') + emissao.ToString("yyMM") + (cnpjCpf ?? string.Empty).PadLeft(14, '0') + "58"
                          + (serie ?? "0").PadLeft(3, '0') + (numero ?? "0").PadLeft(9, '0') + "1" + (codigo ?? "0").PadLeft(8, '0');
            return semDigito + Infra.Service.ValidadorDeChaveDeAcesso.DigitoVerificador(semDigito);
        }

        XElement ide(MDFeDTO mdfe, string uf)
            => new XElement(Ns + "ide", new XElement(Ns + "cUF", uf), new XElement(Ns + "tpAmb", mdfe.Ambiente == "Produção" ? "1" : "2"),
                new XElement(Ns + "tpEmit", mdfe.TipoDoEmitente), mdfe.TipoDoTransportador > 0 ? new XElement(Ns + "tpTransp", mdfe.TipoDoTransportador) : null,
                new XElement(Ns + "mod", "58"), new XElement(Ns + "serie", mdfe.SerieDoManifesto), new XElement(Ns + "nMDF", mdfe.NumeroDoManifesto),
                new XElement(Ns + "cMDF", (mdfe.CodigoDoManifesto ?? "0").PadLeft(8, '0')), new XElement(Ns + "cDV", chave.Substring(43)), new XElement(Ns + "modal", "1"),
                new XElement(Ns + "dhEmi", mdfe.DataDeEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz")), new XElement(Ns + "tpEmis", "1"), new XElement(Ns + "procEmi", "0"),
                new XElement(Ns + "verProc", mdfe.VersaoDoProcessoDeEmissao), new XElement(Ns + "UFIni", mdfe.SiglaDaUfDeOrigem), new XElement(Ns + "UFFim", mdfe.SiglaDaUfDeDestino),
                new XElement(Ns + "infMunCarrega", new XElement(Ns + "cMunCarrega", mdfe.MunicipioDeOrigem?.CodigoIbge), new XElement(Ns + "xMunCarrega", mdfe.MunicipioDeOrigem?.Nome)),
                (mdfe.SiglasDasUFsDoPercurso ?? string.Empty).Split(new[] { ',', ';', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(u => new XElement(Ns + "infPercurso", new XElement(Ns + "UFPer", u.Trim()))));

        XElement emit()
            => new XElement(Ns + "emit", new XElement(Ns + (empresa.IsFisica ? "CPF" : "CNPJ"), empresa.CnpjCpf), new XElement(Ns + "IE", inscricao.Numero),
                new XElement(Ns + "xNome", empresa.RazaoSocial ?? empresa.Nome));

        XElement rodo(MDFeDTO mdfe)
        {
            XElement veiculo(MDFeDTO.Veiculo v, string nome, bool comCondutores)
                => new XElement(Ns + nome, new XElement(Ns + "placa", v.PlacaSemFormatacao), opcional("RENAVAM", v.Renavam), new XElement(Ns + "tara", v.Tara),
                    opcional("capKG", v.CapacidadeKg?.ToString()), opcional("capM3", v.CapacidadeM3?.ToString()),
                    comCondutores ? mdfe.Condutores.Select(c => new XElement(Ns + "condutor", new XElement(Ns + "xNome", c.Nome), new XElement(Ns + "CPF", c.Cpf))) : null,
                    comCondutores ? new XElement(Ns + "tpRod", v.TipoDeRodado) : null, new XElement(Ns + "tpCar", v.TipoDeCarroceria), new XElement(Ns + "UF", v.SiglaDaUF));
            var tracao = mdfe.Veiculos.FirstOrDefault(v => v.IsVeiculoDeTracao);
            return new XElement(Ns + "rodo",
                string.IsNullOrWhiteSpace(mdfe.Ciot) ? null : new XElement(Ns + "infANTT", new XElement(Ns + "infCIOT", new XElement(Ns + "CIOT", mdfe.Ciot),
                    new XElement(Ns + (mdfe.CpfResponsavelCiot != null ? "CPF" : "CNPJ"), mdfe.CpfResponsavelCiot ?? mdfe.CnpjResponsavelCiot))),
                tracao == null ? null : veiculo(tracao, "veicTracao", true),
                mdfe.Veiculos.Where(v => !v.IsVeiculoDeTracao).Select(v => veiculo(v, "veicReboque", false)));
        }

        static XElement infDoc(MDFeDTO mdfe)
            => new XElement(Ns + "infDoc",
                mdfe.NotasFiscais.GroupBy(n => n.MunicipioDeDescarga?.CodigoIbge).Select(g => new XElement(Ns + "infMunDescarga",
                    new XElement(Ns + "cMunDescarga", g.Key), new XElement(Ns + "xMunDescarga", g.First().MunicipioDeDescarga?.Nome),
                    g.Select(n => new XElement(Ns + "infNFe", new XElement(Ns + "chNFe", n.ChaveDeAcesso))))),
                mdfe.CTes.GroupBy(c => c.MunicipioDeDescarga?.CodigoIbge).Select(g => new XElement(Ns + "infMunDescarga",
                    new XElement(Ns + "cMunDescarga", g.Key), new XElement(Ns + "xMunDescarga", g.First().MunicipioDeDescarga?.Nome),
                    g.Select(c => new XElement(Ns + "infCTe", new XElement(Ns + "chCTe", c.ChaveDeAcesso))))));

        static XElement prodPred(MDFeDTO mdfe)
        {
            var produto = mdfe.InfoProdutoPredominante;
            return produto == null ? null : new XElement(Ns + "prodPred", new XElement(Ns + "tpCarga", produto.TipoDeCarga.ToString("00")), new XElement(Ns + "xProd", produto.Descricao),
                opcional("cEAN", produto.Gtin), opcional("NCM", produto.Ncm));
        }

        /// <summary>
        /// The totals: how many notes and CT-es, the value of the cargo and its gross weight in kg.
        /// </summary>
        static XElement tot(MDFeDTO mdfe)
            => new XElement(Ns + "tot", mdfe.NotasFiscais.Any() ? new XElement(Ns + "qNFe", mdfe.NotasFiscais.Count) : null,
                mdfe.CTes.Any() ? new XElement(Ns + "qCTe", mdfe.CTes.Count) : null,
                new XElement(Ns + "vCarga", (mdfe.NotasFiscais.Sum(n => n.Valor) + mdfe.CTes.Sum(c => c.ValorDaCarga)).ToString("0.00", CultureInfo.InvariantCulture)),
                new XElement(Ns + "cUnid", "01"),
                new XElement(Ns + "qCarga", (mdfe.NotasFiscais.Sum(n => n.Quantidade) + mdfe.CTes.Sum(c => c.QuantidadeDeCarga)).ToString("0.0000", CultureInfo.InvariantCulture)));

        static XElement opcional(string nome, string texto) => string.IsNullOrWhiteSpace(texto) ? null : new XElement(Ns + nome, texto);
    }
}

namespace GRMDFe.Services
{
    /// <summary>
    /// Reads SEFAZ's answer to an event of a manifest (retEventoMDFe).
    /// </summary>
    public static class RetEventoDeserializer
    {
        public static TRetEventoMDFe Deserialize(string xml)
        {
            var infEvento = XDocument.Parse(xml).Descendants(MDFeConector.Ns + "infEvento").First();
            string valor(string nome) => infEvento.Element(MDFeConector.Ns + nome)?.Value;
            return new TRetEventoMDFe { infEvento = new TInfEvento { cStat = valor("cStat"), xMotivo = valor("xMotivo"), chMDFe = valor("chMDFe"), tpEvento = valor("tpEvento") } };
        }
    }
}

namespace GRMDFe.Types.RetMDFe
{
    /// <summary>
    /// SEFAZ's answer to the transmission: the status of the sending and the manifest's protocol.
    /// </summary>
    public class TRetMDFe
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public TProtMDFe protMDFe { get; set; }
    }

    public class TProtMDFe
    {
        public TInfProt infProt { get; set; }
    }

    public class TInfProt
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chMDFe { get; set; }
        public string nProt { get; set; }
        public string dhRecbto { get; set; }
    }
}

namespace GRMDFe.Types.retConsReciMDFe
{
    public class TRetConsReciMDFe
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public TProtMDFe protMDFe { get; set; }
    }
}

namespace GRMDFe.Types.retEventoMDFe
{
    public class TRetEventoMDFe
    {
        public TInfEvento infEvento { get; set; }
    }

    public class TInfEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string chMDFe { get; set; }
        public string tpEvento { get; set; }
    }
}
