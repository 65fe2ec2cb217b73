// Stands in for GRNFe (the ERP's NF-e library: it signs the NF-e XML with the company's A1
// certificate, talks to SEFAZ's NF-e web services (authorisation, query, events, number voiding)
// and prints the DANFE and the correction letter). Here it signs nothing: it sends the XML and
// the events' data to the SEFAZ routes of the stand-in server (stubs/WebApi, SefazNFe/...), reads
// the answers and writes a plain DANFE and correction letter with iTextSharp from the XML.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Facilities.classes;
using Infra.NFe.Types.RetEnviNFe;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Presentation.Infra.Context;
using WebserviceClients.Rest;

namespace GRNFe.Conector
{
    public class NFeConector
    {
        public static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/nfe";

        EmpresaDTO empresa;
        InscricaoEstadualDTO inscricaoEstadual;

        public void InicializaComponente(EmpresaDTO empresa) => this.empresa = empresa;

        public void InicializaComponente(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual)
        {
            this.empresa = empresa;
            this.inscricaoEstadual = inscricaoEstadual;
        }

        public void InicializaComponente(InscricaoEstadualDTO inscricaoEstadual) => this.inscricaoEstadual = inscricaoEstadual;

        /// <summary>
        /// The stand-in signs nothing: it checks that the issuer has a certificate and that the
        /// XML is well formed, and answers it as it is.
        /// </summary>
        public string AssinaNFe(string xml)
        {
            if (empresa?.NomeCertificadoNFe == null)
                throw new Exception("Emitente não possui um certificado digital vinculado!");
            return XDocument.Parse(xml).ToString(SaveOptions.DisableFormatting);
        }

        /// <summary>
        /// Sends a batch of one note; a batch SEFAZ could not read is refused as a whole (215),
        /// otherwise it is processed (104) and the note's protocol tells authorised or rejected.
        /// </summary>
        public TRetEnviNFe TransmiteNFe(string xmlAssinado)
        {
            var resposta = envia("SefazNFe/Autorizacao", new SefazNFeDTO.PedidoDTO { Xml = xmlAssinado });
            if (resposta.CStat == "215")
                return new TRetEnviNFe { cStat = resposta.CStat, xMotivo = resposta.XMotivo };
            return new TRetEnviNFe
            {
                cStat = "104",
                xMotivo = "Lote processado",
                Item = new TProtNFe { infProt = new TProtNFeInfProt { chNFe = resposta.ChaveDeAcesso, cStat = resposta.CStat, xMotivo = resposta.XMotivo, nProt = resposta.NumeroProtocolo } }
            };
        }

        /// <summary>
        /// The authorised note with its protocol (nfeProc).
        /// </summary>
        public string ConsultaXml(string chaveDeAcesso)
        {
            var resposta = envia("SefazNFe/Consulta", new SefazNFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso });
            return resposta.Xml ?? throw new Exception($"{resposta.CStat} - {resposta.XMotivo}");
        }

