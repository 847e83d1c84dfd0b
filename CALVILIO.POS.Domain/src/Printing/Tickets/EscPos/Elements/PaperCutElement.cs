/*
 * Emits four blank lines and then the cut tag, so the paper advances before it is cut.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Domain.Printing.Tickets.EscPos.Elements
{
    public class PaperCutElement : ITemplateElement
    {
        public virtual string BuildTemplate()
        {
            return "\r\n\r\n\r\n\r\n<cut/>";
        }
    }
}
