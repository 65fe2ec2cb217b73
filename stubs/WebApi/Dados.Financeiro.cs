using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.entity;

namespace WebApi
{
    /// <summary>
    /// The finance module's records that the sales screens read and write: currencies,
    /// receivables, the accounting entries that the server does not compute (a note's direct
    /// shipment, found by origin and note) and the log of the records' changes.
    /// </summary>
    public partial class Dados
    {
        public List<MoedaDTO> Moedas { get; set; } = new List<MoedaDTO>();
        public List<ContaAReceber> ContasAReceber { get; set; } = new List<ContaAReceber>();
        public List<LancamentoContabilDTO> LancamentosContabeis { get; set; } = new List<LancamentoContabilDTO>();
        public List<Transacao> Transacoes { get; set; } = new List<Transacao>();

        /// <summary>
        /// Records in the log that the user did something to a record of a table.
        /// </summary>
        public void Registra(string tabela, int id, Usuario usuario, string operacao)
            => Transacoes.Add(new Transacao { Tabela = tabela, IdRegistro = id, DataEHora = System.DateTime.Now, Usuario = usuario?.Nome, Operacao = operacao });
    }

    /// <summary>
    /// One entry of the log, with the table and record it belongs to.
    /// </summary>
    public class Transacao : TransacaoDTO
    {
        public string Tabela { get; set; }
        public int IdRegistro { get; set; }
    }
}
