/*
 * Request message naming a ticket and a document payment by id. Both ids default to 0 until the
 * sender sets them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class GetTicketPaymentRequest : AbstractMessage
{
    public GetTicketPaymentRequest()
    {
        TicketId = 0;
        DocumentPaymentId = 0;
    }

    public int TicketId { get; set; }
    public int DocumentPaymentId { get; set; }
}
