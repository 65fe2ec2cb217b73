/*
 * A driver's register record, and the copy of it between two instances.
 */
namespace DataTransfer.DTO
{
    /// <summary>
    /// A driver of the company's vehicles (MDF-e).
    /// </summary>
    public class CondutorDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public string Cpf { get; set; }
        public bool IsAtivo { get; set; }
        public string TimeStamp { get; set; }

        /// <summary>
        /// Copia overwrites the destination in place, Id and TimeStamp included; a property added
        /// to the class must be added here too, or copies miss it.
        /// </summary>
        public static void Copia(CondutorDTO origem, CondutorDTO destino)
        {
            destino.Id = origem.Id;
            destino.Nome = origem.Nome;
            destino.Cpf = origem.Cpf;
            destino.IsAtivo = origem.IsAtivo;
            destino.TimeStamp = origem.TimeStamp;
        }
    }
}
