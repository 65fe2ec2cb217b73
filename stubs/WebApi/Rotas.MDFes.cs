using System;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// Transport manifests: the list by the filter, the manifest by id, save and delete, and the
    /// registration of what SEFAZ answered (authorisation, rejection, and the events, which are
    /// refused for a manifest not authorised).
    /// </summary>
    public partial class Rotas
    {
        [Rota("POST", "VendasAPI/MDFes/Lista")]
        public MDFesDTO ListaMDFes(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDeMDFesDTO>();
            var mdfes = Dados.MDFes
                .Where(m => m.DataDeEmissao.Date >= filtro.Periodo.DataInicial.Date && m.DataDeEmissao.Date <= filtro.Periodo.DataFinal.Date)
                .Where(m => filtro.IsIncluirQualquerEmpresa || filtro.IdsEmpresas.Contains(m.IdEmpresa))
                .Where(m => filtro.IsIncluirQualquerInscricao || filtro.IdsInscricoes.Contains(m.IdInscricaoEstadual))
                .OrderBy(m => m.DataDeEmissao).ThenBy(m => m.Id).ToList();
            return new MDFesDTO
            {
                MDFes = mdfes.Select(m => new MDFesDTO.MDFe
                {
                    IdMDFe = m.Id, IdEmpresa = m.IdEmpresa, SerieDoManifesto = m.SerieDoManifesto, NumeroDoManifesto = m.NumeroDoManifesto, DataDeEmissao = m.DataDeEmissao,
                    SiglaDaUFInicio = m.SiglaDaUfDeOrigem, SiglaDaUFFim = m.SiglaDaUfDeDestino, SituacaoMDFe = m.SituacaoMDFe,
                    PlacaDoVeiculoDeTracao = m.Veiculos.FirstOrDefault(v => v.IsVeiculoDeTracao)?.Placa, NomeDoPrimeiroCondutor = m.Condutores.FirstOrDefault()?.Nome,
                    NotasFiscais = m.NotasFiscais.Select(n => new MDFesDTO.NotaFiscal { IdMDFe = m.Id, Numero = n.NumeroNotaFiscal, Serie = n.SerieNotaFiscal, Quantidade = n.Quantidade,
                        DescricaoDoProdutoPredominante = n.DescricaoProdutoPredominante, NomeDoMunicipioDeDescarga = n.MunicipioDeDescarga?.Nome }).ToList()
                }).ToList(),
                Empresas = Dados.Empresas.Where(e => mdfes.Any(m => m.IdEmpresa == e.Id)).Select(e => new MDFesDTO.Empresa { Id = e.Id, Nome = e.Nome }).ToList()
            };
        }

        [Rota("GET", "VendasAPI/MDFes")]
        public MDFeDTO MDFe(Pedido pedido) => Dados.Consulta(Dados.MDFes, m => m.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores a manifest being typed (or rejected); with automatic numbering of the state
        /// registration's series, a new one takes the next number.
        /// </summary>
        [Rota("POST", "VendasAPI/MDFes/Salva")]
        public IdentificadorDTO SalvaMDFe(Pedido pedido)
        {
            var mdfe = pedido.Le<MDFeDTO>();
            var inscricao = Dados.Consulta(Dados.InscricoesEstaduais, i => i.Id == mdfe.IdInscricaoEstadual);
            if (inscricao.IdEmpresa != mdfe.IdEmpresa)
                throw new RecusaException("Inscrição estadual de outra empresa!");
            var anterior = mdfe.Id != 0 ? Dados.Consulta(Dados.MDFes, m => m.Id == mdfe.Id) : null;
            if (anterior != null && (anterior.IsTransmitido || anterior.IsAutorizado || anterior.IsCancelado || anterior.IsEncerrado))
                throw new RecusaException($"MDFe {anterior.SituacaoMDFe.ToLower()} não pode ser alterado!");
            var daSerie = Dados.MDFes.Where(m => m.Id != mdfe.Id && m.IdInscricaoEstadual == mdfe.IdInscricaoEstadual && m.SerieDoManifesto == mdfe.SerieDoManifesto).ToList();
            if (string.IsNullOrWhiteSpace(mdfe.NumeroDoManifesto) && inscricao.IsNumeracaoAutomaticaMDFe)
                mdfe.NumeroDoManifesto = (daSerie.Select(m => int.TryParse(m.NumeroDoManifesto, out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1).ToString();
            if (string.IsNullOrWhiteSpace(mdfe.NumeroDoManifesto))
                throw new RecusaException("Número do MDFe não informado!");
            if (daSerie.Any(m => m.NumeroDoManifesto == mdfe.NumeroDoManifesto))
                throw new RecusaException("Número do MDFe já utilizado na série!");
            var identificador = Dados.Salva(Dados.MDFes, mdfe, m => m.Id, (m, id, ts) => { m.Id = id; m.TimeStamp = ts; }, m => m.TimeStamp);
            identificador.Dados = mdfe.NumeroDoManifesto;
            return identificador;
        }

        [Rota("POST", "VendasAPI/MDFes/Exclui")]
        public object ExcluiMDFe(Pedido pedido)
        {
            var id = pedido.Le<int>();
            if (Dados.Consulta(Dados.MDFes, m => m.Id == id).IsAutorizado)
                throw new RecusaException("MDFe autorizado não pode ser excluído!");
            Dados.Exclui(Dados.MDFes, m => m.Id == id);
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraAutorizacaoDeUso")]
        public object RegistraAutorizacaoDeUsoDeMDFe(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeAutorizacaoDeUsoDeMDFeDTO>();
            var mdfe = Dados.Consulta(Dados.MDFes, m => m.Id == aviso.IdMDFe);
            if (Dados.MDFesNaSefaz.All(s => s.ChaveDeAcesso != aviso.ChaveDeAcesso || s.NumeroProtocolo != aviso.NumeroProtocoloAutorizacao))
                throw new RecusaException("Autorização não confere com a SEFAZ!");
            mdfe.SituacaoMDFe = "Autorizado";
            mdfe.DataDeEmissao = aviso.DataDeEmissao;
            mdfe.ChaveDeAcesso = aviso.ChaveDeAcesso;
            mdfe.NumeroProtocoloAutorizacao = aviso.NumeroProtocoloAutorizacao;
            mdfe.ArquivoXml = aviso.ArquivoXml;
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraRejeicao")]
        public object RegistraRejeicaoDeMDFe(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeRejeicaoDeMDFeDTO>();
            Dados.Consulta(Dados.MDFes, m => m.Id == aviso.IdMDFe).SituacaoMDFe = "Rejeitado";
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraRejeicaoDeEvento")]
        public object RegistraRejeicaoDeEventoDeMDFe(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeRejeicaoDeEventoDeMDFeDTO>();
            Dados.Consulta(Dados.MDFes, m => m.Id == aviso.IdMDFe);
            Dados.RejeicoesDeEventosDeMDFes.Add(aviso);
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraCancelamento")]
        public object RegistraCancelamentoDeMDFe(Pedido pedido)
        {
            autorizado(pedido.Le<int>()).SituacaoMDFe = "Cancelado";
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraEncerramento")]
        public object RegistraEncerramentoDeMDFe(Pedido pedido)
        {
            autorizado(pedido.Le<int>()).SituacaoMDFe = "Encerrado";
            return null;
        }

        [Rota("POST", "VendasAPI/MDFes/RegistraAdicaoDeCondutor")]
        public object RegistraAdicaoDeCondutorEmMDFe(Pedido pedido)
        {
            var adicao = pedido.Le<AdicaoDeCondutorEmMDFeDTO>();
            var mdfe = autorizado(adicao.IdMDFe);
            var condutor = Dados.Consulta(Dados.Condutores, c => c.Id == adicao.IdCondutor);
            if (mdfe.Condutores.Any(c => c.Cpf == condutor.Cpf))
                throw new RecusaException("Condutor já informado no MDFe!");
            mdfe.Condutores.Add(new MDFeDTO.Condutor { IdCondutor = condutor.Id, Nome = condutor.Nome, Cpf = condutor.Cpf });
            return null;
        }

        /// <summary>
        /// The authorised CT-es of the filter (and of its series, when given) that no manifest,
        /// but a cancelled one, carries.
        /// </summary>
        [Rota("POST", "VendasAPI/CTes/ListaCTesSemMDFe")]
        public CTesDTO ListaCTesSemMDFe(Pedido pedido)
        {
            var series = pedido.Le<FiltroDeCTesDTO>().Series;
            var ctes = ListaCTes(pedido);
            ctes.CTes = ctes.CTes.Where(c => c.SituacaoCTe == "Autorizado" && (string.IsNullOrEmpty(series) || c.SerieDoCTe == series))
                                 .Where(c => !Dados.MDFes.Any(m => !m.IsCancelado && m.CTes.Any(t => t.IdCTe == c.IdCTe))).ToList();
            return ctes;
        }

        MDFeDTO autorizado(int id)
        {
            var mdfe = Dados.Consulta(Dados.MDFes, m => m.Id == id);
            if (!mdfe.IsAutorizado)
                throw new RecusaException("MDFe não autorizado!");
            return mdfe;
        }
    }
}
