namespace Domain.entity
{
    /// <summary>
    /// A weighing slip (romaneio) of the grain module. The contracts' navigation interface names
    /// it only as the record its dialog edits.
    /// </summary>
    public class Romaneio
    {
    }
}
