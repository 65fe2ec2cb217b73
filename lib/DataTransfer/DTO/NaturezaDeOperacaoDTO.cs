namespace DataTransfer.DTO
{
    public class NaturezaDeOperacaoDTO
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
    }
}
