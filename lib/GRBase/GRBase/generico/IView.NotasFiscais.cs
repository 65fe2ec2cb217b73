using System.Collections.Generic;
using DataTransfer.DTO;

namespace GRBase.generico
{
    public partial interface IView
    {
        ContaContabilDTO SelecionaContaContabil(bool isSinteticaPermitida);

        CentroDeCustoDTO SelecionaCentroDeCusto();

        UnidadeDeNegocioDTO SelecionaUnidadeDeNegocio(List<UnidadeDeNegocioDTO> unidades);

        UnidadeDeMedidaDTO SelecionaUnidadeDeMedida(List<UnidadeDeMedidaDTO> unidades);

        /// <summary>
        /// Edits a new or registered unit of measure and saves it; answers whether it was saved.
        /// </summary>
        bool EditaUnidadeDeMedida(UnidadeDeMedidaDTO unidade);

        void ApresentaDocumentoPdf(string caminho);

    }
}
