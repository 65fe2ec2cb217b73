using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The e-mail accounts and templates (dados.email.json).
    /// </summary>
    public partial class Dados
    {
        public List<ContaDeEmailDTO> ContasDeEmail { get; set; } = new List<ContaDeEmailDTO>();
        public List<ModeloDeEmailDTO> ModelosDeEmail { get; set; } = new List<ModeloDeEmailDTO>();
    }
}
