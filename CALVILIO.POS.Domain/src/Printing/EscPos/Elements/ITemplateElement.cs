/*
 * An ESC/POS template element that produces its own template text.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
    public interface ITemplateElement
    {
        string BuildTemplate();
    }
}
