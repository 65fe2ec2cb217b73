using System;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using Infra.Service;

namespace WebApi
{
    /// <summary>
    /// Stands in for SEFAZ's NF-e web services (authorisation, query, the events of cancellation
    /// and correction letter, and the voiding of numbers): checks what is sent and answers with
    /// SEFAZ's status codes. Events are refused for a note not authorised here.
    /// </summary>
    public partial class Rotas
    {
        static readonly XNamespace nsNFe = "http://www.portalfiscal.inf.br/nfe";

        [Rota("POST", "SefazNFe/Autorizacao")]
        public SefazNFeDTO.RespostaDTO AutorizaNFe(Pedido pedido) => autorizaNFe(pedido.Le<SefazNFeDTO.PedidoDTO>().Xml);

        /// <summary>
        /// Authorises a note whose key (and its check digit) agrees with the issuer, model,
        /// series and number of the XML, with the required fields, the recipient's CNPJ/CPF valid
        /// and a number neither voided nor used before; answers the note with its protocol
        /// (nfeProc), or the reason of the rejection.
        /// </summary>
        SefazNFeDTO.RespostaDTO autorizaNFe(string xml)
        {
            XElement inf;
            // The note's digital signature is never checked here, unlike SEFAZ, which rejects an
            // NF-e that is unsigned or whose signature does not match its content.
            try { inf = XDocument.Parse(xml).Root.Element(nsNFe + "infNFe"); }
            catch (Exception) { return rejeitaNFe("215", "Rejeição: Falha no schema XML"); }
            if (inf == null)
                return rejeitaNFe("215", "Rejeição: Falha no schema XML");
            string valor(params string[] caminho) => caminho.Aggregate(inf, (e, n) => e?.Element(nsNFe + n))?.Value;
            var chave = ((string)inf.Attribute("Id") ?? string.Empty).Replace("NFe", string.Empty);
            if (!ValidadorDeChaveDeAcesso.Valida(chave))
                return rejeitaNFe("236", "Rejeição: Chave de Acesso com dígito verificador inválido", chave);
            var emitente = valor("emit", "CNPJ") ?? valor("emit", "CPF");
            var serie = valor("ide", "serie");
            if (!int.TryParse(valor("ide", "nNF"), out var numero) || numero <= 0 || numero > 999999999)
                return rejeitaNFe("225", "Rejeição: Falha no Schema XML da NFe (número da nota inválido)", chave);
            if (chave.Substring(0, 2) != valor("ide", "cUF") || chave.Substring(6, 14) != (emitente ?? string.Empty).PadLeft(14, '0') || chave.Substring(20, 2) != "55"
                || chave.Substring(22, 3) != (serie ?? string.Empty).PadLeft(3, '0') || chave.Substring(25, 9) != numero.ToString("000000000"))
                return rejeitaNFe("236", "Rejeição: Chave de Acesso inválida (difere dos dados da NF-e)", chave);
            foreach (var (campo, texto) in new[] { ("natOp", valor("ide", "natOp")), ("IE do emitente", valor("emit", "IE")), ("destinatário", valor("dest", "xNome")),
                                                   ("det", inf.Element(nsNFe + "det")?.Value), ("vNF", valor("total", "ICMSTot", "vNF")) })
                if (string.IsNullOrWhiteSpace(texto) || texto == "0.00")
                    return rejeitaNFe("225", $"Rejeição: Falha no Schema XML da NFe (campo obrigatório {campo})", chave);
            var cnpjDoDestinatario = valor("dest", "CNPJ");
            if (cnpjDoDestinatario != null ? !ValidadorDeCnpj.Valida(cnpjDoDestinatario) : !ValidadorDeCpf.Valida(valor("dest", "CPF")))
                return rejeitaNFe(cnpjDoDestinatario != null ? "208" : "237", $"Rejeição: {(cnpjDoDestinatario != null ? "CNPJ" : "CPF")} do destinatário inválido", chave);
            if (Dados.InutilizacoesNaSefaz.Any(i => i.CnpjCpf == emitente && i.Serie == serie && numero >= i.NumeroInicial && numero <= i.NumeroFinal))
                return rejeitaNFe("206", "Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ", chave);
            var anterior = Dados.NFesNaSefaz.FirstOrDefault(s => s.CnpjCpfDoEmitente == emitente && s.Serie == serie && s.Numero == numero);
            if (anterior != null)
                return anterior.ChaveDeAcesso == chave
                    ? rejeitaNFe("204", "Rejeição: Duplicidade de NF-e [nProt:" + anterior.NumeroProtocolo + "]", chave)
                    : rejeitaNFe("539", "Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso", chave);
            var protocolo = protocoloNFe(chave);
            var proc = new XDocument(new XElement(nsNFe + "nfeProc", new XAttribute("versao", "4.00"), inf.Parent,
                new XElement(nsNFe + "protNFe", new XAttribute("versao", "4.00"), new XElement(nsNFe + "infProt", new XElement(nsNFe + "tpAmb", valor("ide", "tpAmb")),
                    new XElement(nsNFe + "chNFe", chave), new XElement(nsNFe + "dhRecbto", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")),
                    new XElement(nsNFe + "nProt", protocolo), new XElement(nsNFe + "cStat", "100"), new XElement(nsNFe + "xMotivo", "Autorizado o uso da NF-e")))));
            Dados.NFesNaSefaz.Add(new NFeNaSefaz { ChaveDeAcesso = chave, CnpjCpfDoEmitente = emitente, Serie = serie, Numero = numero, NumeroProtocolo = protocolo, Xml = proc.ToString() });
            return new SefazNFeDTO.RespostaDTO { CStat = "100", XMotivo = "Autorizado o uso da NF-e", ChaveDeAcesso = chave, NumeroProtocolo = protocolo, Xml = proc.ToString() };
        }

        [Rota("POST", "SefazNFe/Consulta")]
        public SefazNFeDTO.RespostaDTO ConsultaNFeNaSefaz(Pedido pedido)
        {
            var chave = pedido.Le<SefazNFeDTO.PedidoDTO>().ChaveDeAcesso;
            var naSefaz = Dados.NFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == chave);
            if (naSefaz == null)
                return rejeitaNFe("217", "Rejeição: NF-e não consta na base de dados da SEFAZ", chave);
            return naSefaz.IsCancelado
                ? new SefazNFeDTO.RespostaDTO { CStat = "101", XMotivo = "Cancelamento de NF-e homologado", ChaveDeAcesso = chave, NumeroProtocolo = naSefaz.NumeroProtocolo, Xml = naSefaz.Xml }
                : new SefazNFeDTO.RespostaDTO { CStat = "100", XMotivo = "Autorizado o uso da NF-e", ChaveDeAcesso = chave, NumeroProtocolo = naSefaz.NumeroProtocolo, Xml = naSefaz.Xml };
        }

