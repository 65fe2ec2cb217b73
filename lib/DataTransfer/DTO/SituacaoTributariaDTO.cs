/*
 * Holds one CST code with its description and six flags. Each flag is a separate bool, so any
 * combination of them can be stored.
 */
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
        public bool IsIbsCbs { get; set; }
        public bool IsIbsCbsMono { get; set; }
        public bool IsRed { get; set; }
        public bool IsDif { get; set; }
        public bool IsTransfCred { get; set; }
        public bool IsCredPresIBSZFM { get; set; }
    }
}
