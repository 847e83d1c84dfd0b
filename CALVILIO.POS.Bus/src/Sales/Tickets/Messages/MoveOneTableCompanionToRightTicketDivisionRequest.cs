/*
 * Request message holding just a TicketDivisionDTO. The constructor fills it with a default
 * instance, so Division is never null on a new message.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages;

[TypeScriptMessage]
public class MoveOneTableCompanionToRightTicketDivisionRequest : AbstractMessage
{
    public MoveOneTableCompanionToRightTicketDivisionRequest()
    {
        Division = new TicketDivisionDTO();
    }

    public TicketDivisionDTO Division { get; set; }
}
