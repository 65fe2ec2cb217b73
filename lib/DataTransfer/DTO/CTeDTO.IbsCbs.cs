namespace DataTransfer.DTO
{
    public partial class CTeDTO
    {
        /// <summary>
        /// The service's IBS and CBS, as the tax calculator worked them out.
        /// </summary>
        public IbsCbsIsDTO.IbsCbsDTO IbsCbs { get; set; }
    }
}
