using System.Collections.Generic;
using DataTransfer.DTO;

namespace WebApi
{
    /// <summary>
    /// The files attached to the ERP's documents.
    /// </summary>
    public partial class Dados
    {
        public List<DocumentoCompartilhadoDTO> DocumentosCompartilhados { get; set; } = new List<DocumentoCompartilhadoDTO>();
    }
}
