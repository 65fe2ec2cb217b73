namespace DataTransfer.Proxy
{
    /// <summary>
    /// A crop field (lavoura) of the crop planning module: the farm and the plot (talhão).
    /// </summary>
    public class LavouraProxy
    {
        public string Nome { get; set; }
        public string NomeDaVariedade { get; set; }
        public string Area { get; set; }
        public int Id { get; set; }
        public string NomeDaFazenda { get; set; }
        public string CodigoDoTalhao { get; set; }
        public int IdCultura { get; set; }
        public bool Ativa { get; set; }
    }
}
