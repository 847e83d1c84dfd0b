namespace CALVILIO.POS.Domain.Catalogue
{
    /// <summary>
    /// An element shown in the digital menu (products and categories), to which an extra name and
    /// text can be attached; that text is stored keyed by the element's type name and id.
    /// </summary>
    public interface IDigitalMenuItem
    {
        int Id { get; }
    }
}
