using System.Collections.Generic;
using System.Linq;
using DataTransfer.DTO;

namespace WebApi
{
    public partial class Rotas
    {
        /// <summary>
        /// Stores a file attached to a document; a file needs its name and some content.
        /// </summary>
        [Rota("POST", "AdministracaoAPI/SalvaDocumentoCompartilhado")]
        public int SalvaDocumentoCompartilhado(Pedido pedido)
        {
            var documento = pedido.Le<DocumentoCompartilhadoDTO>();
            if (string.IsNullOrWhiteSpace(documento.Nome) || documento.Conteudo == null || documento.Conteudo.Length == 0)
                throw new RecusaException("Arquivo vazio!");
            documento.Id = Dados.ProximoId(Dados.DocumentosCompartilhados, d => d.Id);
            Dados.DocumentosCompartilhados.Add(documento);
            return documento.Id;
        }

        [Rota("GET", "AdministracaoAPI/DocumentosCompartilhados")]
        public List<DocumentoCompartilhadoDTO> DocumentosCompartilhados(Pedido pedido)
            => Dados.DocumentosCompartilhados.Where(d => d.Origem == pedido.Argumentos[0] && d.IdOrigem == pedido.Inteiro(1))
                    .Select(d => new DocumentoCompartilhadoDTO { Id = d.Id, Origem = d.Origem, IdOrigem = d.IdOrigem, Descricao = d.Descricao, Nome = d.Nome }).ToList();

        [Rota("GET", "AdministracaoAPI/DocumentoCompartilhado")]
        public DocumentoCompartilhadoDTO DocumentoCompartilhado(Pedido pedido)
            => Dados.Consulta(Dados.DocumentosCompartilhados, d => d.Id == pedido.Inteiro(0));
    }
}
