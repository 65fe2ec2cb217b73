/*
 * Importa shows a multi-select file dialog and, under the wait cursor, passes each chosen path to
 * Envia, one call to the administration service per file, in the order the dialog gives them.
 * Envia reads the whole file into memory and sends it with its bare file name, the description and
 * the document's origin and id, under the current session.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DataTransfer.DTO;
using Facilities.classes;
using GRBase.generico;
using WebserviceClients.Services;

namespace GRBase.servicos
{
    /// <summary>
    /// Attaches files chosen by the user to a document of the ERP.
    /// </summary>
    public class ImportadorDeDocumentosCompartilhados
    {
        readonly IView view;

        public ImportadorDeDocumentosCompartilhados(IView view) { this.view = view; }

        /// <summary>
        /// Asks for the files and sends them; false when the user chose none.
        /// </summary>
        public bool Importa(string descricao, string origem, int idOrigem)
        {
            using (var dialogo = new OpenFileDialog { Multiselect = true, Title = "Anexar documento(s)" })
            {
                if (dialogo.ShowDialog() != DialogResult.OK)
                    return false;
                view.showWaitCursor();
                foreach (var arquivo in dialogo.FileNames)
                    Envia(descricao, origem, idOrigem, arquivo);
                view.showDefaultCursor();
                // True only when the dialog returned at least one file name.
                return dialogo.FileNames.Length > 0;
            }
        }

        public static int Envia(string descricao, string origem, int idOrigem, string arquivo)
            => Administracao.SalvaDocumentoCompartilhado(Login.SessionId, new DocumentoCompartilhadoDTO
            {
                Origem = origem,
                IdOrigem = idOrigem,
                Descricao = descricao,
                Nome = Path.GetFileName(arquivo),
                Conteudo = File.ReadAllBytes(arquivo)
            });
    }
}