        [Rota("POST", "SefazNFe/Cancelamento")]
        public SefazNFeDTO.RespostaDTO CancelaNFeNaSefaz(Pedido pedido)
        {
            var evento = pedido.Le<SefazNFeDTO.PedidoDTO>();
            var naSefaz = Dados.NFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == evento.ChaveDeAcesso);
            var justificativa = (evento.Justificativa ?? string.Empty).Trim();
            // No deadline is kept for cancellation, so a note can be cancelled here at any time
            // after authorisation, unlike SEFAZ, which refuses a cancellation sent after its
            // deadline.
            return eventoDeNFe(evento, "110111", "Cancelamento", 1, naSefaz == null ? null
                : naSefaz.NumeroProtocolo != evento.NumeroProtocolo ? "222|Rejeição: Protocolo de Autorização de Uso difere do cadastrado"
                : justificativa.Length < 15 || justificativa.Length > 255 ? "225|Rejeição: Falha no Schema XML do evento (justificativa com 15 a 255 caracteres)"
                : null, new XElement(nsNFe + "nProt", evento.NumeroProtocolo), new XElement(nsNFe + "xJust", justificativa), () => naSefaz.IsCancelado = true);
        }

        [Rota("POST", "SefazNFe/CartaDeCorrecao")]
        public SefazNFeDTO.RespostaDTO CorrigeNFeNaSefaz(Pedido pedido)
        {
            var evento = pedido.Le<SefazNFeDTO.PedidoDTO>();
            var naSefaz = Dados.NFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == evento.ChaveDeAcesso);
            var texto = (evento.TextoDaCorrecao ?? string.Empty).Trim();
            return eventoDeNFe(evento, "110110", "Carta de Correção", evento.Sequencia, naSefaz == null ? null
                : evento.CodigoDaUF != evento.ChaveDeAcesso.Substring(0, 2) ? "250|Rejeição: UF diverge da UF autorizadora"
                : evento.Sequencia < 1 || evento.Sequencia > 20 ? "225|Rejeição: Falha no Schema XML do evento (sequência de 1 a 20)"
                : naSefaz.SequenciasDeCartasDeCorrecao.Contains(evento.Sequencia) ? "573|Rejeição: Duplicidade de evento"
                : texto.Length < 15 || texto.Length > 1000 ? "225|Rejeição: Falha no Schema XML do evento (correção com 15 a 1000 caracteres)"
                : null, new XElement(nsNFe + "xCorrecao", texto),
                new XElement(nsNFe + "xCondUso", "A Carta de Correção é disciplinada pelo § 1º-A do art. 7º do Convênio S/N, de 15 de dezembro de 1970, e pode ser utilizada para regularização de erro ocorrido na emissão de documento fiscal, desde que o erro não esteja relacionado com as variáveis que determinam o valor do imposto, a correção de dados cadastrais que implique mudança do remetente ou do destinatário e a data de emissão ou de saída."),
                () => naSefaz.SequenciasDeCartasDeCorrecao.Add(evento.Sequencia));
        }

        /// <summary>
        /// Registers an event against a note authorised here and not cancelled; the event's own
        /// check gives "code|reason" when it refuses. Answers the event with its protocol
        /// (procEventoNFe).
        /// </summary>
        SefazNFeDTO.RespostaDTO eventoDeNFe(SefazNFeDTO.PedidoDTO evento, string tipo, string descricao, int sequencia, string recusa, XElement detalhe1, XElement detalhe2, Action registra)
        {
            var naSefaz = Dados.NFesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == evento.ChaveDeAcesso);
            if (naSefaz == null)
                return rejeitaNFe("217", "Rejeição: NF-e não consta na base de dados da SEFAZ", evento.ChaveDeAcesso);
            if (naSefaz.IsCancelado)
                return rejeitaNFe("218", "Rejeição: NF-e já está cancelada na base de dados da SEFAZ", evento.ChaveDeAcesso);
            if (recusa != null)
                return rejeitaNFe(recusa.Split('|')[0], recusa.Split('|')[1], evento.ChaveDeAcesso);
            registra();
            var protocolo = protocoloNFe(evento.ChaveDeAcesso);
            var registro = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            var xml = new XElement(nsNFe + "procEventoNFe", new XAttribute("versao", "1.00"),
                new XElement(nsNFe + "evento", new XElement(nsNFe + "infEvento", new XAttribute("Id", "ID" + tipo + evento.ChaveDeAcesso + sequencia.ToString("00")),
                    new XElement(nsNFe + "chNFe", evento.ChaveDeAcesso), new XElement(nsNFe + "tpEvento", tipo), new XElement(nsNFe + "nSeqEvento", sequencia),
                    new XElement(nsNFe + "detEvento", new XElement(nsNFe + "descEvento", descricao), detalhe1, detalhe2))),
                new XElement(nsNFe + "retEvento", new XElement(nsNFe + "infEvento", new XElement(nsNFe + "cStat", "135"),
                    new XElement(nsNFe + "xMotivo", "Evento registrado e vinculado a NF-e"), new XElement(nsNFe + "chNFe", evento.ChaveDeAcesso),
                    new XElement(nsNFe + "tpEvento", tipo), new XElement(nsNFe + "nSeqEvento", sequencia), new XElement(nsNFe + "dhRegEvento", registro), new XElement(nsNFe + "nProt", protocolo))));
            return new SefazNFeDTO.RespostaDTO { CStat = "135", XMotivo = "Evento registrado e vinculado a NF-e", ChaveDeAcesso = evento.ChaveDeAcesso, NumeroProtocolo = protocolo, Xml = xml.ToString() };
        }

        /// <summary>
        /// Voids a range of numbers of the issuer's series when none of them was used by an
        /// authorised note nor voided before; answers the voiding with its protocol (procInutNFe).
        /// </summary>
        [Rota("POST", "SefazNFe/Inutilizacao")]
        public SefazNFeDTO.RespostaDTO InutilizaNumerosNaSefaz(Pedido pedido)
        {
            var faixa = pedido.Le<SefazNFeDTO.PedidoDTO>();
            var justificativa = (faixa.Justificativa ?? string.Empty).Trim();
            var (codigo, motivo) =
                  (faixa.CnpjCpf?.Length == 14 ? !ValidadorDeCnpj.Valida(faixa.CnpjCpf) : !ValidadorDeCpf.Valida(faixa.CnpjCpf)) ? ("208", "Rejeição: CNPJ/CPF do emitente inválido")
                : faixa.Modelo != "55" || string.IsNullOrWhiteSpace(faixa.CodigoDaUF) || string.IsNullOrWhiteSpace(faixa.Serie) ? ("225", "Rejeição: Falha no Schema XML da inutilização (UF, modelo e série)")
                : faixa.NumeroInicial <= 0 || faixa.NumeroInicial > faixa.NumeroFinal || faixa.NumeroFinal > 999999999 ? ("225", "Rejeição: Falha no Schema XML da inutilização (faixa de números)")
                : justificativa.Length < 15 || justificativa.Length > 255 ? ("225", "Rejeição: Falha no Schema XML da inutilização (justificativa com 15 a 255 caracteres)")
                : Dados.NFesNaSefaz.Any(n => n.CnpjCpfDoEmitente == faixa.CnpjCpf && n.Serie == faixa.Serie && n.Numero >= faixa.NumeroInicial && n.Numero <= faixa.NumeroFinal)
                    ? ("241", "Rejeição: Um número da faixa já foi utilizado")
                : Dados.InutilizacoesNaSefaz.Any(i => i.CnpjCpf == faixa.CnpjCpf && i.Serie == faixa.Serie && i.NumeroInicial <= faixa.NumeroFinal && faixa.NumeroInicial <= i.NumeroFinal)
                    ? ("256", "Rejeição: Uma NF-e da faixa já está inutilizada na Base de dados da SEFAZ")
                : ("102", "Inutilização de número homologado");
            if (codigo != "102")
                return rejeitaNFe(codigo, motivo);
            Dados.InutilizacoesNaSefaz.Add(new InutilizacaoNaSefaz { CnpjCpf = faixa.CnpjCpf, Serie = faixa.Serie, NumeroInicial = faixa.NumeroInicial, NumeroFinal = faixa.NumeroFinal });
            var protocolo = protocoloNFe(faixa.CodigoDaUF);
            var id = "ID" + faixa.CodigoDaUF + faixa.Ano + faixa.CnpjCpf.PadLeft(14, '0') + "55" + faixa.Serie.PadLeft(3, '0') + faixa.NumeroInicial.ToString("000000000") + faixa.NumeroFinal.ToString("000000000");
            XElement inut(params object[] conteudo) => new XElement(nsNFe + "infInut", conteudo.Concat(new object[] { new XElement(nsNFe + "cUF", faixa.CodigoDaUF), new XElement(nsNFe + "ano", faixa.Ano),
                new XElement(nsNFe + (faixa.CnpjCpf.Length == 14 ? "CNPJ" : "CPF"), faixa.CnpjCpf), new XElement(nsNFe + "mod", "55"), new XElement(nsNFe + "serie", faixa.Serie),
                new XElement(nsNFe + "nNFIni", faixa.NumeroInicial), new XElement(nsNFe + "nNFFin", faixa.NumeroFinal) }).ToArray());
            var xml = new XElement(nsNFe + "procInutNFe", new XAttribute("versao", "4.00"),
                new XElement(nsNFe + "inutNFe", inut(new XAttribute("Id", id), new XElement(nsNFe + "xServ", "INUTILIZAR"), new XElement(nsNFe + "xJust", justificativa))),
                new XElement(nsNFe + "retInutNFe", inut(new XElement(nsNFe + "cStat", codigo), new XElement(nsNFe + "xMotivo", motivo),
                    new XElement(nsNFe + "dhRecbto", DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss")), new XElement(nsNFe + "nProt", protocolo))));
            return new SefazNFeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, NumeroProtocolo = protocolo, Xml = xml.ToString() };
        }

        /// <summary>
        /// A protocol number: the UF, 1, the year and a sequence of what SEFAZ has received.
        /// </summary>
        string protocoloNFe(string chaveOuUf)
            => chaveOuUf.Substring(0, 2) + "1" + DateTime.Now.ToString("yy")
               + (Dados.NFesNaSefaz.Count + Dados.NFesNaSefaz.Sum(n => n.SequenciasDeCartasDeCorrecao.Count + (n.IsCancelado ? 1 : 0)) + Dados.InutilizacoesNaSefaz.Count + 1).ToString("0000000000");

        static SefazNFeDTO.RespostaDTO rejeitaNFe(string codigo, string motivo, string chave = null)
            => new SefazNFeDTO.RespostaDTO { CStat = codigo, XMotivo = motivo, ChaveDeAcesso = chave };
    }
}
