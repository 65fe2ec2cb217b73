namespace DataTransfer.DTO
{
    public class GrupoDeEstoqueDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
    }
}
