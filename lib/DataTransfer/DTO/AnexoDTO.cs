namespace DataTransfer.DTO
{
    /// <summary>
    /// A file attached to a document of the ERP.
    /// </summary>
    public class AnexoDTO
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public string NomeDoArquivo { get; set; }
    }
}
