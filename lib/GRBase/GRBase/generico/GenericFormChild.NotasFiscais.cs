/*
 * Pickers for accounting accounts, cost centres, business units and units of measure, plus a call
 * to the PDF viewer. Most go through Seleciona, which wraps each record in a SelectableItem
 * carrying it as Objeto and hands back the chosen record. The account and cost-centre lists are
 * fetched over REST on each call. A unit of measure is saved over REST only after OK in its
 * editor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DataTransfer.DTO;
using Domain.selectable;
using PdfUtility;
using WebserviceClients.Rest;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        /// <summary>
        /// Each account is captioned as its classification, a dash and its name.
        /// </summary>
        public ContaContabilDTO SelecionaContaContabil(bool isSinteticaPermitida)
            => Seleciona("Selecione a conta contábil", RestClient.Get<List<ContaContabilDTO>>("FinanceiroAPI/ContasContabeis"), c => c.Id, c => $"{c.Classificacao} - {c.Nome}");

        public CentroDeCustoDTO SelecionaCentroDeCusto()
            => Seleciona("Selecione o centro de custo", RestClient.Get<List<CentroDeCustoDTO>>("FinanceiroAPI/CentrosDeCustos"), c => c.Id, c => c.Nome);

        public UnidadeDeNegocioDTO SelecionaUnidadeDeNegocio(List<UnidadeDeNegocioDTO> unidades)
            => Seleciona("Selecione a unidade de negócio", unidades, u => u.Id, u => u.Nome);

        public UnidadeDeMedidaDTO SelecionaUnidadeDeMedida(List<UnidadeDeMedidaDTO> unidades)
        {
            using (var dialogo = new FSelecionaUnidadeDeMedida(unidades))
                return dialogo.ShowDialog(this) == DialogResult.OK ? dialogo.UnidadeSelecionada : null;
        }

        public bool EditaUnidadeDeMedida(UnidadeDeMedidaDTO unidade)
        {
            using (var dialogo = new FEditaRegistro("Unidade de medida", unidade, false))
            {
                if (dialogo.ShowDialog(this) != DialogResult.OK)
                    return false;
                // The id answered by the service is written back into the DTO, so the caller's
                // object carries the stored id; a cancel returns false before any call.
                unidade.Id = RestClient.Post<IdentificadorDTO>("EstoqueAPI/SalvaUnidadeDeMedida", unidade).Id;
                return true;
            }
        }

        public void ApresentaDocumentoPdf(string caminho) => PdfViewer.View(caminho);

        protected T Seleciona<T>(string titulo, IEnumerable<T> registros, Func<T, int> id, Func<T, string> texto) where T : class
        {
            var itens = new ExtendedSelectableList();
            itens.AddRange(registros.Select(r => new SelectableItem { Id = id(r), Caption = texto(r), Objeto = r }));
            // A cancelled picker gives null, and the as-cast also gives null when Objeto is not a
            // T.
            return SelecionaItem(titulo, itens)?.Objeto as T;
        }
    }
}
