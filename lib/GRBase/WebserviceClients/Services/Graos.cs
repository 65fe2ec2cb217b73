using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The grain calls of the ERP's web API (GraosAPI).
    /// </summary>
    public partial class Graos
    {
        public static List<TabelaDeClassificacaoDeGraosDTO> ListaTabelasDeClassificacaoDeGraos(string sessionId)
            => RestClient.Get<List<TabelaDeClassificacaoDeGraosDTO>>("GraosAPI/TabelasDeClassificacaoDeGraos");

        public static ClassificacaoDeProdutoDTO ConsultaClassificacaoDeProduto(string sessionId, int id)
            => RestClient.Get<ClassificacaoDeProdutoDTO>("GraosAPI/ClassificacoesDeProdutos", id);

        /// <summary>
        /// The shipping classifications (romaneios) of the crop not yet tied to a note.
        /// </summary>
        public static ClassificacoesDeProdutosDTO ListaClassificacoesDeExpedicaoDeProdutosSemVinculo(string sessionId, int idCultura)
            => RestClient.Get<ClassificacoesDeProdutosDTO>("GraosAPI/ClassificacoesDeExpedicaoSemVinculo", idCultura);
    }
}
