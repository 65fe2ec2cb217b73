namespace DataTransfer.DTO
{
    /// <summary>
    /// A part of the screens (column, button) that the ERP's installation offers or not.
    /// </summary>
    public class ElementoDeInterfaceDTO
    {
        public int Id { get; set; }
        public string Nome { get; set; }
        public bool Disponivel { get; set; }
    }
}
