/*
 * Response message that returns a single PrintPreviewDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetEscPosSamplePrintPreviewResponse : AbstractMessage
    {
        public GetEscPosSamplePrintPreviewResponse()
        {
            // Pre-created, so Preview is non-null unless a caller assigns null.
            Preview = new PrintPreviewDTO();

        }
        public PrintPreviewDTO Preview { get; set; }
    }
}
