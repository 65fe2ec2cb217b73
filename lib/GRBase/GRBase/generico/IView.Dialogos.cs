using System;
using System.Collections.Generic;
using DataTransfer.DTO;
using Domain.selectable;

namespace GRBase.generico
{
    public partial interface IView
    {
        /// <summary>
        /// Ticks several items of a list; answers the ids ticked, or null when cancelled.
        /// </summary>
        List<int> SelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados, bool ordena);

        List<EmpresaDTO> SelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados);

        List<int> SelecionaClientesFornecedores(List<ClienteFornecedorDTO> clientes, List<int> idsSelecionados);

        /// <summary>
        /// Asks for a date that may be left empty; answers null when cancelled or left empty.
        /// </summary>
        DateTime? EditaDataAnulavel(string titulo, DateTime? data);

        /// <summary>
        /// Shows who included, altered or deleted the record, and when.
        /// </summary>
        void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo);
    }
}
