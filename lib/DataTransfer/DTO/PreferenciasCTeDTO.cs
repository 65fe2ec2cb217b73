namespace DataTransfer.DTO
{
    /// <summary>
    /// What the user last chose for a new CT-e (kept in the preference PreferenciasCTes).
    /// </summary>
    public class PreferenciasCTeDTO
    {
        public int? IdNaturezaDeOperacao { get; set; }
        public int TipoDeTomador { get; set; }
        public string ProdutoPredominante { get; set; }
        public string CstIcms { get; set; }
    }
}
