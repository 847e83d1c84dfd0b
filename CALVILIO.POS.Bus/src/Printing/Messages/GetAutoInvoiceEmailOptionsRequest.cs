/*
 * Request message that names one invoice by its integer id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetAutoInvoiceEmailOptionsRequest : AbstractMessage
    {
        public GetAutoInvoiceEmailOptionsRequest()
        {
            // Starts at zero, so a sender that never sets the id sends 0.
            InvoiceId = 0;

        }
        public int InvoiceId { get; set; }
    }
}
