using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The grain classification tables and units of measure (dados.confirmacoes.json); the
    /// confirmations and invoices are kept with the sale notes.
    /// </summary>
    public partial class Dados
    {
        public List<TabelaDeClassificacaoDeGraosDTO> TabelasDeClassificacaoDeGraos { get; set; } = new List<TabelaDeClassificacaoDeGraosDTO>();
        public List<UnidadeDeMedidaDTO> UnidadesDeMedida { get; set; } = new List<UnidadeDeMedidaDTO>();
    }
}
