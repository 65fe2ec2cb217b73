using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        [Rota("GET", "VendasAPI/CTes")]
        public CTeDTO CTe(Pedido pedido) => Dados.Consulta(Dados.CTes, c => c.Id == pedido.Inteiro(0));

        /// <summary>
        /// Stores a CT-e being typed (or rejected): a registration with automatic numbering gives
        /// it the next number of its series; a number is not used twice in a series.
        /// </summary>
        [Rota("POST", "VendasAPI/CTes")]
        public IdentificadorDTO SalvaCTe(Pedido pedido)
        {
            var cte = pedido.Le<CTeDTO>();
            var anterior = Dados.CTes.FirstOrDefault(c => c.Id == cte.Id);
            if (anterior != null && (anterior.IsTransmitido || anterior.IsAutorizado || anterior.IsCancelado || anterior.IsEncerrado))
                throw new RecusaException($"CT-e {anterior.SituacaoCTe.ToLower()} não pode ser alterado!");
            var inscricao = Dados.Consulta(Dados.InscricoesEstaduais, i => i.Id == cte.IdInscricaoEstadual);
            var daSerie = Dados.CTes.Where(c => c.Id != cte.Id && c.IdInscricaoEstadual == cte.IdInscricaoEstadual && c.Identificacao.SerieDoCTe == cte.Identificacao.SerieDoCTe).ToList();
            if (string.IsNullOrWhiteSpace(cte.Identificacao.NumeroDoCTe))
            {
                if (!inscricao.IsNumeracaoAutomaticaCTe)
                    throw new RecusaException("Número do CT-e não informado!");
                cte.Identificacao.NumeroDoCTe = (daSerie.Select(c => int.TryParse(c.Identificacao.NumeroDoCTe, out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1).ToString();
            }
            else if (daSerie.Any(c => c.Identificacao.NumeroDoCTe == cte.Identificacao.NumeroDoCTe))
                throw new RecusaException($"O número {cte.Identificacao.NumeroDoCTe} já foi usado na série {cte.Identificacao.SerieDoCTe}!");
            cte.IdEmpresa = inscricao.IdEmpresa;
            cte.SituacaoCTe = anterior?.SituacaoCTe ?? "Em digitação";
            return Dados.Salva(Dados.CTes, cte, c => c.Id, (c, id, ts) => { c.Id = id; c.TimeStamp = ts; }, c => c.TimeStamp);
        }

        [Rota("POST", "VendasAPI/CTes/Exclui")]
        public object ExcluiCTe(Pedido pedido)
        {
            var cte = Dados.Consulta(Dados.CTes, c => c.Id == pedido.Le<int>());
            if (cte.IsTransmitido || cte.IsAutorizado || cte.IsCancelado || cte.IsEncerrado)
                throw new RecusaException($"CT-e {cte.SituacaoCTe.ToLower()} não pode ser excluído!");
            Dados.CTes.Remove(cte);
            return null;
        }

        /// <summary>
        /// The CT-es emitted in the period (those not yet emitted too), of the companies chosen.
        /// </summary>
        [Rota("POST", "VendasAPI/CTes/Lista")]
        public CTesDTO ListaCTes(Pedido pedido)
        {
            var filtro = pedido.Le<FiltroDeCTesDTO>();
            var ctes = Dados.CTes.Where(c => c.Identificacao.DataDeEmissao == null
                                             || (c.Identificacao.DataDeEmissao.Value.Date >= filtro.Periodo.DataInicial && c.Identificacao.DataDeEmissao.Value.Date <= filtro.Periodo.DataFinal))
                                 .Where(c => filtro.IsIncluirQualquerEmpresa || filtro.IdsEmpresas.Contains(c.IdEmpresa))
                                 .OrderBy(c => c.Identificacao.DataDeEmissao).ThenBy(c => c.Id).ToList();
            var partes = ctes.SelectMany(c => new[] { c.Remetente, c.Destinatario }).Where(p => p != null).GroupBy(p => p.Id).Select(g => g.First());
            return new CTesDTO
            {
                Empresas = Dados.Empresas.Where(e => ctes.Any(c => c.IdEmpresa == e.Id)).Select(e => new CTesDTO.EmpresaDTO { Id = e.Id, Nome = e.Nome }).ToList(),
                Clientes = partes.Select(p => new CTesDTO.ClienteDTO { Id = p.Id, Nome = p.Nome, Cnpj = p.Cnpj, Cpf = p.Cpf }).ToList(),
                CTes = ctes.Select(c => new CTesDTO.CTeDTO
                {
                    IdCTe = c.Id,
                    IdEmpresa = c.IdEmpresa,
                    IdRemetente = c.Remetente?.Id ?? 0,
                    IdDestinatario = c.Destinatario?.Id ?? 0,
                    DataDeEmissao = c.Identificacao.DataDeEmissao,
                    NumeroDoCTe = c.Identificacao.NumeroDoCTe,
                    SerieDoCTe = c.Identificacao.SerieDoCTe,
                    SituacaoCTe = c.SituacaoCTe,
                    NomeDoMunicipioInicio = c.MunicipioInicio?.Nome,
                    SiglaDaUFInicio = c.MunicipioInicio?.UnidadeDaFederacao?.Sigla,
                    NomeDoMunicipioFim = c.MunicipioFim?.Nome,
                    SiglaDaUFFim = c.MunicipioFim?.UnidadeDaFederacao?.Sigla,
                    ProdutoPredominante = c.InformacoesDaCarga.ProdutoPredominante,
                    ValorTotalPrestacaoServico = c.ValoresDaPrestacaoDeServico.ValorTotalPrestacaoServico,
                    NotasFiscais = c.NFes.Select(n => new CTesDTO.NotaFiscalDTO { Numero = n.ChaveDeAcesso }).Concat(c.NFs.Select(n => new CTesDTO.NotaFiscalDTO { Numero = n.Numero })).ToList()
                }).ToList()
            };
        }

        [Rota("POST", "VendasAPI/CTes/ListaCTesIdentificados")]
        public List<CTeDTO> ListaCTesIdentificados(Pedido pedido)
        {
            var ids = pedido.Le<List<int>>();
            return Dados.CTes.Where(c => ids.Contains(c.Id)).ToList();
        }

        /// <summary>
        /// Records SEFAZ's authorisation, after checking that SEFAZ has the document authorised
        /// under that key and protocol.
        /// </summary>
        [Rota("POST", "VendasAPI/CTes/RegistraAutorizacaoDeUso")]
        public object RegistraAutorizacaoDeUsoDeCTe(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeAutorizacaoDeUsoDeCTeDTO>();
            var cte = Dados.Consulta(Dados.CTes, c => c.Id == aviso.IdCTe);
            var naSefaz = Dados.CTesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == aviso.ChaveDeAcesso);
            if (naSefaz == null || naSefaz.NumeroProtocolo != aviso.NumeroProtocoloAutorizacao || naSefaz.IsCancelado)
                throw new RecusaException("Autorização de uso não encontrada na SEFAZ para esta chave de acesso!");
            cte.SituacaoCTe = "Autorizado";
            cte.ChaveDeAcesso = aviso.ChaveDeAcesso;
            cte.NumeroProtocoloAutorizacao = aviso.NumeroProtocoloAutorizacao;
            cte.ArquivoXml = aviso.ArquivoXml ?? naSefaz.Xml;
            cte.MotivoDaRejeicao = null;
            cte.Identificacao.DataDeEmissao = aviso.DataDeEmissao ?? cte.Identificacao.DataDeEmissao;
            return null;
        }

        /// <summary>
        /// Records a rejection: a CT-e not yet authorised becomes "Rejeitado"; an authorised one
        /// (whose cancellation was rejected) stays authorised, with the reason kept.
        /// </summary>
        [Rota("POST", "VendasAPI/CTes/RegistraRejeicao")]
        public object RegistraRejeicaoDeCTe(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeRejeicaoDeCTeDTO>();
            var cte = Dados.Consulta(Dados.CTes, c => c.Id == aviso.IdCTe);
            cte.MotivoDaRejeicao = aviso.Motivo;
            if (!cte.IsAutorizado && !cte.IsEncerrado)
            {
                cte.SituacaoCTe = "Rejeitado";
                cte.ChaveDeAcesso = aviso.ChaveDeAcesso;
            }
            return null;
        }

        [Rota("POST", "VendasAPI/CTes/RegistraCancelamento")]
        public object RegistraCancelamentoDeCTe(Pedido pedido)
        {
            var cte = Dados.Consulta(Dados.CTes, c => c.Id == pedido.Le<int>());
            if (!cte.IsAutorizado && !cte.IsEncerrado)
                throw new RecusaException("Somente CT-e autorizado pode ser cancelado!");
            if (Dados.CTesNaSefaz.FirstOrDefault(s => s.ChaveDeAcesso == cte.ChaveDeAcesso)?.IsCancelado != true)
                throw new RecusaException("Cancelamento não homologado na SEFAZ para esta chave de acesso!");
            cte.SituacaoCTe = "Cancelado";
            return null;
        }

        [Rota("POST", "VendasAPI/CTes/RegistraEnvioPorEmail")]
        public object RegistraEnvioDeCTePorEmail(Pedido pedido)
        {
            var aviso = pedido.Le<AvisoDeEnvioDeCTePorEmailDTO>();
            var cte = Dados.Consulta(Dados.CTes, c => c.Id == aviso.IdCTe);
            if (!cte.IsAutorizado)
                throw new RecusaException("Somente CT-e autorizado pode ser enviado por e-mail!");
            Dados.Registra("CT-ES", cte.Id, pedido.Usuario, "Envio por e-mail para " + aviso.Email);
            return null;
        }
    }
}
