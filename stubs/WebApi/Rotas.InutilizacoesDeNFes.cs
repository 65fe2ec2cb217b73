using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The requests to void ranges of NF-e numbers: a homologated (or sent) request can no longer
    /// be altered nor deleted; its homologation is recorded only with the XML of a voiding that
    /// SEFAZ holds for the same range.
    /// </summary>
    public partial class Rotas
    {
        [Rota("GET", "VendasAPI/InutilizacoesDeNFes")]
        public List<InutilizacaoDeNFesDTO> InutilizacoesDeNFes(Pedido pedido)
            => Dados.InutilizacoesDeNFes.OrderByDescending(i => i.Data).ThenByDescending(i => i.Id).ToList();

        [Rota("POST", "VendasAPI/InutilizacoesDeNFes/Salva")]
        public IdentificadorDTO SalvaInutilizacaoDeNFes(Pedido pedido)
        {
            var inutilizacao = pedido.Le<InutilizacaoDeNFesDTO>();
            if (inutilizacao.Id != 0)
                encerrada(Dados.Consulta(Dados.InutilizacoesDeNFes, i => i.Id == inutilizacao.Id));
            var inscricao = Dados.Consulta(Dados.InscricoesEstaduais, i => i.Id == inutilizacao.IdInscricaoEstadual);
            if (!inscricao.IsEmissaoDeNFeHabilitada)
                throw new RecusaException("Inscrição estadual não habilitada para emissão de NFe!");
            if (inutilizacao.NumeroInicialNFe <= 0 || inutilizacao.NumeroInicialNFe > inutilizacao.NumeroFinalNFe)
                throw new RecusaException("Faixa de números inválida!");
            return Dados.Salva(Dados.InutilizacoesDeNFes, inutilizacao, i => i.Id, (i, id, stamp) => { i.Id = id; i.TimeStamp = stamp; }, i => i.TimeStamp);
        }

        [Rota("POST", "VendasAPI/InutilizacoesDeNFes/Exclui")]
        public object ExcluiInutilizacaoDeNFes(Pedido pedido)
        {
            var id = pedido.Le<int>();
            encerrada(Dados.Consulta(Dados.InutilizacoesDeNFes, i => i.Id == id));
            Dados.Exclui(Dados.InutilizacoesDeNFes, i => i.Id == id);
            return null;
        }

        [Rota("POST", "VendasAPI/InutilizacoesDeNFes/RegistraHomologacao")]
        public object RegistraHomologacaoDeInutilizacaoDeNFes(Pedido pedido)
        {
            var envelope = pedido.Le<EnvelopeArquivoXmlDTO>();
            var inutilizacao = Dados.Consulta(Dados.InutilizacoesDeNFes, i => i.Id == envelope.Id);
            encerrada(inutilizacao);
            var inf = XDocument.Parse(envelope.ArquivoXml).Descendants(nsNFe + "infInut").First();
            int numero(string nome) => int.Parse(inf.Element(nsNFe + nome).Value);
            if (!Dados.InutilizacoesNaSefaz.Any(i => i.CnpjCpf == inutilizacao.CnpjCpf && i.Serie == inutilizacao.SerieNFe
                                                     && i.NumeroInicial == numero("nNFIni") && i.NumeroFinal == numero("nNFFin"))
                || numero("nNFIni") != inutilizacao.NumeroInicialNFe || numero("nNFFin") != inutilizacao.NumeroFinalNFe)
                throw new RecusaException("A inutilização não foi homologada pela Sefaz para esta faixa!");
            inutilizacao.Situacao = "Homologada";
            Dados.ArquivosXmlDeInutilizacoes[inutilizacao.Id] = envelope.ArquivoXml;
            return null;
        }

        [Rota("POST", "VendasAPI/InutilizacoesDeNFes/RegistraRejeicao")]
        public object RegistraRejeicaoDeInutilizacaoDeNFes(Pedido pedido)
        {
            var inutilizacao = Dados.Consulta(Dados.InutilizacoesDeNFes, i => i.Id == pedido.Le<EnvelopeArquivoXmlDTO>().Id);
            encerrada(inutilizacao);
            inutilizacao.Situacao = "Rejeitada";
            return null;
        }

        [Rota("GET", "VendasAPI/InutilizacoesDeNFes/ArquivoXml")]
        public string ArquivoXmlDeInutilizacaoDeNFes(Pedido pedido)
            => Dados.ArquivosXmlDeInutilizacoes.TryGetValue(pedido.Inteiro(0), out var xml) ? xml : null;

        static void encerrada(InutilizacaoDeNFesDTO inutilizacao)
        {
            if (inutilizacao.Situacao == "Homologada" || inutilizacao.Situacao == "Enviada")
                throw new RecusaException($"Inutilização já {inutilizacao.Situacao.ToLower()}!");
        }
    }
}
