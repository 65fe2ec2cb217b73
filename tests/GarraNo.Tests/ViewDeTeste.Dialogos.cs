using System;
using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;
using Domain.selectable;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        /// <summary>
        /// The date the user types in the date prompt; null cancels it. The log dialog records
        /// the table and record it was asked for.
        /// </summary>
        public DateTime? Data;
        public string Historico;

        public DateTime? EditaDataAnulavel(string titulo, DateTime? data) => Data;
        public void ApresentaHistoricoDeTransacoes(string tabela, int id, string titulo) => Historico = tabela + " " + id;

        /// <summary>
        /// The ids the user ticks in the multiple-choice dialogs; null cancels them.
        /// </summary>
        public List<int> IdsEscolhidos;

        public List<int> SelecionaMultiplosItens(string titulo, ExtendedSelectableList itens, List<int> idsSelecionados, bool ordena) => IdsEscolhidos;
        public List<EmpresaDTO> SelecionaEmpresas(List<EmpresaDTO> empresas, List<int> idsSelecionados) => IdsEscolhidos == null ? null : empresas.Where(e => IdsEscolhidos.Contains(e.Id)).ToList();
        public List<int> SelecionaClientesFornecedores(List<ClienteFornecedorDTO> clientes, List<int> idsSelecionados) => IdsEscolhidos;
    }
}
