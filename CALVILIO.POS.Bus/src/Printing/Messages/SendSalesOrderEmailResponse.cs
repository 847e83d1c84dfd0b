/*
 * Reply to SendSalesOrderEmailRequest; Result starts as a new SendDocumentEmailResultDTO, so a
 * fresh reply has an empty Error string.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class SendSalesOrderEmailResponse : AbstractMessage
    {
        public SendSalesOrderEmailResponse()
        {
            Result = new SendDocumentEmailResultDTO();
        }

        public SendDocumentEmailResultDTO Result { get; set; }
    }
}
