/*
 * Declares three DTO selectors without extending IView. The member set is identical to IIpiView,
 * though the two types are unrelated.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface INaturezaDeOperacaoView
    {
        ContaContabilDTO SelecionaContaContabil();

        ItemDeEstoqueDTO SelecionaProduto
            (
                List<GrupoDeEstoqueDTO> grupos,
                List<ItemDeEstoqueDTO> itens
            );

        GrupoDeEstoqueDTO SelecionaGrupoDeEstoque(List<GrupoDeEstoqueDTO> grupos);
    }
}
