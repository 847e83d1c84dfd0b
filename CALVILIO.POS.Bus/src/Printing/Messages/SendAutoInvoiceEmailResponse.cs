/*
 * Reply to SendAutoInvoiceEmailRequest carrying a SendDocumentEmailResultDTO; it starts as a new
 * instance, so its Error is an empty string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendAutoInvoiceEmailResponse : AbstractMessage
    {
        public SendAutoInvoiceEmailResponse()
        {
            Result = new SendDocumentEmailResultDTO();
        }

        public SendDocumentEmailResultDTO Result { get; set; }
    }
}
