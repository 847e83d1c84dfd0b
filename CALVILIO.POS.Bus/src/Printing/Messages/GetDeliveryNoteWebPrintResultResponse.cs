/*
 * Response message that returns one WebPrintResultDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDeliveryNoteWebPrintResultResponse : AbstractMessage
    {
        public GetDeliveryNoteWebPrintResultResponse()
        {
            // Result starts as null, unlike the other WebPrintResultDTO responses in this
            // document, so readers must check for null before using it.
            Result = null;
        }
        public WebPrintResultDTO Result { get; set; }
    }
}
