namespace DataTransfer.DTO
{
    public class UnidadeDeMedidaDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Abreviatura { get; set; }
    }
}
