/*
 * Adds a settable integer id to an ESC/POS template element.
 */
using CALVILIO.POS.Domain.Printing.EscPos.Elements;

namespace CALVILIO.POS.Domain.Printing.EscPos
{
    public interface ITemplateElementWithIdentity : ITemplateElement
    {
        int Id { get; set;}
    }
}
