namespace DataTransfer.DTO
{
    public class ItemDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string CodigoNcm { get; set; }
        public int IdGrupo { get; set; }
    }
}
