namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos
{
    using CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements;

    /// <summary>
    /// Makes <see cref="ITemplateElement"/> implementations identifiable.
    /// </summary>
    public interface ITemplateElementWithIdentity : ITemplateElement
    {
        /// <summary>
        /// Gets or sets the unique identifier of this element.
        /// </summary>
        /// <value>
        /// The <see cref="Id"/>.
        /// </value>
        int Id { get; set; }
    }
}
