using System;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Infra.Service;

namespace WebApi
{
    /// <summary>
    /// Stands in for SEFAZ's CT-e web services (authorisation, status query and cancellation):
    /// checks the document sent and answers with SEFAZ's status codes.
    /// </summary>
    public partial class Rotas
    {
        static readonly XNamespace ns = "http://www.portalfiscal.inf.br/cte";

        [Rota("POST", "SefazCTe/Autorizacao")]
        public SefazCTeDTO.RespostaDTO AutorizaCTe(Pedido pedido)
        {
            XElement inf;
            // The document's digital signature is never checked here, unlike SEFAZ, which rejects
            // a CT-e that is unsigned or whose signature does not match its content.
            try { inf = XDocument.Parse(pedido.Le<SefazCTeDTO.PedidoDTO>().Xml).Root.Element(ns + "infCte"); }
            catch (Exception) { return rejeita("215", "Rejeição: Falha no schema XML"); }
            string valor(params string[] caminho) => caminho.Aggregate(inf, (e, n) => e?.Element(ns + n))?.Value;
            var chave = ((string)inf?.Attribute("Id") ?? string.Empty).Replace("CTe", string.Empty);
            if (!ValidadorDeChaveDeAcesso.Valida(chave))
                return rejeita("236", "Rejeição: Chave de Acesso com dígito verificador inválido", chave);
            var cnpj = valor("emit", "CNPJ");
            var serie = valor("ide", "serie");
            var numero = valor("ide", "nCT");
            if (chave.Substring(6, 14) != (cnpj ?? string.Empty).PadLeft(14, '0') || chave.Substring(22, 3) != (serie ?? string.Empty).PadLeft(3, '0')
                || chave.Substring(25, 9) != (numero ?? string.Empty).PadLeft(9, '0'))
                return rejeita("236", "Rejeição: Chave de Acesso inválida (difere dos dados do CT-e)", chave);
            foreach (var (campo, texto) in new[] { ("CFOP", valor("ide", "CFOP")), ("nCT", numero), ("cMunIni", valor("ide", "cMunIni")), ("cMunFim", valor("ide", "cMunFim")),
                                                   ("rem", valor("rem", "xNome")), ("dest", valor("dest", "xNome")), ("vTPrest", valor("vPrest", "vTPrest")), ("CST", valor("imp", "ICMS", "CST")) })
                if (string.IsNullOrWhiteSpace(texto) || texto == "0.00")
                    return rejeita("225", $"Rejeição: Falha no Schema XML do CT-e (campo obrigatório {campo})", chave);
            foreach (var (elemento, nome) in new[] { ("rem", "remetente"), ("exped", "expedidor"), ("receb", "recebedor"), ("dest", "destinatário"), ("toma4", "tomador") })
            {
                var parte = inf.Element(ns + elemento);
                var cnpjDaParte = parte?.Element(ns + "CNPJ")?.Value;
                if (parte != null && (cnpjDaParte != null ? !ValidadorDeCnpj.Valida(cnpjDaParte) : !ValidadorDeCpf.Valida(parte.Element(ns + "CPF")?.Value)))
                    return rejeita("207", $"Rejeição: CNPJ/CPF do {nome} inválido", chave);
            }
            var documentos = inf.Descendants(ns + "infDoc").Elements().ToList();
            if (!documentos.Any())
                return rejeita("225", "Rejeição: Falha no Schema XML do CT-e (nenhum documento transportado)", chave);
            foreach (var nfe in documentos.Where(d => d.Name == ns + "infNFe").Select(d => d.Element(ns + "chave")?.Value ?? string.Empty))
                if (!ValidadorDeChaveDeAcesso.Valida(nfe) || nfe.Substring(20, 2) != "55")
                    return rejeita("662", "Rejeição: Chave de acesso de NF-e transportada inválida: " + nfe, chave);
            var anterior = Dados.CTesNaSefaz.FirstOrDefault(s => s.CnpjDoEmitente == cnpj && s.Serie == serie && s.Numero == numero);
            if (anterior != null)
                return anterior.ChaveDeAcesso == chave
                    ? rejeita("204", "Rejeição: Duplicidade de CT-e [nProt:" + anterior.NumeroProtocolo + "]", chave)
                    : rejeita("539", "Rejeição: Duplicidade de CT-e com diferença na Chave de Acesso", chave);
            var protocolo = chave.Substring(0, 2) + "1" + DateTime.Now.ToString("yy") + (Dados.CTesNaSefaz.Count + 1).ToString("0000000000");
            var proc = new XDocument(new XElement(ns + "cteProc", new XAttribute("versao", "4.00"), inf.Parent,
                new XElement(ns + "protCTe", new XElement(ns + "infProt", new XElement(ns + "chCTe", chave), new XElement(ns + "dhRecbto", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement(ns + "nProt", protocolo), new XElement(ns + "cStat", "100"), new XElement(ns + "xMotivo", "Autorizado o uso do CT-e")))));
            Dados.CTesNaSefaz.Add(new CTeNaSefaz { ChaveDeAcesso = chave, CnpjDoEmitente = cnpj, Serie = serie, Numero = numero, NumeroProtocolo = protocolo, Xml = proc.ToString() });
            return new SefazCTeDTO.RespostaDTO { CStat = "100", XMotivo = "Autorizado o uso do CT-e", ChaveDeAcesso = chave, NumeroProtocolo = protocolo, Xml = proc.ToString() };
        }

        [Rota("POST", "SefazCTe/Consulta")]
        public SefazCTeDTO.RespostaDTO ConsultaCTeNaSefaz(Pedido pedido)
        {
            var chave = pedido.Le<SefazCTeDTO.PedidoDTO>().ChaveDeAcesso;
            var naSefaz = Dados.CTesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == chave);
            if (naSefaz == null)
                return rejeita("217", "Rejeição: CT-e não consta na base de dados da SEFAZ", chave);
            return naSefaz.IsCancelado
                ? new SefazCTeDTO.RespostaDTO { CStat = "101", XMotivo = "Cancelamento de CT-e homologado", ChaveDeAcesso = chave, NumeroProtocolo = naSefaz.NumeroProtocolo }
                : new SefazCTeDTO.RespostaDTO { CStat = "100", XMotivo = "Autorizado o uso do CT-e", ChaveDeAcesso = chave, NumeroProtocolo = naSefaz.NumeroProtocolo, Xml = naSefaz.Xml };
        }

