/*
 * Reply to SendInvoiceEmailRequest; Result starts as a new SendDocumentEmailResultDTO, so a fresh
 * reply has an empty Error.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendInvoiceEmailResponse : AbstractMessage
    {
        public SendInvoiceEmailResponse()
        {
            Result = new SendDocumentEmailResultDTO();
        }

        public SendDocumentEmailResultDTO Result { get; set; }
    }
}
