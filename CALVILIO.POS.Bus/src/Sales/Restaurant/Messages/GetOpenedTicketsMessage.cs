/*
 * Request/response pair that lists opened tickets. The request carries no fields, and the response
 * returns TicketSummaryDTO entries in an array that starts empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages;

[TypeScriptMessage]
public class GetOpenedTicketsRequest : AbstractMessage
{
    public GetOpenedTicketsRequest() { }
}

[TypeScriptMessage]
public class GetOpenedTicketsResponse : AbstractMessage
{
    public GetOpenedTicketsResponse()
    {
        Tickets = new TicketSummaryDTO[] { };
    }

    public TicketSummaryDTO[] Tickets { get; set; }
}
