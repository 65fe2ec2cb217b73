using System;
using System.Linq;
using DataTransfer.DTO;
using Facilities.Caches;

namespace GarraNo.Builders
{
    /// <summary>
    /// A new CT-e of a state registration, as the editor expects it: today's date, the
    /// registration's series (the number comes from the server when numbering is automatic), the
    /// route starting at the registration's town, and the nature, payer, product and ICMS the
    /// user last chose.
    /// </summary>
    public class CTeDTOBuilder
    {
        public CTeDTO BuildCTe(EmpresaDTO empresa, InscricaoEstadualDTO inscricao, PreferenciasCTeDTO preferencias)
        {
            // A nature that was deleted or deactivated since it was chosen is not offered again.
            var natureza = preferencias.IdNaturezaDeOperacao == null ? null
                : CacheLocal.NaturezasDeOperacoes.FirstOrDefault(n => n.Id == preferencias.IdNaturezaDeOperacao && n.IsAtiva);
            var municipio = inscricao.Endereco?.Municipio;
            return new CTeDTO
            {
                IdEmpresa = empresa.Id,
                IdInscricaoEstadual = inscricao.Id,
                IdNaturezaDeOperacao = natureza?.Id,
                SituacaoCTe = "Em digitação",
                TipoDeTomador = preferencias.TipoDeTomador,
                Identificacao = new CTeDTO.IdentificacaoDTO
                {
                    DataDeEmissao = DateTime.Today,
                    SerieDoCTe = inscricao.SerieCTe,
                    Cfop = natureza?.Cfop,
                    NaturezaDaOperacao = natureza?.Nome,
                    Ambiente = inscricao.AmbienteCTe
                },
                MunicipioInicio = municipio == null ? null : new CTeDTO.MunicipioDTO
                {
                    Id = municipio.Id,
                    Nome = municipio.Nome,
                    CodigoIbge = municipio.CodigoIbge,
                    UnidadeDaFederacao = new CTeDTO.UnidadeDaFederacaoDTO { Sigla = municipio.UnidadeDaFederacao?.Sigla, CodigoIbge = municipio.UnidadeDaFederacao?.CodigoIbge }
                },
                Icms = new CTeDTO.IcmsDTO { Cst = natureza?.CstIcms ?? preferencias.CstIcms, Aliquota = natureza?.AliquotaIcms ?? 0m },
                InformacoesDaCarga = new CTeDTO.InformacoesDaCargaDTO { ProdutoPredominante = preferencias.ProdutoPredominante }
            };
        }
    }
}
