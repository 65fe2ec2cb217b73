/*
 * Opens a file shared against a record: lists the shared documents for the origin and id through
 * Administracao with the session id, and offers them in the single-item picker. It then fetches
 * the chosen one's content, passes it to FileWriter.Write, and passes that result to
 * FileWriter.Abre.
 */
using System.IO;
using System.Linq;
using Domain.selectable;
using Facilities.classes;
using WebserviceClients.Services;

namespace GRBase.generico
{
    public partial class GenericFormChild
    {
        public void ConsultaDocumentosVinculados(string titulo, string origem, int idOrigem)
        {
            var documentos = Administracao.ListaDocumentosCompartilhados(Login.SessionId, origem, idOrigem);
            if (!documentos.Any())
            {
                showInfo("Nenhum documento anexado!");
                return;
            }
            var itens = new ExtendedSelectableList();
            itens.AddRange(documentos.Select(d => new SelectableItem { Id = d.Id, Caption = d.Nome }));
            var escolhido = SelecionaItem(titulo, itens);
            // A cancelled picker ends here, before the second service call.
            if (escolhido == null)
                return;
            var documento = Administracao.ConsultaDocumentoCompartilhado(Login.SessionId, escolhido.Id);
            FileWriter.Abre(FileWriter.Write(new MemoryStream(documento.Conteudo), null, documento.Nome));
        }
    }
}
