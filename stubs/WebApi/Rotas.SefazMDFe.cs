/*
 * Answers MDF-e authorisation, query and event requests against the in-memory list
 * Dados.MDFesNaSefaz. Authorisation parses the sent XML, runs its checks in a fixed order and
 * returns the first refusal it meets. When every check passes, it appends a record carrying a
 * protocol and the built mdfeProc. Query and the three events look that record up by access key,
 * and each event goes through eventoDeMDFe, which applies the shared checks before the event's
 * own.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Infra.Service;

namespace WebApi
{
    /// <summary>
    /// Stands in for SEFAZ's MDF-e web services (authorisation, query and the events of
    /// cancellation, closing and inclusion of a driver): checks the manifest sent and answers
    /// with SEFAZ's status codes. Events are refused for a manifest not authorised here.
    /// </summary>
    public partial class Rotas
    {
        static readonly XNamespace nsMDFe = "http://www.portalfiscal.inf.br/mdfe";

        [Rota("POST", "SefazMDFe/Autorizacao")]
        public SefazMDFeDTO.RespostaDTO AutorizaMDFe(Pedido pedido)
        {
            XElement inf;
            // The XML is taken as sent and no signature is checked, whereas SEFAZ refuses an MDF-e
            // that is not digitally signed.
            try { inf = XDocument.Parse(pedido.Le<SefazMDFeDTO.PedidoDTO>().Xml).Root.Element(nsMDFe + "infMDFe"); }
            catch (Exception) { return rejeitaMDFe("215", "Rejeição: Falha no schema XML"); }
            string valor(params string[] caminho) => caminho.Aggregate(inf, (e, n) => e?.Element(nsMDFe + n))?.Value;
            var chave = ((string)inf?.Attribute("Id") ?? string.Empty).Replace("MDFe", string.Empty);
            if (!ValidadorDeChaveDeAcesso.Valida(chave))
                return rejeitaMDFe("236", "Rejeição: Chave de Acesso com dígito verificador inválido", chave);
            var emitente = valor("emit", "CNPJ") ?? valor("emit", "CPF");
            var serie = valor("ide", "serie");
            var numero = valor("ide", "nMDF");
            if (chave.Substring(6, 14) != (emitente ?? string.Empty).PadLeft(14, '0') || chave.Substring(20, 2) != "58"
                || chave.Substring(22, 3) != (serie ?? string.Empty).PadLeft(3, '0') || chave.Substring(25, 9) != (numero ?? string.Empty).PadLeft(9, '0'))
                return rejeitaMDFe("236", "Rejeição: Chave de Acesso inválida (difere dos dados do MDF-e)", chave);
            var tracao = inf.Descendants(nsMDFe + "veicTracao").FirstOrDefault();
            foreach (var (campo, texto) in new[] { ("nMDF", numero), ("UFIni", valor("ide", "UFIni")), ("UFFim", valor("ide", "UFFim")),
                                                   ("cMunCarrega", valor("ide", "infMunCarrega", "cMunCarrega")), ("veicTracao", tracao?.Element(nsMDFe + "placa")?.Value),
                                                   ("vCarga", valor("tot", "vCarga")), ("qCarga", valor("tot", "qCarga")) })
                if (string.IsNullOrWhiteSpace(texto) || texto == "0" || texto == "0.00" || texto == "0.0000")
                    return rejeitaMDFe("225", $"Rejeição: Falha no Schema XML do MDF-e (campo obrigatório {campo})", chave);
            var condutores = tracao.Elements(nsMDFe + "condutor").ToList();
            if (!condutores.Any())
                return rejeitaMDFe("225", "Rejeição: Falha no Schema XML do MDF-e (nenhum condutor informado)", chave);
            foreach (var cpf in condutores.Select(c => c.Element(nsMDFe + "CPF")?.Value))
                if (!ValidadorDeCpf.Valida(cpf))
                    return rejeitaMDFe("207", "Rejeição: CPF do condutor inválido: " + cpf, chave);
            var descargas = inf.Descendants(nsMDFe + "infMunDescarga").ToList();
            if (!descargas.Any() || descargas.Any(d => !d.Elements().Any(e => e.Name == nsMDFe + "infNFe" || e.Name == nsMDFe + "infCTe")))
                return rejeitaMDFe("225", "Rejeição: Falha no Schema XML do MDF-e (município de descarregamento sem documento)", chave);
            foreach (var documento in inf.Descendants(nsMDFe + "chNFe").Concat(inf.Descendants(nsMDFe + "chCTe")).Select(d => d.Value))
                if (!ValidadorDeChaveDeAcesso.Valida(documento))
                    return rejeitaMDFe("662", "Rejeição: Chave de acesso de documento transportado inválida: " + documento, chave);
            var anterior = Dados.MDFesNaSefaz.FirstOrDefault(s => s.CnpjCpfDoEmitente == emitente && s.Serie == serie && s.Numero == numero);
            if (anterior != null)
                return anterior.ChaveDeAcesso == chave
                    ? rejeitaMDFe("204", "Rejeição: Duplicidade de MDF-e [nProt:" + anterior.NumeroProtocolo + "]", chave)
                    : rejeitaMDFe("539", "Rejeição: Duplicidade de MDF-e com diferença na Chave de Acesso", chave);
            var protocolo = chave.Substring(0, 2) + "9" + DateTime.Now.ToString("yy") + (Dados.MDFesNaSefaz.Count + 1).ToString("0000000000");
            var recebimento = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            var proc = new XDocument(new XElement(nsMDFe + "mdfeProc", new XAttribute("versao", "3.00"), inf.Parent,
                new XElement(nsMDFe + "protMDFe", new XElement(nsMDFe + "infProt", new XElement(nsMDFe + "chMDFe", chave), new XElement(nsMDFe + "dhRecbto", recebimento),
                    new XElement(nsMDFe + "nProt", protocolo), new XElement(nsMDFe + "cStat", "100"), new XElement(nsMDFe + "xMotivo", "Autorizado o uso do MDF-e")))));
            Dados.MDFesNaSefaz.Add(new MDFeNaSefaz { ChaveDeAcesso = chave, CnpjCpfDoEmitente = emitente, Serie = serie, Numero = numero, NumeroProtocolo = protocolo,
                CpfsDosCondutores = condutores.Select(c => c.Element(nsMDFe + "CPF")?.Value).ToList(), Xml = proc.ToString() });
            return new SefazMDFeDTO.RespostaDTO { CStat = "100", XMotivo = "Autorizado o uso do MDF-e", ChaveDeAcesso = chave, NumeroProtocolo = protocolo, DataDeRecebimento = recebimento, Xml = proc.ToString() };
        }

        [Rota("POST", "SefazMDFe/Consulta")]
        public SefazMDFeDTO.RespostaDTO ConsultaMDFeNaSefaz(Pedido pedido)
        {
            var chave = pedido.Le<SefazMDFeDTO.PedidoDTO>().ChaveDeAcesso;
            var naSefaz = Dados.MDFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == chave);
            if (naSefaz == null)
                return rejeitaMDFe("217", "Rejeição: MDF-e não consta na base de dados da SEFAZ", chave);
            var (codigo, motivo) = naSefaz.IsCancelado ? ("101", "Cancelamento de MDF-e homologado")
                                 : naSefaz.IsEncerrado ? ("132", "Encerramento de MDF-e homologado") : ("100", "Autorizado o uso do MDF-e");
            return new SefazMDFeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, ChaveDeAcesso = chave, NumeroProtocolo = naSefaz.NumeroProtocolo,
                DataDeRecebimento = XDocument.Parse(naSefaz.Xml).Descendants(nsMDFe + "dhRecbto").First().Value, Xml = naSefaz.Xml };
        }

        [Rota("POST", "SefazMDFe/Cancelamento")]
        public SefazMDFeDTO.RespostaDTO CancelaMDFeNaSefaz(Pedido pedido)
            => eventoDeMDFe(pedido, "110111", (naSefaz, evento) =>
            {
                var justificativa = (evento.Justificativa ?? string.Empty).Trim();
                if (justificativa.Length < 15 || justificativa.Length > 255)
                    return "Rejeição: Falha no Schema XML do evento (justificativa com 15 a 255 caracteres)";
                naSefaz.IsCancelado = true;
                return null;
            });

        [Rota("POST", "SefazMDFe/Encerramento")]
        public SefazMDFeDTO.RespostaDTO EncerraMDFeNaSefaz(Pedido pedido)
            => eventoDeMDFe(pedido, "110112", (naSefaz, evento) =>
            {
                if (string.IsNullOrWhiteSpace(evento.CodigoDaUF) || string.IsNullOrWhiteSpace(evento.CodigoDoMunicipio)
                    || !evento.CodigoDoMunicipio.StartsWith(evento.CodigoDaUF))
                    return "Rejeição: Falha no Schema XML do evento (UF e município de encerramento)";
                if (evento.DataDoEncerramento == null || evento.DataDoEncerramento > DateTime.Today)
                    return "Rejeição: Data de encerramento ausente ou posterior à data atual";
                naSefaz.IsEncerrado = true;
                return null;
            });

        [Rota("POST", "SefazMDFe/InclusaoDeCondutor")]
        public SefazMDFeDTO.RespostaDTO IncluiCondutorNaSefaz(Pedido pedido)
            => eventoDeMDFe(pedido, "110114", (naSefaz, evento) =>
            {
                if (string.IsNullOrWhiteSpace(evento.NomeDoCondutor) || !ValidadorDeCpf.Valida(evento.CpfDoCondutor))
                    return "Rejeição: Falha no Schema XML do evento (nome e CPF do condutor)";
                if (naSefaz.CpfsDosCondutores.Contains(evento.CpfDoCondutor))
                    return "Rejeição: Condutor já informado no MDF-e";
                naSefaz.CpfsDosCondutores.Add(evento.CpfDoCondutor);
                return null;
            });

        /// <summary>
        /// Registers an event against an authorised manifest, not cancelled nor closed, whose
        /// protocol is the one given; the check of the event's own data answers null when it
        /// passes, or the reason of the refusal. The answer is the event's XML (retEventoMDFe).
        /// </summary>
        SefazMDFeDTO.RespostaDTO eventoDeMDFe(Pedido pedido, string tipo, Func<MDFeNaSefaz, SefazMDFeDTO.PedidoDTO, string> confere)
        {
            var evento = pedido.Le<SefazMDFeDTO.PedidoDTO>();
            var naSefaz = Dados.MDFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == evento.ChaveDeAcesso);
            var (codigo, motivo) = naSefaz == null ? ("217", "Rejeição: MDF-e não consta na base de dados da SEFAZ")
                : naSefaz.NumeroProtocolo != evento.NumeroProtocolo ? ("222", "Rejeição: Protocolo de autorização de uso difere do cadastrado")
                : naSefaz.IsCancelado ? ("218", "Rejeição: MDF-e já está cancelado na base de dados da SEFAZ")
                : naSefaz.IsEncerrado ? ("609", "Rejeição: MDF-e já está encerrado na base de dados da SEFAZ")
                : (confere(naSefaz, evento) is string recusa ? ("225", recusa) : ("135", "Evento registrado e vinculado a MDF-e"));
            var xml = new XElement(nsMDFe + "retEventoMDFe", new XAttribute("versao", "3.00"), new XElement(nsMDFe + "infEvento",
                new XElement(nsMDFe + "cStat", codigo), new XElement(nsMDFe + "xMotivo", motivo), new XElement(nsMDFe + "chMDFe", evento.ChaveDeAcesso),
                new XElement(nsMDFe + "tpEvento", tipo), new XElement(nsMDFe + "dhRegEvento", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")))).ToString();
            return new SefazMDFeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, ChaveDeAcesso = evento.ChaveDeAcesso, Xml = xml };
        }

        static SefazMDFeDTO.RespostaDTO rejeitaMDFe(string codigo, string motivo, string chave = null)
            => new SefazMDFeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, ChaveDeAcesso = chave };
    }
}
