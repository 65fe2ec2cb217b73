/*
 * Extends IView with members for a single invoice item. Two bool members take a unit or a stock
 * item. Three selectors return one entry each, chosen from a classifications DTO, a lavoura list
 * or a stock item's lots. Four bool edits cover romaneio and three taxes.
 */
using DataTransfer.DTO;
using DataTransfer.Proxy;
using GRBase.generico;
using GRIbsCbs.CalculadoraIbsCbs;
using System.Collections.Generic;

namespace GarraNo.Interfaces
{
    public interface IItemDeNotaFiscalDeSaidaView : IView
    {
        bool ApresentaUnidadeDeMedida(UnidadeDeMedidaDTO unidade);

        bool ApresentaItemDeEstoque(ItemDeEstoqueDTO item);

        /// <summary>
        /// Returns the nested Item type of ClassificacoesDeProdutosDTO rather than a
        /// ClassificacaoDeProdutoDTO.
        /// </summary>
        ClassificacoesDeProdutosDTO.Item SelecionaRomaneio(ClassificacoesDeProdutosDTO classificacoes);

        bool EditaRomaneio
            (
                ClassificacaoDeProdutoDTO classificacao,
                bool isModoConsulta
            );

        LavouraProxy SelecionaLavoura(List<LavouraProxy> lavouras);

        LoteDeEstoqueDTO SelecionaLoteDeEstoque(ItemDeEstoqueDTO itemDeEstoque);

        bool EditaIpi
            (
                IpiDTO ipi,
                bool isModoConsulta
            );

        /// <summary>
        /// The tax DTO is written with its full nested path because this file has no using static
        /// import of IbsCbsIsDTO.
        /// </summary>
        bool EditaIbsCbs
            (
                DataTransfer.DTO.IbsCbsIsDTO.IbsCbsDTO imposto,
                ParametrosCalculoDTO parametrosCalculo,
                bool isModoConsulta
            );

        /// <summary>
        /// Unlike EditaIpi and EditaIbsCbs, this edit takes no mode flag.
        /// </summary>
        bool EditaIS(DataTransfer.DTO.IbsCbsIsDTO.IsDTO imposto);
    }
}
