/*
 * Request message with an array of ticket ids, which starts empty, and an IsAutoPrepare flag that
 * defaults to false.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class PrepareTicketRequest : AbstractMessage
{
    public PrepareTicketRequest()
    {
        TicketIds = [];
        IsAutoPrepare = false;
    }

    public int[] TicketIds { get; set; }
    public bool IsAutoPrepare { get; set; }
}
