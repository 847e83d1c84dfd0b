/*
 * Request/response pair that lists pending scale tickets for one ticket id, which defaults to 0.
 * The response returns ScaleTicketDTO entries in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetPendingScaleTicketsRequest : AbstractMessage
{
    public GetPendingScaleTicketsRequest()
    {
        TicketId = 0;
    }

    public int TicketId { get; set; }
}

[TypeScriptMessage]
public class GetPendingScaleTicketsResponse : AbstractMessage
{
    public GetPendingScaleTicketsResponse()
    {
        Tickets = new ScaleTicketDTO[] { };
    }

    public ScaleTicketDTO[] Tickets { get; set; }
}
