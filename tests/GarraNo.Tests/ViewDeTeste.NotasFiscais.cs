using System.Collections.Generic;
using DataTransfer.DTO;

namespace GarraNo.Tests
{
    public partial class ViewDeTeste
    {
        /// <summary>
        /// What the pickers of the sale notes' screens answer (null cancels), and the PDF shown.
        /// </summary>
        public ContaContabilDTO Conta;
        public UnidadeDeMedidaDTO Unidade;
        public string Pdf;

        public ContaContabilDTO SelecionaContaContabil(bool isSinteticaPermitida) => Conta;
        public CentroDeCustoDTO SelecionaCentroDeCusto() => null;
        public UnidadeDeNegocioDTO SelecionaUnidadeDeNegocio(List<UnidadeDeNegocioDTO> unidades) => null;
        public UnidadeDeMedidaDTO SelecionaUnidadeDeMedida(List<UnidadeDeMedidaDTO> unidades) => Unidade;
        public bool EditaUnidadeDeMedida(UnidadeDeMedidaDTO unidade) => false;
        public void ApresentaDocumentoPdf(string caminho) => Pdf = caminho;
    }
}
