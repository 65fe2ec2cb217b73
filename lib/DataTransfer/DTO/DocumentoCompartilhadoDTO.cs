namespace DataTransfer.DTO
{
    /// <summary>
    /// A file attached to a document of the ERP (Origem, e.g. "Contrato de Venda de Grãos", and
    /// its id).
    /// </summary>
    public class DocumentoCompartilhadoDTO
    {
        public int Id { get; set; }
        public string Origem { get; set; }
        public int IdOrigem { get; set; }
        public string Descricao { get; set; }
        public string Nome { get; set; }
        public byte[] Conteudo { get; set; }
    }
}
