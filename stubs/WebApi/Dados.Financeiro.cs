using System.Collections.Generic;
using Domain.entity;

namespace WebApi
{
    /// <summary>
    /// The finance module's records that the sales screens read and write: receivables.
    /// </summary>
    public partial class Dados
    {
        public List<ContaAReceber> ContasAReceber { get; set; } = new List<ContaAReceber>();
    }
}
