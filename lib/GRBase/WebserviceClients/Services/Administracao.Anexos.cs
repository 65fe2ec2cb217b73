using System.Collections.Generic;
using DataTransfer.DTO;
using WebserviceClients.Rest;

namespace WebserviceClients.Services
{
    /// <summary>
    /// The files attached to the ERP's documents.
    /// </summary>
    public partial class Administracao
    {
        public static int SalvaDocumentoCompartilhado(string sessionId, DocumentoCompartilhadoDTO documento)
            => RestClient.Post<int>("AdministracaoAPI/SalvaDocumentoCompartilhado", documento);

        /// <summary>
        /// The files of a document, without their contents.
        /// </summary>
        public static List<DocumentoCompartilhadoDTO> ListaDocumentosCompartilhados(string sessionId, string origem, int idOrigem)
            => RestClient.Get<List<DocumentoCompartilhadoDTO>>("AdministracaoAPI/DocumentosCompartilhados", origem, idOrigem);

        public static DocumentoCompartilhadoDTO ConsultaDocumentoCompartilhado(string sessionId, int id)
            => RestClient.Get<DocumentoCompartilhadoDTO>("AdministracaoAPI/DocumentoCompartilhado", id);
    }
}
