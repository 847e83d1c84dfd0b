/*
 * Request and response pair for ticket previews. The request carries a ticket id, and the response
 * carries an array of PrintPreviewDTO that starts empty, never null on a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetTicketPreviewRequest : AbstractMessage
    {
        public GetTicketPreviewRequest()
        {
            TicketId = 0;
        }

        public int TicketId { get; set; }
    }

    [TypeScriptMessage]
    public class GetTicketPreviewResponse : AbstractMessage
    {
        public GetTicketPreviewResponse()
        {
            Previews = new PrintPreviewDTO[0];
        }

        public PrintPreviewDTO[] Previews { get; set; }
    }
}
