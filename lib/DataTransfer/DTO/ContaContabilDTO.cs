namespace DataTransfer.DTO
{
    /// <summary>
    /// An account of the chart of accounts.
    /// </summary>
    public class ContaContabilDTO
    {
        public int Id { get; set; }
        public string Classificacao { get; set; }
        public int? CodigoReduzido { get; set; }
        public string Nome { get; set; }
        public bool IsAnalitica { get; set; }
        public bool ExigeCentroDeCustos { get; set; }
        public bool ExigeUnidadeDeNegocios { get; set; }
    }
}
