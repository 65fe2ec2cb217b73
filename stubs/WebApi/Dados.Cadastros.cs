using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The registers that other modules keep and the sales screens read: stock groups and items,
    /// the chart of accounts, crop years, business units, clients and suppliers and the system's
    /// parameters (dados.cadastros.json).
    /// </summary>
    public partial class Dados
    {
        public List<GrupoDeEstoqueDTO> GruposDeEstoque { get; set; } = new List<GrupoDeEstoqueDTO>();
        public List<ItemDeEstoqueDTO> ItensDeEstoque { get; set; } = new List<ItemDeEstoqueDTO>();
        public List<ContaContabilDTO> ContasContabeis { get; set; } = new List<ContaContabilDTO>();
        public List<AnoAgricolaDTO> AnosAgricolas { get; set; } = new List<AnoAgricolaDTO>();
        public List<UnidadeDeNegocioDTO> UnidadesDeNegocio { get; set; } = new List<UnidadeDeNegocioDTO>();
        public List<ClienteFornecedorDTO> ClientesFornecedores { get; set; } = new List<ClienteFornecedorDTO>();
        public Dictionary<string, string> ParametrosDeSistema { get; set; } = new Dictionary<string, string>();
    }
}
