using System;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;
using GRNFe.Conector;

namespace WebApi
{
    /// <summary>
    /// The NF-e of the sale notes: the XML to send built from the note, its transmission by the
    /// server, the DANFE, and the record of what SEFAZ answered (authorisation, rejection,
    /// cancellation, correction letter) among the note's events. The records agree with SEFAZ:
    /// an authorisation, cancellation or correction is recorded only when SEFAZ holds it.
    /// </summary>
    public partial class Rotas
    {
        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/GeraXmlEnvio")]
        public string GeraXmlEnvioDeNFe(Pedido pedido) => xmlDaNota(notaNaoTransmitida(pedido.Le<int>())).ToString(SaveOptions.DisableFormatting);

        /// <summary>
        /// Sends the signed XML to SEFAZ and records the answer on the note; a rejection is an
        /// answer too (IsSucesso with SEFAZ's code).
        /// </summary>
        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/TransmiteNFe")]
        public RetornoSefazDTO TransmiteNFePeloServidor(Pedido pedido)
        {
            var envelope = pedido.Le<EnvelopeArquivoXmlDTO>();
            var nota = notaNaoTransmitida(envelope.Id);
            var resposta = autorizaNFe(envelope.ArquivoXml);
            var evento = new NotaFiscalDeSaidaDTO.EventoDTO { IdNota = nota.Id, ChaveDeAcesso = resposta.ChaveDeAcesso, CodigoSituacao = resposta.CStat, NomeEvento = resposta.XMotivo,
                NumeroProtocolo = resposta.NumeroProtocolo, ArquivoXml = resposta.Xml, DataEHora = DateTime.Now };
            if (resposta.CStat == "100")
                registraAutorizacao(nota, evento);
            else
                registraRejeicao(nota, evento);
            return new RetornoSefazDTO { IsSucesso = true, CStat = resposta.CStat, XMotivo = resposta.XMotivo, ChaveDeAcesso = resposta.ChaveDeAcesso, ArquivoXml = resposta.Xml };
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/RegistraAutorizacaoDeUsoDeNFe")]
        public int RegistraAutorizacaoDeUsoDeNFe(Pedido pedido)
        {
            var evento = pedido.Le<NotaFiscalDeSaidaDTO.EventoDTO>();
            return registraAutorizacao(notaNaoTransmitida(evento.IdNota ?? 0), evento);
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/RegistraRejeicaoDeNFe")]
        public int RegistraRejeicaoDeNFe(Pedido pedido)
        {
            var evento = pedido.Le<NotaFiscalDeSaidaDTO.EventoDTO>();
            return registraRejeicao(notaNaoTransmitida(evento.IdNota ?? 0), evento);
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/RegistraCancelamentoDeNFe")]
        public int RegistraCancelamentoDeNFe(Pedido pedido)
        {
            var evento = pedido.Le<NotaFiscalDeSaidaDTO.EventoDTO>();
            var nota = notaAutorizada(evento.IdNota ?? 0);
            if (Dados.NFesNaSefaz.FirstOrDefault(n => n.ChaveDeAcesso == nota.ChaveDeAcesso)?.IsCancelado != true)
                throw new RecusaException("O cancelamento da NF-e não foi homologado pela Sefaz!");
            nota.SituacaoNFe = "Cancelada";
            return adicionaEvento(nota, evento);
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/RegistraCartaDeCorrecaoDeNFe")]
        public int RegistraCartaDeCorrecaoDeNFe(Pedido pedido)
        {
            var evento = pedido.Le<NotaFiscalDeSaidaDTO.EventoDTO>();
            var nota = notaAutorizada(evento.IdNota ?? 0);
            var sequencia = XDocument.Parse(evento.ArquivoXml ?? "<x/>").Descendants(nsNFe + "nSeqEvento").FirstOrDefault()?.Value;
            if (sequencia == null || Dados.NFesNaSefaz.FirstOrDefault(n => n.ChaveDeAcesso == nota.ChaveDeAcesso)?.SequenciasDeCartasDeCorrecao.Contains(int.Parse(sequencia)) != true)
                throw new RecusaException("A carta de correção não foi registrada pela Sefaz!");
            return adicionaEvento(nota, evento);
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/GeraDanfe")]
        public byte[] GeraDanfe(Pedido pedido)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == pedido.Le<int>());
            var autorizacao = nota.Eventos?.LastOrDefault(e => e.CodigoSituacao == "100")?.ArquivoXml;
            if (autorizacao == null || (nota.SituacaoNFe != "Autorizada" && nota.SituacaoNFe != "Cancelada"))
                throw new RecusaException("Nota sem autorização de uso da Sefaz!");
            return Danfe.Gera(autorizacao, Dados.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.Logotipo).ToArray();
        }

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/GeraDanfePreview")]
        public byte[] GeraDanfePreview(Pedido pedido)
        {
            var nota = notaNaoTransmitida(pedido.Le<int>());
            return Danfe.Gera(xmlDaNota(nota).ToString(), Dados.Empresas.FirstOrDefault(e => e.Id == nota.IdEmpresa)?.Logotipo).ToArray();
        }

        /// <summary>
        /// The authorised XML (nfeProc) of each note asked for; a note not authorised is refused.
        /// </summary>
        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/ArquivosXml")]
        public ArquivosXmlDeNotasFiscaisDeSaidaDTO ArquivosXmlDeNotasFiscaisDeSaida(Pedido pedido)
            => new ArquivosXmlDeNotasFiscaisDeSaidaDTO
            {
                Notas = pedido.Le<int[]>().Select(notaAutorizada).Select(n => new ArquivosXmlDeNotasFiscaisDeSaidaDTO.Nota
                    { Id = n.Id, IdNota = n.Id, ChaveDeAcesso = n.ChaveDeAcesso, ArquivoXml = n.Eventos.Last(e => e.CodigoSituacao == "100").ArquivoXml }).ToList()
            };

        [Rota("POST", "VendasAPI/NotasFiscaisDeSaida/RegistraEnvioPorEmail")]
        public object RegistraEnvioDeNFesPorEmail(Pedido pedido)
        {
            foreach (var nota in pedido.Le<int[]>().Select(notaAutorizada).ToList())
                Dados.Registra("NOTAS_FISCAIS_DE_SAIDA", nota.Id, pedido.Usuario, "Envio da NF-e por e-mail");
            return null;
        }

        /// <summary>
        /// The authorisation is recorded when SEFAZ holds the note under the key and protocol of
        /// the event; the note takes the key and the event (with the authorised XML).
        /// </summary>
        int registraAutorizacao(NotaFiscalDeSaidaDTO nota, NotaFiscalDeSaidaDTO.EventoDTO evento)
        {
            if (!Dados.NFesNaSefaz.Any(n => n.ChaveDeAcesso == evento.ChaveDeAcesso && n.NumeroProtocolo == evento.NumeroProtocolo))
                throw new RecusaException("Autorização de uso não encontrada na Sefaz!");
            nota.SituacaoNFe = "Autorizada";
            nota.ChaveDeAcesso = evento.ChaveDeAcesso;
            nota.CodigoSituacaoSefaz = evento.CodigoSituacao;
            nota.MotivoRejeicaoSefaz = null;
            return adicionaEvento(nota, evento);
        }

        int registraRejeicao(NotaFiscalDeSaidaDTO nota, NotaFiscalDeSaidaDTO.EventoDTO evento)
        {
            nota.SituacaoNFe = "Rejeitada";
            nota.CodigoSituacaoSefaz = evento.CodigoSituacao;
            nota.MotivoRejeicaoSefaz = evento.NomeEvento;
            return adicionaEvento(nota, evento);
        }

        int adicionaEvento(NotaFiscalDeSaidaDTO nota, NotaFiscalDeSaidaDTO.EventoDTO evento)
        {
            evento.Id = Dados.ProximoId(Dados.NotasFiscaisDeSaida.SelectMany(n => n.Eventos ?? Enumerable.Empty<NotaFiscalDeSaidaDTO.EventoDTO>()), e => e.Id);
            evento.ChaveDeAcesso = evento.ChaveDeAcesso ?? nota.ChaveDeAcesso;
            (nota.Eventos = nota.Eventos ?? new System.Collections.Generic.List<NotaFiscalDeSaidaDTO.EventoDTO>()).Add(evento);
            return evento.Id;
        }

        NotaFiscalDeSaidaDTO notaNaoTransmitida(int id)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == id);
            if (nota.SituacaoNFe == "Autorizada" || nota.SituacaoNFe == "Cancelada")
                throw new RecusaException($"Operação não permitida para nota {nota.SituacaoNFe.ToLower()}!");
            return nota;
        }

        NotaFiscalDeSaidaDTO notaAutorizada(int id)
        {
            var nota = Dados.Consulta(Dados.NotasFiscaisDeSaida, n => n.Id == id);
            if (nota.SituacaoNFe != "Autorizada")
                throw new RecusaException($"Operação não permitida para nota {nota.SituacaoNFe?.ToLower() ?? "não transmitida"}!");
            return nota;
        }

        /// <summary>
        /// The note's NF-e (layout 4.00, unsigned): the key from the issuer's UF, the month of
        /// issue, the CNPJ/CPF, model 55, series, number, normal emission and a code of the note,
        /// with its check digit; the issuer, the recipient, the items, totals, volumes and
        /// instalments.
        /// </summary>
        XDocument xmlDaNota(NotaFiscalDeSaidaDTO nota)
        {
            var inscricao = Dados.Consulta(Dados.InscricoesEstaduais, i => i.Id == nota.IdInscricaoEstadual);
            var empresa = Dados.Consulta(Dados.Empresas, e => e.Id == inscricao.IdEmpresa);
            var uf = inscricao.Endereco?.Municipio?.UnidadeDaFederacao?.CodigoIbge ?? "00";
            int.TryParse(nota.NumeroNotaFiscal, out var numero);
            var semDigito = uf + nota.DataDeEmissao.ToString("yyMM") + empresa.CnpjCpf.PadLeft(14, '0') + "55" + (nota.SerieNotaFiscal ?? "0").PadLeft(3, '0')
                          + Math.Max(numero, 0).ToString("000000000") + "1" + (nota.Id * 7919 % 100000000).ToString("00000000");
            var chave = semDigito + Infra.Service.ValidadorDeChaveDeAcesso.DigitoVerificador(semDigito);
            var invariante = CultureInfo.InvariantCulture;
            string valor(decimal v) => v.ToString("0.00", invariante);
            XElement e(string nome, object conteudo) => conteudo == null || conteudo as string == string.Empty ? null : new XElement(nsNFe + nome, conteudo);
            var itens = nota.Itens ?? new System.Collections.Generic.List<NotaFiscalDeSaidaDTO.ItemDTO>();
            var documento = (nota.CnpjCpfDoCliente ?? string.Empty).Where(char.IsDigit).Aggregate(string.Empty, (s, c) => s + c);
            return new XDocument(new XElement(nsNFe + "NFe", new XElement(nsNFe + "infNFe", new XAttribute("versao", "4.00"), new XAttribute("Id", "NFe" + chave),
                new XElement(nsNFe + "ide", e("cUF", uf), e("cNF", chave.Substring(35, 8)), e("natOp", nota.NaturezaDeOperacao?.Nome), e("mod", "55"), e("serie", nota.SerieNotaFiscal),
                    e("nNF", nota.NumeroNotaFiscal), e("dhEmi", nota.DataDeEmissao.ToString("yyyy-MM-ddTHH:mm:sszzz", invariante)), e("tpNF", "1"),
                    e("cMunFG", inscricao.Endereco?.Municipio?.CodigoIbge), e("tpEmis", "1"), e("cDV", chave.Substring(43)),
                    e("tpAmb", inscricao.AmbienteNFe == "Produção" ? "1" : "2"), e("finNFe", nota.Finalidade == "Devolução" ? "4" : "1")),
                new XElement(nsNFe + "emit", e(empresa.IsFisica ? "CPF" : "CNPJ", empresa.CnpjCpf), e("xNome", empresa.RazaoSocial ?? empresa.Nome), e("IE", inscricao.Numero)),
                new XElement(nsNFe + "dest", e(documento.Length == 11 ? "CPF" : "CNPJ", documento), e("xNome", nota.NomeDoCliente), e("IE", nota.NumeroDaInscricaoEstadualDoCliente)),
                itens.Select((item, i) => new XElement(nsNFe + "det", new XAttribute("nItem", i + 1), new XElement(nsNFe + "prod",
                    e("cProd", item.ItemDeEstoque?.Id), e("xProd", item.Especificacoes ?? item.ItemDeEstoque?.Nome), e("NCM", item.ItemDeEstoque?.CodigoNcm),
                    e("CFOP", item.CfopSaida ?? nota.NaturezaDeOperacao?.Cfop), e("uCom", item.AbreviaturaDaUnidadeDeMedida), e("qCom", item.Quantidade.ToString("0.0000", invariante)),
                    e("vUnCom", item.ValorUnitario.ToString("0.0000######", invariante)), e("vProd", valor(item.ValorTotal))))),
                new XElement(nsNFe + "total", new XElement(nsNFe + "ICMSTot", e("vProd", valor(itens.Sum(i => i.ValorTotal))), e("vNF", valor(nota.ValorLiquido)))),
                new XElement(nsNFe + "transp", e("modFrete", nota.ModalidadeFrete ?? "9"),
                    (nota.Volumes ?? new System.Collections.Generic.List<NotaFiscalDeSaidaDTO.VolumeDTO>()).Select(v => new XElement(nsNFe + "vol",
                        e("qVol", v.Quantidade), e("esp", v.Especie), e("pesoL", v.PesoLiquido?.ToString("0.000", invariante)), e("pesoB", v.PesoBruto?.ToString("0.000", invariante))))),
                (nota.Duplicatas ?? new System.Collections.Generic.List<NotaFiscalDeSaidaDTO.DuplicataDTO>()).Any() ? new XElement(nsNFe + "cobr", nota.Duplicatas.Select(d => new XElement(nsNFe + "dup",
                    e("nDup", d.NumeroParcela), e("dVenc", d.DataVencimento?.ToString("yyyy-MM-dd")), e("vDup", valor(d.Valor))))) : null,
                new XElement(nsNFe + "infAdic", e("infCpl", nota.InformacoesComplementares)))));
        }
    }
}
