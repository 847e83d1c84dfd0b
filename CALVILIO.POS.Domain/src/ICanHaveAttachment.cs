namespace CALVILIO.POS.Domain
{
    /// <summary>
    /// Marks an entity under which files can be attached (purchase orders, purchase invoices and
    /// incoming delivery notes); the attachments are stored keyed by the entity.
    /// </summary>
    public interface ICanHaveAttachment
    {
    }
}
