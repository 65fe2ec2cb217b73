// Stands in for GRCTe (the ERP's CT-e library: it builds the CT-e XML from the DTO, signs it with
// the company's A1 certificate, talks to SEFAZ's CT-e web services and prints the DACTE). Here
// it builds the XML and the access key, sends them to the SEFAZ routes of the stand-in server
// (stubs/WebApi, SefazCTe/...) without signing, and writes a plain DACTE with iTextSharp.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Facilities.classes;
using iTextSharp.text;
using iTextSharp.text.pdf;
using WebserviceClients.Rest;

namespace GRCTe.CTe
{
    public class CTeBuilder
    {
        public static readonly XNamespace Ns = "http://www.portalfiscal.inf.br/cte";

        CTeDTO cte;
        string chave;
        XDocument xml;

        /// <summary>
        /// Builds the document's access key and XML; the CNPJs/CPFs given (separated by ';') may
        /// download its XML (autXML).
        /// </summary>
        public CTeBuilder BuildCTe(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, CTeDTO cte, string cnpjsCpfsAutorizados)
        {
            this.cte = cte;
            var uf = inscricaoEstadual.Endereco?.Municipio?.UnidadeDaFederacao?.CodigoIbge ?? "00";
            var emissao = cte.Identificacao.DataDeEmissao ?? DateTime.Today;
            chave = MontaChave(uf, emissao, empresa.CnpjCpf, cte.Identificacao.SerieDoCTe, cte.Identificacao.NumeroDoCTe, cte.Id);
            xml = montaXml(empresa, inscricaoEstadual, uf, emissao, cnpjsCpfsAutorizados);
            return this;
        }

        public RetornoDeTransmissao Transmite(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual)
        {
            var resposta = RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Autorizacao", new SefazCTeDTO.PedidoDTO { Xml = xml.ToString(SaveOptions.DisableFormatting) });
            return new RetornoDeTransmissao
            {
                CTe = new RetornoDeTransmissao.ProtocoloDoCTe { ChDFe = chave, NProt = resposta.NumeroProtocolo },
                Envio = new RetornoDeTransmissao.RetornoDoEnvio { CStat = resposta.CStat, XMotivo = resposta.XMotivo, Xml = resposta.Xml }
            };
        }

        public RetornoDeConsulta ConsultaSituacao(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, string chaveDeAcesso)
        {
            var resposta = RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Consulta", new SefazCTeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso ?? chave });
            return new RetornoDeConsulta { ChCTe = chaveDeAcesso ?? chave, CStat = resposta.CStat, XMotivo = resposta.XMotivo, NProt = resposta.NumeroProtocolo };
        }

        public RetornoDeEvento Cancela(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, string chaveDeAcesso, string justificativa)
        {
            var resposta = RestClient.Post<SefazCTeDTO.RespostaDTO>("SefazCTe/Cancelamento", new SefazCTeDTO.PedidoDTO { ChaveDeAcesso = chaveDeAcesso, Justificativa = justificativa });
            return new RetornoDeEvento { CStat = resposta.CStat, XMotivo = resposta.XMotivo, Xml = resposta.Xml };
        }

        /// <summary>
        /// Writes the authorised XML (or, before authorisation, the XML built) to the files'
        /// folder; answers the file's path.
        /// </summary>
        public string GeraXml(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, string chaveDeAcesso, string arquivoXml)
        {
            var conteudo = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(arquivoXml ?? xml.ToString()));
            return FileWriter.Write(conteudo, null, (chaveDeAcesso ?? chave) + "-procCTe.xml");
        }

