/*
 * Response message that returns an array, so one request can yield several PrintPreviewDTO
 * entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessageAttribute]
    public class GetDocumentPreviewResponse : AbstractMessage
    {
        public GetDocumentPreviewResponse()
        {
            // Empty by default: a zero-length array, not null.
            Previews = new PrintPreviewDTO[] { };
        }
        public PrintPreviewDTO[] Previews { get; set; }
    }
}