        [Rota("POST", "SefazCTe/Cancelamento")]
        public SefazCTeDTO.RespostaDTO CancelaCTeNaSefaz(Pedido pedido)
        {
            var pedidoDeCancelamento = pedido.Le<SefazCTeDTO.PedidoDTO>();
            var chave = pedidoDeCancelamento.ChaveDeAcesso;
            var naSefaz = Dados.CTesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == chave);
            if (naSefaz == null)
                return rejeita("217", "Rejeição: CT-e não consta na base de dados da SEFAZ", chave);
            if (naSefaz.IsCancelado)
                return rejeita("218", "Rejeição: CT-e já está cancelado na base de dados da SEFAZ", chave);
            var justificativa = (pedidoDeCancelamento.Justificativa ?? string.Empty).Trim();
            // Only the justification's length is checked. SEFAZ also refuses a cancellation sent
            // after its deadline and one whose authorisation protocol differs from the one on
            // record. This stub reads no protocol from the request and keeps no time limit.
            if (justificativa.Length < 15 || justificativa.Length > 255)
                return rejeita("225", "Rejeição: Falha no Schema XML do evento (justificativa com 15 a 255 caracteres)", chave);
            naSefaz.IsCancelado = true;
            // The cancellation event answered here carries no protocol number of its own, unlike
            // SEFAZ, which gives a protocol to each registered event.
            var evento = new XElement(ns + "retEventoCTe", new XElement(ns + "infEvento", new XElement(ns + "chCTe", chave), new XElement(ns + "tpEvento", "110111"),
                new XElement(ns + "cStat", "135"), new XElement(ns + "xJust", justificativa)));
            return new SefazCTeDTO.RespostaDTO { CStat = "135", XMotivo = "Evento registrado e vinculado a CT-e", ChaveDeAcesso = chave, Xml = evento.ToString() };
        }

        static SefazCTeDTO.RespostaDTO rejeita(string codigo, string motivo, string chave = null)
            => new SefazCTeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, ChaveDeAcesso = chave };
    }
}
