/*
 * Request message with one ticket id that defaults to 0. It has no TypeScriptMessage attribute.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

public class GetTicketLinesWithUnnasignedLotsRequest : AbstractMessage
{
    public GetTicketLinesWithUnnasignedLotsRequest()
    {
        TicketId = 0;
    }

    public int TicketId { get; set; }
}
