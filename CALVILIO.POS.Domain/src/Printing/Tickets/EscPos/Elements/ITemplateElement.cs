namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements
{
    /// <summary>
    /// Represents an ESC/POS template element, which is either a template, a text, a table or a barcode.
    /// </summary>
    public interface ITemplateElement
    {
        /// <summary>
        /// Gets the ESC/POS template.
        /// </summary>
        string BuildTemplate();
    }
}
