using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Dados
    {
        public List<NotaFiscalDeSaidaDTO> NotasFiscaisDeSaida { get; set; } = new List<NotaFiscalDeSaidaDTO>();
        public List<ConfirmacaoDeEntregaDTO> ConfirmacoesDeEntrega { get; set; } = new List<ConfirmacaoDeEntregaDTO>();
        public List<FaturaDTO> Faturas { get; set; } = new List<FaturaDTO>();
        public List<ElementoDeInterfaceDTO> ElementosDeInterface { get; set; } = new List<ElementoDeInterfaceDTO>();

        /// <summary>
        /// The average unit cost of each stock item (by id), for the notes' stock write-offs
        /// (dados.notasfiscaisdesaida.json).
        /// </summary>
        public Dictionary<int, decimal> CustosMediosDeEstoque { get; set; } = new Dictionary<int, decimal>();
    }
}
