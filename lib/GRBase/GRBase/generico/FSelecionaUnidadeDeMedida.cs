/*
 * Wraps each UnidadeDeMedidaDTO in a SelectableItem with the caption "abbreviation - name" and the
 * DTO in Objeto. UnidadeSelecionada unwraps the chosen unit, and is null when nothing is selected.
 */
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.selectable;

namespace GRBase.generico
{
    /// <summary>
    /// Picks one unit of measure of a list.
    /// </summary>
    public class FSelecionaUnidadeDeMedida : FSelecionaItem
    {
        public FSelecionaUnidadeDeMedida(List<UnidadeDeMedidaDTO> unidades)
            : base("Selecione a unidade de medida", null,
                   unidades.Select(u => new SelectableItem { Id = u.Id, Caption = $"{u.Abreviatura} - {u.Nome}", Objeto = u }).ToList(), false) { }

        public UnidadeDeMedidaDTO UnidadeSelecionada => ItemSelecionado?.Objeto as UnidadeDeMedidaDTO;
    }
}