        /// <summary>
        /// Writes the DACTE, the printed summary of the CT-e, as a PDF; answers the file's path.
        /// </summary>
        public string GeraDacte(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, string chaveDeAcesso, string arquivoXml)
        {
            var documento = new Document(PageSize.A4, 30, 30, 30, 30);
            var conteudo = new MemoryStream();
            var writer = PdfWriter.GetInstance(documento, conteudo);
            writer.CloseStream = false;
            documento.Open();
            var titulo = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 11);
            var negrito = FontFactory.GetFont(FontFactory.HELVETICA_BOLD, 8);
            var normal = FontFactory.GetFont(FontFactory.HELVETICA, 8);
            documento.Add(new Paragraph("DACTE - Documento Auxiliar do Conhecimento de Transporte Eletrônico", titulo));
            var protocolo = arquivoXml == null ? null : XDocument.Parse(arquivoXml).Descendants(Ns + "nProt").FirstOrDefault()?.Value;
            var tabela = new PdfPTable(2) { WidthPercentage = 100, SpacingBefore = 8 };
            void linha(string rotulo, string valor)
            {
                tabela.AddCell(new PdfPCell(new Phrase(rotulo, negrito)) { BackgroundColor = new BaseColor(235, 235, 235) });
                tabela.AddCell(new Phrase(valor ?? string.Empty, normal));
            }
            string parte(CTeDTO.ParteDTO p) => p == null ? null : $"{p.Nome} - {p.Cnpj ?? p.Cpf}";
            linha("Chave de acesso", chaveDeAcesso ?? chave);
            linha("Protocolo de autorização", protocolo ?? "(sem valor fiscal)");
            linha("Emitente", $"{empresa.RazaoSocial} - {empresa.CnpjCpf} - IE {inscricaoEstadual.Numero}");
            linha("Série / número", $"{cte.Identificacao.SerieDoCTe} / {cte.Identificacao.NumeroDoCTe}");
            linha("Emissão", cte.Identificacao.DataDeEmissao?.ToString("dd/MM/yyyy"));
            linha("CFOP / natureza", $"{cte.Identificacao.Cfop} - {cte.Identificacao.NaturezaDaOperacao}");
            linha("Início / fim da prestação", $"{cte.MunicipioInicio?.Nome}-{cte.MunicipioInicio?.UnidadeDaFederacao?.Sigla} / {cte.MunicipioFim?.Nome}-{cte.MunicipioFim?.UnidadeDaFederacao?.Sigla}");
            linha("Remetente", parte(cte.Remetente));
            linha("Expedidor", parte(cte.Expedidor));
            linha("Recebedor", parte(cte.Recebedor));
            linha("Destinatário", parte(cte.Destinatario));
            linha("Tomador", parte(tomador()));
            linha("Produto predominante", cte.InformacoesDaCarga.ProdutoPredominante);
            linha("Valor da carga", cte.InformacoesDaCarga.ValorTotalDaCarga.ToString("#,##0.00"));
            foreach (var componente in cte.ValoresDaPrestacaoDeServico.Componentes)
                linha("Componente: " + componente.Nome, componente.Valor.ToString("#,##0.00"));
            linha("Valor total da prestação", cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico.ToString("#,##0.00"));
            linha("Valor a receber", cte.ValoresDaPrestacaoDeServico.ValorAReceber.ToString("#,##0.00"));
            linha("ICMS", $"CST {cte.Icms.Cst} - base {cte.Icms.BaseDeCalculo:#,##0.00} - {cte.Icms.Aliquota:0.##}% - {cte.Icms.Valor:#,##0.00}");
            foreach (var nfe in cte.NFes)
                linha("NF-e", nfe.ChaveDeAcesso);
            foreach (var nf in cte.NFs)
                linha("NF", $"{nf.Serie}/{nf.Numero} de {nf.DataDeEmissao:dd/MM/yyyy} - {nf.ValorTotal:#,##0.00}");
            documento.Add(tabela);
            if (!string.IsNullOrWhiteSpace(cte.Observacoes))
                documento.Add(new Paragraph("Observações: " + cte.Observacoes, normal));
            documento.Close();
            conteudo.Position = 0;
            return FileWriter.Write(conteudo, null, (chaveDeAcesso ?? chave) + "-dacte.pdf");
        }

        /// <summary>
        /// The 44 digits of the key: UF, year and month, CNPJ (a CPF padded with zeros), model 57,
        /// series, number, form of emission 1, a code of the document and the check digit.
        /// </summary>
        public static string MontaChave(string uf, DateTime emissao, string cnpjCpf, string serie, string numero, int codigo)
        {
            var semDigito = uf.PadLeft(2, '0') + emissao.ToString("yyMM") + (cnpjCpf ?? string.Empty).PadLeft(14, '0') + "57"
                          + (serie ?? "0").PadLeft(3, '0') + (numero ?? "0").PadLeft(9, '0') + "1" + (codigo * 7919 % 100000000).ToString("00000000");
            return semDigito + Infra.Service.ValidadorDeChaveDeAcesso.DigitoVerificador(semDigito);
        }

        CTeDTO.ParteDTO tomador()
        {
            switch (cte.TipoDeTomador)
            {
                case 1: return cte.Expedidor;
                case 2: return cte.Recebedor;
                case 3: return cte.Destinatario;
                case 4: return cte.Tomador;
                default: return cte.Remetente;
            }
        }

        XDocument montaXml(EmpresaDTO empresa, InscricaoEstadualDTO inscricaoEstadual, string uf, DateTime emissao, string cnpjsCpfsAutorizados)
        {
            var invariante = CultureInfo.InvariantCulture;
            string valor(decimal v) => v.ToString("0.00", invariante);
            XElement parte(string nome, CTeDTO.ParteDTO p) => p == null ? null
                : new XElement(Ns + nome, string.IsNullOrEmpty(p.Cnpj) ? new XElement(Ns + "CPF", p.Cpf) : new XElement(Ns + "CNPJ", p.Cnpj),
                               new XElement(Ns + "IE", p.InscricaoEstadual), new XElement(Ns + "xNome", p.Nome));
            XElement unidades(CTeDTO.UnidadeDeTransporteDTO u) => new XElement(Ns + "infUnidTransp", new XElement(Ns + "tpUnidTransp", u.Tipo), new XElement(Ns + "idUnidTransp", u.Identificacao));
            var infCte = new XElement(Ns + "infCte", new XAttribute("versao", "4.00"), new XAttribute("Id", "CTe" + chave),
                new XElement(Ns + "ide",
                    new XElement(Ns + "cUF", uf),
                    new XElement(Ns + "cCT", chave.Substring(35, 8)),
                    new XElement(Ns + "CFOP", cte.Identificacao.Cfop),
                    new XElement(Ns + "natOp", cte.Identificacao.NaturezaDaOperacao),
                    new XElement(Ns + "mod", "57"),
                    new XElement(Ns + "serie", cte.Identificacao.SerieDoCTe),
                    new XElement(Ns + "nCT", cte.Identificacao.NumeroDoCTe),
                    new XElement(Ns + "dhEmi", emissao.ToString("yyyy-MM-ddTHH:mm:sszzz", invariante)),
                    new XElement(Ns + "tpAmb", inscricaoEstadual.AmbienteCTe == "Produção" ? "1" : "2"),
                    new XElement(Ns + "cDV", chave.Substring(43)),
                    new XElement(Ns + "modal", "01"),
                    new XElement(Ns + "cMunIni", cte.MunicipioInicio?.CodigoIbge),
                    new XElement(Ns + "xMunIni", cte.MunicipioInicio?.Nome),
                    new XElement(Ns + "UFIni", cte.MunicipioInicio?.UnidadeDaFederacao?.Sigla),
                    new XElement(Ns + "cMunFim", cte.MunicipioFim?.CodigoIbge),
                    new XElement(Ns + "xMunFim", cte.MunicipioFim?.Nome),
                    new XElement(Ns + "UFFim", cte.MunicipioFim?.UnidadeDaFederacao?.Sigla),
                    new XElement(Ns + "toma", cte.TipoDeTomador)),
                new XElement(Ns + "emit",
                    new XElement(Ns + "CNPJ", empresa.CnpjCpf),
                    new XElement(Ns + "IE", inscricaoEstadual.Numero),
                    new XElement(Ns + "xNome", empresa.RazaoSocial)),
                parte("rem", cte.Remetente),
                parte("exped", cte.Expedidor),
                parte("receb", cte.Recebedor),
                parte("dest", cte.Destinatario),
                cte.TipoDeTomador == 4 ? parte("toma4", cte.Tomador) : null,
                new XElement(Ns + "vPrest",
                    new XElement(Ns + "vTPrest", valor(cte.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico)),
                    new XElement(Ns + "vRec", valor(cte.ValoresDaPrestacaoDeServico.ValorAReceber)),
                    cte.ValoresDaPrestacaoDeServico.Componentes.Select(c => new XElement(Ns + "Comp", new XElement(Ns + "xNome", c.Nome), new XElement(Ns + "vComp", valor(c.Valor))))),
                new XElement(Ns + "imp",
                    new XElement(Ns + "ICMS",
                        new XElement(Ns + "CST", cte.Icms.Cst),
                        new XElement(Ns + "vBC", valor(cte.Icms.BaseDeCalculo)),
                        new XElement(Ns + "pICMS", valor(cte.Icms.Aliquota)),
                        new XElement(Ns + "vICMS", valor(cte.Icms.Valor)))),
                new XElement(Ns + "infCTeNorm",
                    new XElement(Ns + "infCarga",
                        new XElement(Ns + "vCarga", valor(cte.InformacoesDaCarga.ValorTotalDaCarga)),
                        new XElement(Ns + "proPred", cte.InformacoesDaCarga.ProdutoPredominante),
                        new XElement(Ns + "xOutCat", cte.InformacoesDaCarga.OutrasCaracteristicas),
                        cte.InformacoesDaCarga.Quantidades.Select(q => new XElement(Ns + "infQ", new XElement(Ns + "cUnid", q.CodigoDaUnidade), new XElement(Ns + "tpMed", q.TipoDeMedida), new XElement(Ns + "qCarga", q.Quantidade.ToString("0.0000", invariante))))),
                    new XElement(Ns + "infDoc",
                        cte.NFs.Select(n => new XElement(Ns + "infNF", new XElement(Ns + "mod", n.Modelo), new XElement(Ns + "serie", n.Serie), new XElement(Ns + "nDoc", n.Numero),
                                                          new XElement(Ns + "dEmi", n.DataDeEmissao?.ToString("yyyy-MM-dd")), new XElement(Ns + "vNF", valor(n.ValorTotal)), n.UnidadesDeTransporte.Select(unidades))),
                        cte.NFes.Select(n => new XElement(Ns + "infNFe", new XElement(Ns + "chave", n.ChaveDeAcesso), n.UnidadesDeTransporte.Select(unidades)))),
                    new XElement(Ns + "cobr",
                        cte.Duplicatas.Select(d => new XElement(Ns + "dup", new XElement(Ns + "nDup", d.Numero), new XElement(Ns + "dVenc", d.DataDeVencimento?.ToString("yyyy-MM-dd")), new XElement(Ns + "vDup", valor(d.Valor)))))),
                (cnpjsCpfsAutorizados ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                    .Select(a => new XElement(Ns + "autXML", a.Trim().Length == 11 ? new XElement(Ns + "CPF", a.Trim()) : new XElement(Ns + "CNPJ", a.Trim()))),
                string.IsNullOrWhiteSpace(cte.Observacoes) ? null : new XElement(Ns + "compl", new XElement(Ns + "xObs", cte.Observacoes)));
            return new XDocument(new XElement(Ns + "CTe", infCte));
        }
    }

    /// <summary>
    /// SEFAZ's answer to a CT-e sent: the status of the sending and the document's key and
    /// protocol.
    /// </summary>
    public class RetornoDeTransmissao
    {
        public ProtocoloDoCTe CTe { get; set; }
        public RetornoDoEnvio Envio { get; set; }

        public class ProtocoloDoCTe
        {
            public string ChDFe { get; set; }
            public string NProt { get; set; }
        }

        public class RetornoDoEnvio
        {
            public string CStat { get; set; }
            public string XMotivo { get; set; }
            public string Xml { get; set; }
        }
    }

    public class RetornoDeConsulta
    {
        public string ChCTe { get; set; }
        public string CStat { get; set; }
        public string XMotivo { get; set; }
        public string NProt { get; set; }
    }

    public class RetornoDeEvento
    {
        public string CStat { get; set; }
        public string XMotivo { get; set; }
        public string Xml { get; set; }
    }
}
