namespace DataTransfer.DTO
{
    /// <summary>
    /// What a save answers: the record's id and its new version stamp.
    /// </summary>
    public class IdentificadorDTO
    {
        public int Id { get; set; }
        public string TimeStamp { get; set; }

        /// <summary>
        /// What else the save decided (the number given to a manifest, for instance).
        /// </summary>
        public string Dados { get; set; }
    }
}
