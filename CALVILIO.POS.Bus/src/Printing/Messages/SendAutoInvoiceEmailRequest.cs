/*
 * Request to send an invoice email automatically, wrapping an AutoInvoiceEmailOptionsDTO that
 * starts as a new default instance rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendAutoInvoiceEmailRequest : AbstractMessage
    {
        public SendAutoInvoiceEmailRequest()
        {
            Options = new AutoInvoiceEmailOptionsDTO();
        }

        public AutoInvoiceEmailOptionsDTO Options { get; set; }
    }
}
