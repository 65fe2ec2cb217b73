/*
 * Declares three selectors that each return one DTO, without extending IView. Its members match
 * INaturezaDeOperacaoView exactly, so one class can implement both with one set of methods.
 */
using DataTransfer.DTO;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface IIpiView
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
