using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The requests for a superior's approval of an operation (a sale to a client in default),
    /// each with the operation, the record it is about and its evaluation.
    /// </summary>
    public partial class Dados
    {
        public List<Aprovacao> Aprovacoes { get; set; } = new List<Aprovacao>();
    }

    public class Aprovacao : AprovacaoDTO
    {
        public string Operacao { get; set; }
        public int IdOrigem { get; set; }
    }
}
