namespace DataTransfer.DTO.IbsCbsIsDTO
{
    /// <summary>
    /// The IBS and CBS of a document or item (the note items' tax editor, IBSCBSView, fills it).
    /// </summary>
    public class IbsCbsDTO
    {
    }
}
