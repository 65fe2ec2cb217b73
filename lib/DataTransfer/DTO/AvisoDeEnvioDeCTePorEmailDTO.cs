namespace DataTransfer.DTO
{
    /// <summary>
    /// Tells the server that a CT-e was sent by e-mail to the address given.
    /// </summary>
    public class AvisoDeEnvioDeCTePorEmailDTO
    {
        public int IdCTe { get; set; }
        public string Email { get; set; }
    }
}