        public TRetEnvEvento CancelaNota(string chaveDeAcesso, string numeroProtocolo, string justificativa)
        {
            var resposta = envia("SefazNFe/Cancelamento", new SefazNFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, NumeroProtocolo = numeroProtocolo, Justificativa = justificativa });
            return new TRetEnvEvento
            {
                cStat = "128",
                xMotivo = "Lote de evento processado",
                retEvento = new List<TRetEvento> { new TRetEvento { infEvento = new TRetEventoInfEvento { cStat = resposta.CStat, xMotivo = resposta.XMotivo, nProt = resposta.NumeroProtocolo } } }
            };
        }

        /// <summary>
        /// Sends the correction letter; when SEFAZ registers it (135), its XML (procEventoNFe) is
        /// kept as the library keeps it: XmlDestinatario\&lt;key&gt;-cce.xml in the NF-e files' folder.
        /// </summary>
        public RetornoDeEvento EnviaCartaDeCorrecao(string chaveDeAcesso, string texto, string codigoUf, int sequencia)
        {
            var resposta = envia("SefazNFe/CartaDeCorrecao", new SefazNFeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, TextoDaCorrecao = texto, CodigoDaUF = codigoUf, Sequencia = sequencia });
            if (resposta.CStat == "135")
            {
                var pasta = Path.Combine(Context.CaminhoArquivosNFe, "XmlDestinatario");
                Directory.CreateDirectory(pasta);
                File.WriteAllText(Path.Combine(pasta, chaveDeAcesso + "-cce.xml"), resposta.Xml);
            }
            return new RetornoDeEvento { CodigoSituacao = resposta.CStat, Motivo = resposta.XMotivo, NumeroProtocolo = resposta.NumeroProtocolo };
        }

        /// <summary>
        /// Asks SEFAZ to void the range of numbers of the issuer's series, in the year of the
        /// request; homologated (102) answers the XML of the voiding (procInutNFe).
        /// </summary>
        public RetornoDeEvento TransmiteInutilizacaoDeNotas(InutilizacaoDeNFesDTO inutilizacao)
        {
            var resposta = envia("SefazNFe/Inutilizacao", new SefazNFeDTO.PedidoDTO
            {
                CnpjCpf = empresa.CnpjCpf,
                CodigoDaUF = inscricaoEstadual.Endereco?.Municipio?.UnidadeDaFederacao?.CodigoIbge,
                Ano = inutilizacao.Data.ToString("yy"),
                Modelo = inutilizacao.ModeloNFe,
                Serie = inutilizacao.SerieNFe,
                NumeroInicial = inutilizacao.NumeroInicialNFe,
                NumeroFinal = inutilizacao.NumeroFinalNFe,
                Justificativa = inutilizacao.Justificativa
            });
            return new RetornoDeEvento { CodigoSituacao = resposta.CStat, Motivo = resposta.XMotivo, NumeroProtocolo = resposta.NumeroProtocolo, ArquivoXml = resposta.Xml };
        }

        /// <summary>
        /// Writes the correction letter, from its XML, as a PDF; answers the file's path.
        /// </summary>
        public string GeraCceEmPdf(string xml)
        {
            var evento = XDocument.Parse(xml);
            string valor(string nome) => evento.Descendants(Ns + nome).FirstOrDefault()?.Value;
            var pdf = Danfe.Documento("CC-e - Carta de Correção Eletrônica", null, (linha, documento) =>
            {
                linha("Chave de acesso da NF-e", valor("chNFe"));
                linha("Sequência do evento", valor("nSeqEvento"));
                linha("Protocolo", valor("nProt") + " - " + valor("dhRegEvento"));
                linha("Correção", valor("xCorrecao"));
                linha("Condições de uso", valor("xCondUso"));
            });
            return FileWriter.Write(pdf, null, valor("chNFe") + "-cce-" + valor("nSeqEvento") + ".pdf");
        }

        public string GeraDanfeEmPdf(string xml, string chaveDeAcesso, byte[] logotipo)
            => FileWriter.Write(Danfe.Gera(xml, logotipo), null, chaveDeAcesso + "-danfe.pdf");

        static SefazNFeDTO.RespostaDTO envia(string rota, SefazNFeDTO.PedidoDTO pedido) => RestClient.Post<SefazNFeDTO.RespostaDTO>(rota, pedido);
    }

    /// <summary>
    /// The DANFE, the printed summary of a note, written from its XML (the note as sent, or as
    /// authorised with its protocol); also used by the server for its DANFE and preview.
    /// </summary>
    public static class Danfe
    {
        public static MemoryStream Gera(string xml, byte[] logotipo)
        {
            var nota = XDocument.Parse(xml);
            XNamespace ns = NFeConector.Ns;
            string valor(XElement e, params string[] caminho) => caminho.Aggregate(e, (x, n) => x?.Element(ns + n))?.Value;
            var inf = nota.Descendants(ns + "infNFe").First();
            var protocolo = nota.Descendants(ns + "nProt").FirstOrDefault()?.Value;
            return Documento("DANFE - Documento Auxiliar da Nota Fiscal Eletrônica", logotipo, (linha, documento) =>
            {
                linha("Chave de acesso", ((string)inf.Attribute("Id"))?.Replace("NFe", string.Empty));
                linha("Protocolo de autorização", protocolo == null ? "(sem valor fiscal)" : protocolo + " - " + nota.Descendants(ns + "dhRecbto").FirstOrDefault()?.Value);
                linha("Natureza da operação", valor(inf, "ide", "natOp"));
                linha("Série / número", $"{valor(inf, "ide", "serie")} / {valor(inf, "ide", "nNF")}");
                linha("Emissão", valor(inf, "ide", "dhEmi"));
                linha("Emitente", $"{valor(inf, "emit", "xNome")} - {valor(inf, "emit", "CNPJ") ?? valor(inf, "emit", "CPF")} - IE {valor(inf, "emit", "IE")}");
                linha("Destinatário", $"{valor(inf, "dest", "xNome")} - {valor(inf, "dest", "CNPJ") ?? valor(inf, "dest", "CPF")} - IE {valor(inf, "dest", "IE")}");
                foreach (var det in inf.Elements(ns + "det"))
                    linha("Item " + (string)det.Attribute("nItem"), $"{valor(det, "prod", "xProd")} - NCM {valor(det, "prod", "NCM")} - CFOP {valor(det, "prod", "CFOP")} - "
                        + $"{valor(det, "prod", "qCom")} {valor(det, "prod", "uCom")} x {valor(det, "prod", "vUnCom")} = {valor(det, "prod", "vProd")}");
                linha("Valor total da nota", valor(inf, "total", "ICMSTot", "vNF"));
                foreach (var dup in inf.Descendants(ns + "dup"))
                    linha("Duplicata " + valor(dup, "nDup"), $"{valor(dup, "dVenc")} - {valor(dup, "vDup")}");
                linha("Informações complementares", valor(inf, "infAdic", "infCpl"));
            });
        }

        /// <summary>
        /// A page with a title, the logo when there is one, and a table of labels and values that
        /// the caller fills.
        /// </summary>
        internal static MemoryStream Documento(string titulo, byte[] logotipo, Action<Action<string, string>, Document> preenche)
        {
            var documento = new Document(PageSize.A4, 30, 30, 30, 30);
            var conteudo = new MemoryStream();
            PdfWriter.GetInstance(documento, conteudo).CloseStream = false;
            documento.Open();
            if (logotipo != null && logotipo.Length > 0)
            {
                var imagem = Image.GetInstance(logotipo);
                imagem.ScaleToFit(120, 60);
                documento.Add(imagem);
            }
            documento.Add(new Paragraph(titulo, FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 11)));
            var negrito = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            var normal = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            var tabela = new PdfPTable(2) { WidthPercentage = 100, SpacingBefore = 8 };
            tabela.SetWidths(new[] { 1f, 3f });
            preenche((rotulo, texto) =>
            {
                tabela.AddCell(new PdfPCell(new Phrase(rotulo, negrito)) { BackgroundColor = new BaseColor(235, 235, 235) });
                tabela.AddCell(new Phrase(texto ?? string.Empty, normal));
            }, documento);
            documento.Add(tabela);
            documento.Close();
            conteudo.Position = 0;
            return conteudo;
        }
    }

    /// <summary>
    /// The answer to an event sent by the library's simplified calls (correction letter, voiding
    /// of numbers).
    /// </summary>
    public class RetornoDeEvento
    {
        public string CodigoSituacao { get; set; }
        public string Motivo { get; set; }
        public string NumeroProtocolo { get; set; }
        public string ArquivoXml { get; set; }
    }
}

namespace Infra.NFe.Types.RetEnviNFe
{
    /// <summary>
    /// SEFAZ's answer to a batch sent (retEnviNFe): the batch status and, when processed, the protocol.
    /// </summary>
    public class TRetEnviNFe
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public object Item { get; set; }
    }

    public class TProtNFe
    {
        public TProtNFeInfProt infProt { get; set; }
    }

    public class TProtNFeInfProt
    {
        public string chNFe { get; set; }
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string nProt { get; set; }
    }

    /// <summary>
    /// SEFAZ's answer to an event batch (retEnvEvento), one retEvento per event.
    /// </summary>
    public class TRetEnvEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public List<TRetEvento> retEvento { get; set; }
    }

    public class TRetEvento
    {
        public TRetEventoInfEvento infEvento { get; set; }
    }

    public class TRetEventoInfEvento
    {
        public string cStat { get; set; }
        public string xMotivo { get; set; }
        public string nProt { get; set; }
    }
}
