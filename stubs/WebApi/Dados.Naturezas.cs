using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The natures of operation and the tax tables they are made of (dados.naturezas.json).
    /// </summary>
    public partial class Dados
    {
        public List<NaturezaDeOperacaoDTO> NaturezasDeOperacoes { get; set; } = new List<NaturezaDeOperacaoDTO>();
        public List<CfopDTO> Cfops { get; set; } = new List<CfopDTO>();
        public List<SituacaoTributariaDTO> SituacoesTributarias { get; set; } = new List<SituacaoTributariaDTO>();
        public List<ClasseTributariaDTO> ClassesTributarias { get; set; } = new List<ClasseTributariaDTO>();
    }
}
