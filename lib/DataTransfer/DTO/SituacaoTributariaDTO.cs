namespace DataTransfer.DTO
{
    /// <summary>
    /// A tax situation (CST) of IBS/CBS.
    /// </summary>
    public class SituacaoTributariaDTO
    {
        public int Id { get; set; }
        public string Cst { get; set; }
        public string Descricao { get; set; }
    }
}
