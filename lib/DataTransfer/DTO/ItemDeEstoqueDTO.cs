namespace DataTransfer.DTO
{
    /// <summary>
    /// A stock item; a grain has the crop (culture) it comes from.
    /// </summary>
    public class ItemDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string CodigoNcm { get; set; }
        public string Gtin { get; set; }
        public int IdGrupo { get; set; }
        public int? IdCultura { get; set; }
        public string NomeDaCultura { get; set; }
        public bool Ativo { get; set; }
        public int IdTipo { get; set; }
        public int IdUnidade { get; set; }
        public UnidadeDeMedidaDTO Unidade { get; set; }
    }
}
